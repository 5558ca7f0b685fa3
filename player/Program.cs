// The console player: it does the engine player's part. It loads the title scene, runs frames,
// turns typed commands into touches, keys and UI taps, and prints what the game shows.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the game from typed lines. Start registers both scene builders, loads Title and starts a
/// wall clock; each later line goes through Run, which parses it into one or more Frame calls or a
/// printout. Gestures are spread over frames (began, then moved or stationary, then ended, mostly
/// followed by an empty frame), so scripts that poll Input see each phase in its own frame. Frame
/// sets Input, advances the engine, adds FrameTime to played and, when Paced, sleeps until the wall
/// clock catches up. Show prints a snapshot of the active objects.
/// </summary>
public class Player
{
    /// <summary>
    /// Fixed screen point, in pixels, where Swipe and Pinch gestures start.
    /// </summary>
    static readonly Vector2 Center = new Vector2(240, 400);
    /// <summary>
    /// Game seconds per Frame. Wait and Hold count frames in these steps, and played grows by this
    /// amount even when a frame runs late.
    /// </summary>
    public float FrameTime = 1 / 30f;
    /// <summary>Frames are paced to real time, since the scripts also read the wall clock.</summary>
    public bool Paced;
    /// <summary>
    /// Real time since Start; Frame compares it with played to learn how far the game is ahead.
    /// </summary>
    readonly Stopwatch clock = new Stopwatch();
    /// <summary>
    /// Game time summed over every frame handed to the engine.
    /// </summary>
    float played;

