/*
 * Covers the title scene and the move to the pet scene, language picked from LANG, saving and time
 * away, input modes, quitting on a double escape, hints and pop-ups, sound muting and the
 * ScaleContral animation. Game(null, false) leaves the game on the title, while the other forms
 * are used once the pet scene is up. Tests that look at files on disk take their own folder from
 * Game.NewFolder, so saves from different tests never meet. Time away is simulated either by
 * rewriting SaveTime in the XML file before a restart, or by editing the live save and calling
 * ReLoadTime directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start-up, title, language, saving, modes and quitting, hints, sound and panels.</summary>
public class StartTests
{
    [Fact]
    public void TappingTheTitleLoadsThePetSceneWithANewGame()
    {
        Game g = new Game();
        // These values are the new-game state that PetTests and ShopTests count from: 500G, level
        // 1, food and mood 50, clean 100, camera mode.
        g.Player.Wait(3);
        Assert.Equal("QQPet", Engine.LoadedScene);
        Assert.DoesNotContain("Exception", g.Log.ToString());
        Assert.Equal("500G", Game.Text("Attr_Money"));
        Assert.Equal("Level 1", Game.Mesh("CatLv"));
        Assert.Equal("50/100", Game.Mesh("Attr_Feed"));
        Assert.Equal("50/100", Game.Mesh("Attr_Heart"));
        Assert.Equal("100/100", Game.Mesh("Attr_Clean"));
        Assert.Equal(TGameInput.GI_CameraChange, g.Input.InputKind);
    }

    [Fact]
    public void TitlePlaysTheLogoWalksTheCatAndQuitsOnTwoEscapes()
    {
        Game g = new Game(null, false);
        // The title plays the logo movie and shows its start line.
        Assert.Contains("[movie] logo_new.mp4", g.Log.ToString());
        Assert.Equal("Touch to start", Game.Text("TitleLine"));
        GameObject cat = GameObject.Find("QQBWCat");
        Vector3 start = cat.transform.position;
        // After 3 seconds the cat walks, having moved less than 2 units from where it began.
        g.Player.Wait(3);
        Assert.Equal("WALK01", cat.animation.playing);
        Assert.NotEqual(start, cat.transform.position);
        Assert.True(Vector3.Distance(start, cat.transform.position) < 2);
        // Moving the cat 2 units back along z and turning it 90 degrees makes it face its starting
        // point again within 0.05 seconds, to a dot product of 0.99.
        cat.transform.position = start + new Vector3(0, 0, -2);
        cat.transform.rotation = Quaternion.Euler(0, 90, 0);
        g.Player.Wait(0.05f);
        Assert.True(Vector3.Dot(cat.transform.forward, (start - cat.transform.position).normalized) > 0.99f);
        // Two escapes 0.1 seconds apart leave QuitRequested false; only the later pair, 0.5
        // seconds apart, makes Run return false.
        g.Player.Run("key Escape");
        g.Player.Wait(0.1f);
        g.Player.Run("key Escape");
        Assert.False(Engine.QuitRequested);
        g.Player.Wait(1.5f);
        g.Player.Run("key Escape");
        g.Player.Wait(0.5f);
        Assert.False(g.Player.Run("key Escape"));
    }

    [Fact]
    public void AClickOnTheTitleCatStartsATrickAndATapLoadsThePetSceneOnce()
    {
        Game g = new Game(null, false);
        // Disabling TitleContral lets a tap reach the cat without loading the game, and the cat
        // plays one of three trick clips.
        GameObject.Find("TitleContral").GetComponent<TitleContral>().enabled = false;
        g.Player.TapAt(240, 400);
        Assert.Contains(GameObject.Find("QQBWCat").animation.playing, new[] { "down 1", "ATK01", "die02" });
        GameObject.Find("TitleContral").GetComponent<TitleContral>().enabled = true;
        // With TitleContral back on, a single frame holding one began touch loads QQPet at once.
        g.Player.Frame(new[] { new Touch(TouchPhase.Began, new Vector2(240, 400), new Vector2(0, 0)) });
        Assert.Equal("QQPet", Engine.LoadedScene);
        g.Player.Wait(1);
        // Exactly one save-loading line in the log shows the load was started once.
        Assert.Single(g.Log.ToString().Split('\n'), l => l.StartsWith("save loading"));
    }

    [Fact]
    public void OneGameContralerIsKeptAcrossLoadsAndPlaysClipsById()
    {
        Game g = new Game();
        GameObject first = GameObject.Find("GameContraler");
        // Reloading the scene keeps the same GameContraler object, and only one object of that
        // name exists afterwards.
        Application.LoadLevel("QQPet");
        g.Player.Wait(1);
        Assert.Same(first, GameObject.Find("GameContraler"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "GameContraler");
        first.GetComponent<SoundPlayer>().PlaySound(4);
        first.GetComponent<SoundPlayer>().PlaySound(10);
        // PlaySound(4) logs sound4, while PlaySound(10) adds nothing, so sound4 is still the last
        // line.
        Assert.EndsWith("[sound] sound4\n", g.Log.ToString().Replace("\r", ""));
    }

    [Fact]
    public void LangPicksChineseOrEnglishForLabelsHintsAndFruitNames()
    {
        // LANG is put back in finally, so later tests keep the language they started with.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // With zh_TW the title, shop labels and hint 0 all come out in the Chinese table.
            Environment.SetEnvironmentVariable("LANG", "zh_TW.UTF-8");
            Game g = new Game(null, false);
            Assert.Equal("觸碰畫面開始遊戲", Game.Text("TitleLine"));
            g.Player.TapAt(240, 400);
            g.Player.Wait(0.5f);
            Assert.Equal("寵物飼料", Game.Text("SP1_F1_T1"));
            Assert.Equal("寵物飼料 1", Game.Text("SP2_F1_T1"));
            g.Data.PopHint(0);
            Assert.Equal("金錢不足，無法使用此功能", Game.Text("HintText"));
            // With en_US a restart shows the English labels.
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            g = new Game();
            Assert.Equal("Kitty food", Game.Text("SP1_F1_T1"));
            Assert.Equal("Kitty Food 1", Game.Text("SP2_F1_T1"));
            Assert.Equal("Remove Ad", Game.Text("SP5_F1_T1"));
            Assert.Equal("Price", Game.Text("IP_F1_T1"));
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
    }

    [Fact]
    public void PauseQuitAndEveryFiveMinutesSaveAndALaterStartAppliesTheTimeAway()
    {
        string folder = Game.NewFolder();
        Game g = new Game(folder);
        string file = Path.Combine(folder, "UserSave.bytes");
        // Pausing writes the save; after the file is deleted, 301 seconds of play write it again.
        g.Player.Run("pause");
        Assert.Contains("<GameSaveData", File.ReadAllText(file));
        File.Delete(file);
        g.Player.Wait(301);
        Assert.True(File.Exists(file));
        g.Data.save.Money = 321;
        g.Data.save.FeedValue = 90;
        // Engine.Quit saves the edited money and food.
        Engine.Quit();
        // The game's own save type round-trips through XmlSerializer, so SaveTime and CleanValus
        // can be rewritten before the restart.
        System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(typeof(GameSaveData));
        GameSaveData save;
        using (FileStream s = File.OpenRead(file)) save = (GameSaveData)xml.Deserialize(s);
        Assert.Equal(321, save.Money);
        save.SaveTime = DateTime.Now.AddHours(-10);
        save.CleanValus = 10;
        using (FileStream s = new FileStream(file, FileMode.Create))
            xml.Serialize(s, save);
        g = new Game(folder);
        Assert.Contains("save loaded", g.Log.ToString());
        Assert.Equal("321G", Game.Text("Attr_Money"));
        // Ten hours away lower food below 90 and take clean from 10 to 5.
        Assert.True(g.Data.save.FeedValue < 90);
        Assert.Equal(5, g.Data.save.CleanValus);
        // A save that is not XML is ignored without an exception, and the game starts fresh with
        // 500G.
        File.WriteAllText(file, "not a save");
        g = new Game(folder);
        Assert.DoesNotContain("Exception", g.Log.ToString());
        Assert.Equal("500G", Game.Text("Attr_Money"));
    }

    [Fact]
    public void ReLoadTimeEmptiesFoodWhenIllAndCountsRecovery()
    {
        Game g = new Game();
        GameSaveData save = g.Data.save;
        save.IllState = 2;
        save.IllSec = 0;
        save.FeedValue = 40;
        save.CleanValus = 10;
        save.SaveTime = DateTime.Now.AddMinutes(-60);
        // 60 minutes away while ill empties food from 40 to 0 but leaves clean at 10; the cat
        // stays ill, and IllSec counts about 3600 seconds within a 10 second margin.
        g.Data.ReLoadTime();
        Assert.Equal(0, save.FeedValue);
        Assert.Equal(10, save.CleanValus);
        Assert.Equal(2, save.IllState);
        Assert.InRange(save.IllSec, 3590, 3610);
        save.SaveTime = DateTime.Now.AddMinutes(-200);
        // 200 more minutes end the illness and hide the IllBar.
        g.Data.ReLoadTime();
        Assert.Equal(0, save.IllState);
        Assert.True(GameObject.Find("IllBar").GetComponent<UISlider>().hidden);
        // A SaveTime in the future leaves food at 40.
        save.SaveTime = DateTime.Now.AddMinutes(10);
        save.FeedValue = 40;
        g.Data.ReLoadTime();
        Assert.Equal(40, save.FeedValue);
        // Two food at a 20% chance a minute to lose one last ten minutes.
        save.FeedValue = 2;
        save.ExpSec = 0;
        save.SaveTime = DateTime.Now.AddMinutes(-600);
        g.Data.ReLoadTime();
        // 600 minutes away leave ExpSec at exactly 600.
        Assert.Equal(600, save.ExpSec);
    }

    [Fact]
    public void TabsAndPetButtonsEachEnableTheirOneScript()
    {
        Game g = new Game();
        // Each entry is a button, the mode it sets, and the one script it enables; null means no
        // script.
        var modes = new[]
        {
            Tuple.Create("Tab2", TGameInput.GI_State, "StateCtrlScript"),
            Tuple.Create("Tab3", TGameInput.GI_MiniGameTree, "MiniGameTreeInput"),
            Tuple.Create("Tab4", TGameInput.GI_None, (string)null),
            Tuple.Create("Tab1", TGameInput.GI_CameraChange, "CameraContral"),
            Tuple.Create("UI_Pet_1_food", TGameInput.GI_Feed, "FeedScript"),
            Tuple.Create("UI_Pet_2_ball", TGameInput.GI_BallThrow, "BallThrowContral"),
            Tuple.Create("UI_Pet_3_clean", TGameInput.GI_InterAct, "InterActScript"),
            Tuple.Create("UI_Pet_4_camera", TGameInput.GI_CameraChange, "CameraContral"),
        };
        GameObject input = GameObject.Find("GameInput");
        foreach (var mode in modes)
        {
            g.Player.Tap(mode.Item1);
            Assert.Equal(mode.Item2, g.Input.InputKind);
            // Names of the enabled behaviours under GameInput, leaving out InputContral itself.
            string[] on = input.GetComponentsInChildren<MonoBehaviour>().Where(b => b.enabled && !(b is InputContral)).Select(b => b.GetType().Name).ToArray();
            // Nulls are dropped, so Tab4 expects only InputIdleScript and ball mode only
            // BallThrowContral.
            string[] expected = new[] { mode.Item3, mode.Item2 == TGameInput.GI_BallThrow ? null : "InputIdleScript" }.Where(n => n != null).ToArray();
            Assert.Equal(expected.OrderBy(n => n), on.OrderBy(n => n));
        }
        // Asking for the mode already active returns false and leaves CameraContral enabled.
        Assert.False(g.Input.SetContral(TGameInput.GI_CameraChange));
        Assert.True(input.GetComponent<CameraContral>().enabled);
    }

    [Fact]
    public void EscapeOnceHintsAndTwiceWithinTheSecondSavesAndQuits()
    {
        string folder = Game.NewFolder();
        Game g = new Game(folder);
        // Deleting the save first means the later exists check proves that quitting wrote it.
        File.Delete(Path.Combine(folder, "UserSave.bytes"));
        g.Player.Run("key Escape");
        Assert.Equal("Click again to exit.", Game.Text("HintText"));
        // After 1.2 seconds the first escape has lapsed, so this escape does not quit; a third one
        // 0.4 seconds later does, and saves.
        g.Player.Wait(1.2f);
        g.Player.Run("key Escape");
        Assert.False(Engine.QuitRequested);
        g.Player.Wait(0.4f);
        Assert.False(g.Player.Run("key Escape"));
        Assert.True(File.Exists(Path.Combine(folder, "UserSave.bytes")));
    }

    [Fact]
    public void HintsAndPopUpsShowAndGoOnTheirOwn()
    {
        Game g = new Game();
        UIPanelManager hint = GameObject.Find("HintContral").GetComponent<UIPanelManager>();
        g.Data.PopHint(3);
        g.Player.Wait(0.5f);
        // Hint 3 is showing at 0.5 seconds and closed, at -1, by 1.5 seconds.
        Assert.Equal(0, hint.current);
        Assert.Equal("Kitty needs the right level food.", Game.Text("HintText"));
        g.Player.Wait(1);
        Assert.Equal(-1, hint.current);
        // Two attribute changes spawn two pop-ups.
        g.Data.SetAttr(Attrs.Attr_Heart, 60);
        g.Data.SetAttr(Attrs.Attr_Feed, 55);
        g.Player.Wait(0.05f);
        GameObject[] pops = GameObject.FindGameObjectsWithTag("PopUp");
        Assert.Equal(2, pops.Length);
        float y0 = pops[0].transform.position.y, y1 = pops[1].transform.position.y;
        g.Player.Wait(0.5f);
        // pops[0] rises for 0.5 seconds while pops[1] stays put to 3 decimals; after 1.5 more
        // seconds pops[1] rises and pops[0] is destroyed, and 1 second later both are gone.
        Assert.True(pops[0].transform.position.y > y0);
        Assert.Equal(y1, pops[1].transform.position.y, 3);
        g.Player.Wait(1.5f);
        Assert.True(pops[1].transform.position.y > y1);
        Assert.False(pops[0]);
        g.Player.Wait(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("PopUp"));
    }

    [Fact]
    public void TheSoundSwitchMutesAndUnmutesAndHelpOpensTheGainPanel()
    {
        Game g = new Game();
        SoundPlayer sounds = GameObject.Find("GameContraler").GetComponent<SoundPlayer>();
        g.Player.Tap("SoundSwitch");
        // Muting sets the listener volume to 0, and PlaySound then adds nothing to the log.
        Assert.False(GameObject.Find("SoundSwitch").GetComponent<UIRadioBtn>().Value);
        Assert.Equal(0, AudioListener.volume);
        int lines = g.Log.ToString().Length;
        sounds.PlaySound(2);
        Assert.Equal(lines, g.Log.ToString().Length);
        g.Player.Tap("SoundSwitch");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(GameObject.Find("SoundSwitch").GetComponent<UIRadioBtn>().Value);
        UIPanelManager gain = GameObject.Find("GainAppleCtrl").GetComponent<UIPanelManager>();
        g.Player.Tap("Btn_Help");
        // Help opens page 2 of the gain panel, and Btn_GainInfo closes it.
        Assert.Equal(2, gain.current);
        g.Player.Tap("Btn_GainInfo");
        Assert.Equal(-1, gain.current);
    }

    [Fact]
    public void ScaleContralGrowsOnceThenPulses()
    {
        Game g = new Game();
        Transform light = GameObject.Find("AppleLight").transform;
        float min = 9, max = 0;
        // 40 steps of 0.05 seconds sample AppleLight's scale for 2 seconds; it spans 0.98 to 1.2.
        for (int i = 0; i < 40; i++)
        {
            g.Player.Wait(0.05f);
            min = Math.Min(min, light.localScale.x);
            max = Math.Max(max, light.localScale.x);
        }
        Assert.Equal(0.98f, min, 3);
        Assert.Equal(1.2f, max, 3);
        ScaleContral scale = light.GetComponent<ScaleContral>();
        light.localScale = Vector3.one;
        // A 4 second grow from 0 to 1 runs; one loop between 0.9 and 1.1 can be queued behind it,
        // and a second request is refused.
        scale.ScaleFormTo(0, 1, 4);
        Assert.True(scale.SetNextScale(tScaleState.SS_Loop, 0.9f, 1.1f, 1));
        Assert.False(scale.SetNextScale(tScaleState.SS_FormTo, 0, 2, 1));
        g.Player.Wait(2);
        // Halfway through, at 2 seconds, the scale is about 0.5; at 4.5 seconds it is inside the
        // queued loop's range.
        Assert.Equal(0.5f, light.localScale.x, 1);
        g.Player.Wait(2.5f);
        Assert.InRange(light.localScale.x, 0.9f, 1.1f);
    }
}
