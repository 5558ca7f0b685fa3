// The two scenes of the game, built in code as the engine player would load them from the scene
// files: every object, tag, component, prefab and inspector value that the scripts look up.
// Clips, sprites and sounds are blank placeholders.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the Title and QQPet scenes in code, and Register pairs each builder with its scene name
/// for the engine. Every helper goes through Obj, which places a new object and optionally tags and
/// parents it. With and Control return the new component rather than the object, so public fields
/// can be set at once. BuildQQPet makes its prefabs first, since later components keep references
/// to them, and creates each object before the lines that look it up by name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Title", BuildTitle);
        Engine.RegisterScene("QQPet", BuildQQPet);
    }

    static GameObject Obj(string name, Vector3 position, string tag = null, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // A null tag leaves the object's tag as created, and a parent is set only when one is
        // given.
        if (tag != null) go.tag = tag;
        if (parent) go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// The object sits at the origin with no parent.
    /// </summary>
    static GameObject Obj(string name, string tag = null) { return Obj(name, Vector3.zero, tag); }

    /// <summary>
    /// Makes one new object holding one component and returns the component.
    /// </summary>
    static T With<T>(string name, string tag = null) where T : Component { return Obj(name, tag).AddComponent<T>(); }

    /// <summary>
    /// Wires a control to call the named method on the script when tapped. UIControl.Tap calls it
    /// only when both are set, so a null script or method gives a control that only takes its own
    /// state, as SoundSwitch does.
    /// </summary>
    static T Control<T>(string name, MonoBehaviour script, string method, string tag = null) where T : UIControl
    {
        T control = With<T>(name, tag);
        control.scriptWithMethodToInvoke = script;
        control.methodToInvoke = method;
        return control;
    }

    static Collider Box(GameObject go, Vector3 size)
    {
        // The collider is a box of this size around the object's position, scaled by the object's
        // scale.
        Collider c = go.AddComponent<Collider>();
        c.size = size;
        return c;
    }

    static Animation Clips(GameObject go, params string[] names)
    {
        Animation animation = go.AddComponent<Animation>();
        // Each named clip gets fresh state: layer 0 and not looping, so it stops after its one
        // second.
        foreach (string name in names) animation.AddClip(name);
        return animation;
    }

    static Camera MainCamera()
    {
        Camera camera = With<Camera>("Main Camera", "MainCamera");
        // A field of view of 45 and a turn of 90 degrees about y point the camera along +x from
        // the origin, toward the cats placed at x 2.5 to 3. The MainCamera tag makes it
        // Camera.main.
        camera.fieldOfView = 45;
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        return camera;
    }

    static void BuildTitle()
    {
        Obj("TitleContral").AddComponent<TitleContral>();
        With<SpriteText>("TitleLine");
        GameObject loading = Obj("Loading");
        // The loading object starts with its renderer off, so Show lists it among the hidden
        // sprites.
        loading.AddComponent<MeshRenderer>().enabled = false;
        loading.AddComponent<PackedSprite>();
        GameObject cat = Obj("QQBWCat", new Vector3(3, -0.5f, 0));
        cat.AddComponent<QQBWCatContral>().RunDistance = 1;
        // Clip names must match the ones the scripts play; Play on a name that was not added
        // returns false and shows nothing.
        Clips(cat, "Idle01", "WALK01", "down 1", "liehit", "ATK01", "die02");
        cat.AddComponent<CharacterController>();
        // The floor box spans x -4 to 12 and z -8 to 8, with its top at y -0.5, the height the
        // cats stand at. A falling Rigidbody stops on that top.
        Box(Obj("Floor", new Vector3(4, -1, 0)), new Vector3(16, 1, 16));
        MainCamera();
    }

    static void BuildQQPet()
    {
        // Prefabs: object trees outside the scene.
        GameObject gameContraler = Obj("GameContraler");
        gameContraler.AddComponent<GameContraler>();
        // Ten clips named sound0 to sound9; a clip that is played prints as [sound] followed by
        // its name.
        gameContraler.AddComponent<SoundPlayer>().Sounds = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "sound" + i }).ToArray();
        gameContraler.AddComponent<AudioListener>();
        Obj("Sounds", Vector3.zero, null, gameContraler).AddComponent<AudioSource>();
        Engine.MakePrefab(gameContraler);

        GameObject poo = Obj("Fallpoo", "Poo");
        // The poo's collider and its gravity-driven Rigidbody let it drop and settle on the floor
        // top.
        Box(poo, new Vector3(0.3f, 0.3f, 0.3f));
        poo.AddComponent<Rigidbody>();
        Engine.MakePrefab(poo);

        GameObject popItems = Obj("PopItems", "PopUp");
        PopUpScript popUp = popItems.AddComponent<PopUpScript>();
        popUp.PopSpeedPerSec = 0.5f;
        // The pop-up's kind and value sprites become prefabs of their own, held by PopUpScript.
        popUp.KindSprite = Engine.MakePrefab(With<PackedSprite>("PopKind").gameObject);
        popUp.ValueSprite = Engine.MakePrefab(With<PackedSprite>("PopValue").gameObject);
        Engine.MakePrefab(popItems);

        GameObject apple = Obj("Apple");
        apple.AddComponent<FruitStruct>();
        apple.AddComponent<PackedSprite>();
        apple.AddComponent<ScaleContral>();
        Box(apple, new Vector3(0.6f, 0.6f, 0.6f));
        // Without gravity, the apple stays where it is placed until it is given a velocity.
        apple.AddComponent<Rigidbody>().useGravity = false;
        Engine.MakePrefab(apple);

        GameObject food = Obj("FoodSource", "Food");
        food.AddComponent<MeshRenderer>();
        Engine.MakePrefab(food);

        GameObject appleBtn = Obj("AppleBtn");
        appleBtn.AddComponent<PackedSprite>();
        Obj("Label", Vector3.zero, null, appleBtn).AddComponent<TextMesh>();
        Obj("Button", Vector3.zero, null, appleBtn).AddComponent<UIButton>();
        Engine.MakePrefab(appleBtn);

        // The scene, in the order under which each Start finds what it reads.
        Obj("ContralerInit").AddComponent<ContralerInit>().GameContral_Prefab = gameContraler;
        Obj("LanguageChanger").AddComponent<LanguageChanger>();
        GameObject hint = Obj("HintContral");
        hint.AddComponent<HintScript>();
        hint.AddComponent<UIPanelManager>();
        Obj("HintText", Vector3.zero, null, hint).AddComponent<SpriteText>();
        Obj("StoreUnit").AddComponent<StoreFacade>().AndroidPublcKey = "PLACEHOLDER_PUBLIC_KEY";
        Obj("AdMob").AddComponent<AdFacade>();
        Obj("FaceBookPoster").AddComponent<FaceBookPoster>();

        // UI: stats, orchard, shop, panels, book and the controls a player taps.
        With<TextMesh>("CatLv");
        // Each stat text is named after its tag, so it can be found either way.
        foreach (string tag in new[] { "Attr_Exp", "Attr_Feed", "Attr_Heart", "Attr_Clean" }) With<TextMesh>(tag, tag);
        With<SpriteText>("Attr_Money", "Attr_Money");
        foreach (string tag in new[] { "Bar_Exp", "Bar_Feed", "Bar_Heart", "Bar_Clean" }) With<UISlider>(tag, tag);
        With<UISlider>("AppleBar");
        With<UISlider>("IllBar");
        With<SpriteText>("FertilizerSec");
        StringData words = new StringData();
        // Makes one SpriteText for each row of the word table, named by the row's first entry; a
        // row whose first entry is empty gets none.
        for (int i = 0; i < words.SystemWords.GetLength(0); i++)
            if (words.SystemWords[i, 0] != string.Empty) With<SpriteText>(words.SystemWords[i, 0]);
        foreach (string page in new[] { "SP2", "SP3", "SP4" })
            foreach (string part in new[] { "_F1_T1", "_F2_T2", "_F3_T1" }) With<SpriteText>(page + part);
        With<PackedSprite>("NewBar");
        With<UIPanelManager>("GainAppleCtrl");
        With<SpriteText>("GainInfoName");
        With<TextMesh>("GainNumber");
        With<TextMesh>("GainPrice");
        With<PackedSprite>("GainPhoto");
        With<PackedSprite>("CGAd");
        With<PackedSprite>("TabBar", "PayedMove");
        With<UIButton>("FBBtn");
        Obj("AppleBoard1");
        Obj("AppleBoard2");
        With<SpriteText>("AppleInfoName");
        With<TextMesh>("AppleGater");
        With<TextMesh>("ApplePrice");
        With<PackedSprite>("ApplesPhoto");
        for (int i = 1; i <= 3; i++) With<PackedSprite>("PageBall" + i);
        UIPanelManager mainPanel = With<UIPanelManager>("MainPanel");
        UIPanelManager statePanel = With<UIPanelManager>("StatePanel");
        UIPanelManager shopPanel = With<UIPanelManager>("ShopPanel");

        GameObject dataContraler = Obj("DataContraler");
        DataContraler data = dataContraler.AddComponent<DataContraler>();
        data.Fallpoo = poo;
        data.PopItems = popItems;

        // UIPan sits 10 units along z from TreeCamera at (0, 50, 0).
        GameObject uiPan = Obj("UIPan", new Vector3(0, 50, 10));
        MiniGameTree tree = Obj("MiniGame_Tree").AddComponent<MiniGameTree>();
        tree.Prefab_Apple = apple;
        tree.UIPan = uiPan;
        Obj("AppleLight").AddComponent<ScaleContral>();

        GameObject gameInput = Obj("GameInput");
        InputContral inputContral = gameInput.AddComponent<InputContral>();
        // Every input script on GameInput except InputContral starts disabled.
        gameInput.AddComponent<CameraContral>().enabled = false;
        gameInput.AddComponent<BallThrowContral>().enabled = false;
        MiniGameTreeInput treeInput = gameInput.AddComponent<MiniGameTreeInput>();
        treeInput.MGT = tree;
        treeInput.enabled = false;
        FeedScript feed = gameInput.AddComponent<FeedScript>();
        feed.FoodSource = food;
        feed.enabled = false;
        gameInput.AddComponent<PooCleanScript>().enabled = false;
        gameInput.AddComponent<InterActScript>().enabled = false;
        StateCtrlScript state = gameInput.AddComponent<StateCtrlScript>();
        state.stateMenu = statePanel;
        state.AppleBtn = appleBtn;
        state.enabled = false;
        InputIdleScript idle = gameInput.AddComponent<InputIdleScript>();
        idle.second = 10;
        idle.enabled = false;

        UIBtnEvts events = Obj("UIBtnEvts").AddComponent<UIBtnEvts>();
        events.panelManager = mainPanel;
        events.StatePanelManager = statePanel;
        events.shopPanelManager = shopPanel;
        // GainAppleCtrl is found by name, which works only because it was created further up.
        events.GainManager = GameObject.Find("GainAppleCtrl").GetComponent<UIPanelManager>();
        events.MGT = tree;
        events.InputCtrl = inputContral;
        // Four buttons, Btn_Fertilizer_1 to Btn_Fertilizer_4, each tagged with its own digit; the
        // second, for example, has tag "2".
        UIButton[] fertilizers = Enumerable.Range(1, 4).Select(i => With<UIButton>("Btn_Fertilizer_" + i, "" + i)).ToArray();
        events.fertilizer_1 = fertilizers[0];
        events.fertilizer_2 = fertilizers[1];
        events.fertilizer_3 = fertilizers[2];
        events.fertilizer_4 = fertilizers[3];
        for (int i = 1; i <= 4; i++)
        {
            // Tab i calls BtnEvent_MainTab_i and SP1_Btn i calls UI_SP1_Btn i on UIBtnEvts, for i
            // from 1 to 4.
            Control<UIButton>("Tab" + i, events, "BtnEvent_MainTab_" + i);
            Control<UIButton>("SP1_Btn" + i, events, "UI_SP1_Btn" + i);
        }
        string[] pets = { "UI_Pet_1_food", "UI_Pet_2_ball", "UI_Pet_3_clean", "UI_Pet_4_camera" };
        // Dropping the first two letters builds the method name, so UI_Pet_1_food calls
        // UIBtn_Pet_1_food. All four buttons share the Btn_PetCtrl tag.
        foreach (string button in pets) Control<UIRadioBtn>(button, events, "UIBtn" + button.Substring(2), "Btn_PetCtrl");
        // SoundSwitch has no target, so a tap only sets its Value; it starts switched on.
        Control<UIRadioBtn>("SoundSwitch", null, null, "AudioSwitch").Value = true;
        Control<UIButton>("SP_ReturnBtn", events, "UI_SP1_ReturnBtn");
        Control<UIButton>("SP2_BuyBtn", events, "UI_BuyFoodLvUp");
        Control<UIButton>("SP3_BuyBtn", events, "UI_BuyWaterLvUp");
        Control<UIButton>("SP4_BuyBtn", events, "UI_BuyFertilizerLvUp");
        Control<UIButton>("Btn_BuyFull", events, "UI_RemoveAd");
        Control<UIButton>("Btn_CureSick", events, "UI_CureSick");
        Control<UIButton>("Btn_FastGrow", events, "UI_FastGrow");
        Control<UIButton>("Btn_InfoReturn", events, "InfoReturnPage");
        Control<UIButton>("Btn_GainInfo", events, "GainInfoPage");
        Control<UIButton>("Btn_Help", events, "PopHelp");

        // The cat, its spots, the views and the ball.
        GameObject pet = Obj("PetObject", new Vector3(2.5f, -0.5f, 0), "PetObject");
        // The cat's poo reference is the same prefab object that DataContraler holds.
        pet.AddComponent<PetMotionContral>().PooObj = poo;
        pet.AddComponent<HeadRotate>();
        pet.AddComponent<CharacterController>();
        // BWCAT is the child at the pet's position that holds the clips.
        GameObject cat = Obj("BWCAT", pet.transform.position, null, pet);
        // The rig's bone axes: a head facing along the cat reads (0, 270, 180) locally.
        cat.transform.localRotation = Quaternion.Inverse(Quaternion.Euler(0, 270, 180));
        Clips(cat, "Idle01", "WALK01", "run01", "ATK01", "atk02", "atk03", "shock01", "ready01", "rest01",
            "die02", "up01", "inhaled", "DOWN", "rest02", "dizzy01");
        // The head bone is a child of BWCAT, 0.3 above the pet.
        Obj("Bip01 Head", pet.transform.position + new Vector3(0, 0.3f, 0), null, cat);
        // The emote sprite floats 0.8 above the pet's base, at the same x.
        GameObject emote = Obj("emotesprite", new Vector3(2.5f, 0.3f, 0));
        emote.AddComponent<PackedSprite>();
        emote.AddComponent<faceCamera>();
        Obj("TraceBox", new Vector3(2.5f, -0.5f, 0.5f));
        Obj("PetEntryPoint", new Vector3(2.5f, -0.5f, 0));
        Obj("PooPlace", new Vector3(3.5f, 0.5f, -1.5f));
        Obj("RoamingPoint", new Vector3(4, -0.5f, 0));
        MainCamera();
        // TreeCamera has no MainCamera tag, so Camera.main stays the Main Camera.
        Camera treeCamera = Obj("TreeCamera", new Vector3(0, 50, 0)).AddComponent<Camera>();
        treeCamera.fieldOfView = 60;
        Box(Obj("Floor", new Vector3(4, -1, 0)), new Vector3(16, 1, 16));
        GameObject ball = Obj("CatBall", new Vector3(1.2f, 0, 0));
        Box(ball, new Vector3(0.2f, 0.2f, 0.2f));
        Rigidbody body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        // A mass of 2 halves the velocity that any AddForce gives the ball; without gravity, the
        // ball only moves when pushed.
        body.mass = 2;
        // qiu3 carries the ball's visible mesh, as a child at the same spot.
        Obj("qiu3", ball.transform.position, null, ball).AddComponent<MeshRenderer>();
        foreach (string marker in new[] { "BallGift", "BallArrow" })
        {
            // BallGift and BallArrow sit 0.2 below the ball, each a scalable sprite.
            GameObject go = Obj(marker, new Vector3(1.2f, -0.2f, 0));
            go.AddComponent<PackedSprite>();
            go.AddComponent<ScaleContral>();
        }
        Obj("PopUpPoint", new Vector3(2, 0.6f, 0));
    }
}