    public void Start()
    {
        Scenes.Register();
        // Registration comes first because the scene is asked for by name.
        Engine.LoadLevel("Title");
        // The clock starts after the title scene is built, so building time does not count against
        // the pace.
        clock.Start();
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        // Null separators split on any whitespace, and dropping empty entries stops runs of spaces
        // from making empty words, so "tap  Main   Camera" gives three words.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        // Reads word i as a number in the invariant culture, so "0.5" parses the same in any
        // locale; a missing or non-numeric word throws out of Run.
        Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "wait": Wait(f(1)); break;
            case "tap":
                // Exactly two words after tap, the first of them numeric, are a screen point, as
                // in "tap 240 400". Anything else is rejoined with single spaces into an object
                // name, as in "tap Main Camera".
                if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _)) TapAt(f(1), f(2));
                else Tap(string.Join(" ", w.Skip(1)));
                break;
            case "hold": Hold(f(1), f(2), f(3)); break;
            case "swipe": Swipe(f(1), f(2)); break;
            case "pinch": Pinch(f(1)); break;
            // Holds the named key for one frame with no touches. The word must spell a KeyCode
            // member exactly, since Enum.Parse here is case-sensitive; otherwise an exception
            // leaves Run.
            case "key": Frame(new Touch[0], (KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
            case "pause": Engine.Pause(); break;
            case "show": Show(Engine.Out); break;
            default: Engine.Out.WriteLine("unknown command: " + w[0]); break;
        }
        // Turns false once a quit has been requested, which ends Main's read loop.
        return !Engine.QuitRequested;
    }

    public void Frame(Touch[] touches, params KeyCode[] keys)
    {
        // After a quit request, further frames do nothing, so the rest of a gesture or wait is
        // dropped.
        if (Engine.QuitRequested) return;
        // Input is set before the engine steps, so scripts running in this frame read these
        // touches and keys.
        Input.Set(touches, keys);
        Engine.Frame(FrameTime);
        played += FrameTime;
        // A quit that the scripts request during this frame is carried out right after it.
        if (Engine.QuitRequested) Engine.Quit();
        // How far game time runs ahead of the wall clock, in milliseconds. After 30 frames of 1/30
        // s, played is 1 s; if 800 ms have passed, the frame sleeps 200 ms. When the game is
        // behind, nothing sleeps, and frames run back to back until it is ahead again.
        int ahead = (int)(played * 1000 - clock.ElapsedMilliseconds);
        if (Paced && ahead > 0) Thread.Sleep(ahead);
    }

    public void Wait(float seconds)
    {
        // Runs whole frames until the time is used up. The half-frame margin keeps float drift
        // from adding a frame, so wait 1 at 1/30 runs 30 frames and wait 0.01 runs none.
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame(new Touch[0]);
    }

    /// <summary>
    /// A one-finger touch list for a single frame.
    /// </summary>
    static Touch[] One(TouchPhase phase, Vector2 position, Vector2 delta) { return new[] { new Touch(phase, position, delta) }; }

    public void TapAt(float x, float y)
    {
        Vector2 p = new Vector2(x, y);
        // A tap is a press frame and a release frame at the same point with no movement; the empty
        // frame after it lets scripts see the finger gone.
        Frame(One(TouchPhase.Began, p, new Vector2(0, 0)));
        Frame(One(TouchPhase.Ended, p, new Vector2(0, 0)));
        Frame(new Touch[0]);
    }

    /// <summary>A UI control on the object or its children gets a tap; any other object a touch through the camera that sees it.</summary>
    public void Tap(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go)
        {
            Engine.Out.WriteLine("no object " + name);
            return;
        }
        // A control found on the object or any of its children is tapped directly, with no touch
        // at all, and then one frame runs so the scripts react.
        UIControl control = go.GetComponentInChildren<UIControl>();
        if (control)
        {
            control.Tap();
            Frame(new Touch[0]);
            return;
        }
        // Otherwise the object's position is projected through each enabled camera in turn. The
        // first camera that puts it in front (z > 0) and inside the screen rectangle, edges
        // included, gets a screen tap there. Only the object's pivot point is tested, not its
        // size.
        foreach (Camera camera in Camera.allCameras)
        {
            Vector3 p = camera.WorldToScreenPoint(go.transform.position);
            if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
            {
                TapAt(p.x, p.y);
                return;
            }
        }
        // No camera sees the pivot, so nothing is tapped and no frame runs.
        Engine.Out.WriteLine(name + " is not in view");
    }

    public void Hold(float x, float y, float seconds)
    {
        Vector2 p = new Vector2(x, y);
        Frame(One(TouchPhase.Began, p, new Vector2(0, 0)));
        // Runs one Stationary frame per FrameTime of the hold, about 30 for one second at 1/30,
        // between the press and release frames; a hold of 0 still presses and releases.
        for (float t = 0; t < seconds; t += FrameTime) Frame(One(TouchPhase.Stationary, p, new Vector2(0, 0)));
        Frame(One(TouchPhase.Ended, p, new Vector2(0, 0)));
    }

    /// <summary>One finger moving by dx,dy in one frame.</summary>
    public void Swipe(float dx, float dy)
    {
        // The finger starts at Center and reaches Center plus the delta in one Moved frame: swipe
        // 100 -50 moves from (240, 400) to (340, 350) with delta (100, -50).
        Vector2 d = new Vector2(dx, dy), end = new Vector2(Center.x + dx, Center.y + dy);
        Frame(One(TouchPhase.Began, Center, new Vector2(0, 0)));
        Frame(One(TouchPhase.Moved, end, d));
        Frame(One(TouchPhase.Ended, end, new Vector2(0, 0)));
        Frame(new Touch[0]);
    }

    /// <summary>Two fingers moving apart (d > 0) or together.</summary>
    public void Pinch(float d)
    {
        Vector2 a = new Vector2(Center.x - 50, Center.y), b = new Vector2(Center.x + 50, Center.y);
        // The fingers start 100 apart on Center's row, and each moves d/2 outward. Pinch 60 takes
        // them from 190 and 290 to 160 and 320, now 160 apart; a negative d moves them inward by
        // the same rule.
        Vector2 a2 = new Vector2(a.x - d / 2, a.y), b2 = new Vector2(b.x + d / 2, b.y);
        Frame(new[] { new Touch(TouchPhase.Began, a, new Vector2(0, 0)), new Touch(TouchPhase.Began, b, new Vector2(0, 0)) });
        Frame(new[] { new Touch(TouchPhase.Moved, a2, new Vector2(-d / 2, 0)), new Touch(TouchPhase.Moved, b2, new Vector2(d / 2, 0)) });
        Frame(new[] { new Touch(TouchPhase.Ended, a2, new Vector2(0, 0)), new Touch(TouchPhase.Ended, b2, new Vector2(0, 0)) });
        Frame(new Touch[0]);
    }

    /// <summary>Every text and slider, the panels, hidden sprites, the input mode, the cat (the title's too) and the banner.</summary>
    public void Show(TextWriter o)
    {
        // One list of the active objects feeds every line below, so all the sections describe the
        // same moment.
        GameObject[] all = Engine.Live().Where(g => g.activeInHierarchy).ToArray();
        foreach (GameObject g in all)
        {
            SpriteText text = g.GetComponent<SpriteText>();
            // Line breaks in a text print as \n, so each entry stays on one output line.
            if (text) o.WriteLine("text " + g.name + ": " + text.Text.Replace("\n", "\\n") + (text.hidden ? " (hidden)" : ""));
            TextMesh mesh = g.GetComponent<TextMesh>();
            if (mesh) o.WriteLine("text " + g.name + ": " + mesh.text);
            UISlider slider = g.GetComponent<UISlider>();
            // Slider values print with two decimals in the invariant culture, for example 0.50.
            if (slider) o.WriteLine("slider " + g.name + ": " + slider.Value.ToString("0.00", CultureInfo.InvariantCulture) + (slider.hidden ? " (hidden)" : ""));
            UIPanelManager panel = g.GetComponent<UIPanelManager>();
            // A negative panel index means no panel is in and prints as none.
            if (panel) o.WriteLine("panel " + g.name + ": " + (panel.current < 0 ? "none" : "" + panel.current));
        }
        // A sprite counts as hidden when its PackedSprite is hidden or its MeshRenderer is
        // switched off; when there are none, nothing follows the colon.
        o.WriteLine("hidden sprites: " + string.Join(", ", all.Where(g => (g.GetComponent<PackedSprite>() && g.GetComponent<PackedSprite>().hidden) || (g.GetComponent<MeshRenderer>() && !g.GetComponent<MeshRenderer>().enabled)).Select(g => g.name)));
        GameObject input = GameObject.Find("GameInput");
        // The input mode is read from the InputContral on GameInput, an object that only the QQPet
        // scene builds.
        if (input) o.WriteLine("input: " + input.GetComponent<InputContral>().InputKind);
        GameObject pet = GameObject.Find("PetObject");
        if (pet)
        {
            PetMotionContral motion = pet.GetComponent<PetMotionContral>();
            // Prints the cat's motion, the clip its animation shows at this moment and its world
            // position.
            o.WriteLine("cat: " + motion.Motion + ", clip " + motion.Cat.animation.playing + " at " + pet.transform.position);
        }
        GameObject walker = GameObject.Find("QQBWCat");
        // QQBWCat is the cat that the Title scene builds.
        if (walker) o.WriteLine("title cat: clip " + walker.animation.playing + " at " + walker.transform.position);
        Camera view = Camera.main;
        if (view) o.WriteLine("view: " + view.transform.eulerAngles + ", field of view " + view.fieldOfView);
        // The banner text is kept by the AdMob calls and prints as none while no banner is up.
        o.WriteLine("banner: " + (AdMobAndroid.Banner ?? "none"));
    }
}

public static class Program
{
    public static void Main()
    {
        // Saved data goes to a .qqpet folder in the user's home. It is created before the game
        // starts, and creating it is harmless when it already exists.
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".qqpet");
        Directory.CreateDirectory(Application.persistentDataPath);
        // Interactive runs are paced to the wall clock.
        Player player = new Player { Paced = true };
        player.Start();
        // One empty frame runs before the first line is read, so the title scene has already
        // updated once.
        player.Frame(new Touch[0]);
        // Each line runs as soon as it is read, until input ends; Main returns at once when Run
        // reports a quit.
        for (string line; (line = Console.ReadLine()) != null; )
            if (!player.Run(line)) return;
        // End of input quits the engine.
        Engine.Quit();
    }
}
