/*
 * Tests the cat through Game and Player: simulated seconds, taps, swipes and pinches go in, and
 * the results are read from tags, text meshes, save fields and the captured log. Each test builds
 * a new Game, which resets the engine, so no state passes between tests. Several tests move saved
 * timestamps into the past through Private, so that a timer fires within the next frame or second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The cat on its own, the view, cleaning, and the stats over time.</summary>
public class CatTests
{
    static Camera View { get { return Camera.main; } }

    /// <summary>
    /// Sets the saved cleanliness to 9 and reapplies all data, then waits a second and takes the
    /// first Poo-tagged object. It points the view's forward at that object's position, which
    /// treats the position as a direction from the world origin.
    /// </summary>
    static GameObject OnePoo(Game g)
    {
        g.Data.save.CleanValus = 9;
        g.Data.SetAllData();
        g.Player.Wait(1);
        GameObject poo = GameObject.FindWithTag("Poo");
        View.transform.forward = poo.transform.position;
        return poo;
    }

    [Fact]
    public void TheCatRoamsPlaysTricksMeowsAndPoos()
    {
        Game g = new Game();
        Assert.Contains(g.Pet.Motion, new[] { TCatMotion.CAT_Sleep, TCatMotion.CAT_Tracking });
        g.Data.Data.cleanchance = 100;
        bool roamed = false, trick = false;
        string[] tricks = { "die02", "ready01", "rest01", "shock01", "ATK01", "atk02", "atk03" };
        // Each pass runs one simulated second and stops at the first Poo-tagged object, or after
        // 2000 passes. Along the way it records whether the cat was seen roaming at speed 0.4 with
        // WALK01, and whether any listed trick animation played.
        for (int i = 0; i < 2000 && !GameObject.FindWithTag("Poo"); i++)
        {
            g.Player.Wait(1);
            roamed |= g.Pet.Motion == TCatMotion.CAT_Roaming && g.Pet.moveSpeed == 0.4f && g.Pet.Cat.animation.playing == "WALK01";
            trick |= tricks.Contains(g.Pet.Cat.animation.playing);
        }
        Assert.True(roamed && trick);
        Assert.Contains("[sound] sound7", g.Log.ToString());
        // A dropped poo leaves the shown cleanliness at 90/100. Elsewhere a saved CleanValus of 9
        // shows 90/100 and 10 shows 100/100.
        Assert.Equal("90/100", Game.Mesh("Attr_Clean"));
        // From (2, -6, 0) the cat must be back at its moveStartPoint after a single 0.05 s frame.
        g.Pet.transform.position = new Vector3(2, -6, 0);
        g.Player.Wait(0.05f);
        Assert.Equal(g.Pet.moveStartPoint, g.Pet.transform.position);
    }

    [Fact]
    public void TheCatNeverPoosPastTenAndShowsItsNeeds()
    {
        Game g = new Game();
        g.Data.save.CleanValus = 0;
        g.Data.SetAllData();
        g.Data.Data.cleanchance = 100;
        // Starting from CleanValus 0 with a certain chance, 2000 seconds still leave exactly 10
        // Poo-tagged objects.
        g.Player.Wait(2000);
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Poo").Length);
        g.Data.SetAttr(Attrs.Attr_Feed, 20);
        g.Data.SetAttr(Attrs.Attr_Heart, 80);
        // With food at 20 and mood at 80, the idle cat must show emote frame 3 within 11 seconds.
        // That emote must hide again 3.1 seconds later.
        g.Pet.SetMotion(TCatMotion.CAT_Idle, null, 60);
        Assert.True(g.WaitFor(() => !g.Pet.emote.hidden, 11));
        Assert.Equal(3, g.Pet.emote.anim);
        g.Player.Wait(3.1f);
        Assert.True(g.Pet.emote.hidden);
    }

    [Fact]
    public void TheHeadFollowsTheViewOnlyWithinItsRange()
    {
        Game g = new Game();
        HeadRotate head = g.Pet.GetComponent<HeadRotate>();
        g.Player.Tap("UI_Pet_3_clean");
        g.Pet.SetMotion(TCatMotion.CAT_Idle, null, 60);
        // Facing +z the head keeps its angles while LookCamera is on; facing -x it turns. Only the
        // second case is within its range.
        g.Pet.transform.forward = new Vector3(0, 0, 1);
        Vector3 before = head.head.transform.eulerAngles;
        g.Player.Wait(1);
        Assert.True(head.LookCamera);
        Assert.Equal(before, head.head.transform.eulerAngles);
        g.Pet.transform.forward = new Vector3(-1, 0, 0);
        before = head.head.transform.eulerAngles;
        g.Player.Wait(1);
        Assert.NotEqual(before, head.head.transform.eulerAngles);
        g.Player.Tap("UI_Pet_4_camera");
        Assert.False(head.LookCamera);
        g.Player.Wait(5);
        Assert.False(head.enabled);
    }

    [Fact]
    public void DragsTurnPinchesZoomAndTapsResetAndCleanPoo()
    {
        Game g = new Game();
        g.Player.Run("swipe 40 0");
        // Angles are compared to one decimal place. A pitch of 350 is the same as -10 in
        // eulerAngles' 0 to 360 range.
        Assert.Equal(70, View.transform.eulerAngles.y, 1);
        g.Player.Run("swipe -200 0");
        Assert.Equal(120, View.transform.eulerAngles.y, 1);
        g.Player.Run("swipe 0 100");
        Assert.Equal(10, View.transform.eulerAngles.x, 1);
        g.Player.Run("swipe 0 -100");
        Assert.Equal(350, View.transform.eulerAngles.x, 1);
        g.Player.Run("swipe 0 100");
        Assert.Equal(10, View.transform.eulerAngles.x, 1);
        g.Player.Run("pinch 40");
        Assert.Equal(43, View.fieldOfView);
        g.Player.Run("pinch -40");
        Assert.Equal(45, View.fieldOfView);
        // Each 40-pixel pinch takes 2 degrees off the field of view from 45. Twenty of them would
        // reach 5, so the result 9 shows a lower bound; the tap at (240, 400) restores 45.
        for (int i = 0; i < 20; i++) g.Player.Run("pinch 40");
        Assert.Equal(9, View.fieldOfView);
        g.Player.Run("tap 240 400");
        Assert.Equal(45, View.fieldOfView);
        GameObject poo = OnePoo(g);
        Assert.Equal("90/100", Game.Mesh("Attr_Clean"));
        // The log is copied before the tap, so only output after it is searched for sound1.
        string log = g.Log.ToString();
        g.Player.Run("tap Fallpoo(Clone)");
        Assert.False(poo);
        Assert.Equal("100/100", Game.Mesh("Attr_Clean"));
        Assert.Contains("[sound] sound1", g.Log.ToString().Substring(log.Length));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("PopUp"));
    }

    [Fact]
    public void IdleInputTurnsTheViewTowardTheCat()
    {
        Game g = new Game();
        g.Pet.SetMotion(TCatMotion.CAT_Idle, null, 60);
        View.transform.rotation = Quaternion.Euler(0, 120, 0);
        // The view starts at yaw 120. It must stay within a degree of that angle for 9 seconds of
        // idling, then more than halve the angle to the cat in the next 5.
        float away = Vector3.Angle(View.transform.forward, g.Pet.transform.position - View.transform.position);
        g.Player.Wait(9);
        Assert.Equal(away, Vector3.Angle(View.transform.forward, g.Pet.transform.position - View.transform.position), 1);
        g.Player.Wait(5);
        Assert.True(Vector3.Angle(View.transform.forward, g.Pet.transform.position - View.transform.position) < away / 2);
    }

    [Fact]
    public void CleaningModeTurnsTheViewToAPooAndATapRemovesIt()
    {
        Game g = new Game();
        GameObject poo = OnePoo(g);
        View.transform.rotation = Quaternion.Euler(0, 90, 0);
        g.Input.SetContral(TGameInput.GI_CleanPoo);
        g.Player.Wait(0.05f);
        Assert.DoesNotContain("Exception", g.Log.ToString());
        // The check uses the poo position as a direction, matching the aim set in OnePoo.
        Assert.True(Vector3.Angle(View.transform.forward, poo.transform.position) < 0.5f);
        g.Player.Run("tap Fallpoo(Clone)");
        Assert.False(poo);
        Assert.Equal(10, g.Data.save.CleanValus);
    }

    [Fact]
    public void EachMinuteFoodAndMoodMoveAndAFedCatLevelsUp()
    {
        Game g = new Game();
        // With mood gain switched off, one minute leaves both food and mood at 49/100.
        g.Data.Data.DeHunger = 100;
        g.Data.Data.PuppyDatamood.Mood_AutoUPChance = 0;
        g.Player.Wait(60);
        Assert.Equal("49/100", Game.Mesh("Attr_Feed"));
        Assert.Equal("49/100", Game.Mesh("Attr_Heart"));
        // ExpSec is set half a second below PuppyData[0].GrowTime minutes, and ExpTime is moved 2
        // s back. The next second therefore crosses the threshold: level 2, sound4, a popup and an
        // experience bar back at 0%.
        g.Data.save.ExpSec = g.Data.Data.PuppyData[0].GrowTime * 60 - 0.5f;
        Private.Set(g.Data, "ExpTime", DateTime.Now.AddSeconds(-2));
        string log = g.Log.ToString();
        g.Player.Wait(1);
        Assert.Equal("Level 2", Game.Mesh("CatLv"));
        Assert.Contains("[sound] sound4", g.Log.ToString().Substring(log.Length));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("PopUp"));
        Assert.Equal("0%", Game.Mesh("Attr_Exp"));
        // After levelling, setting experience to 0 with ExpTime 30 s back leaves ExpSec at 0.
        Private.Set(g.Data, "ExpTime", DateTime.Now.AddSeconds(-30));
        g.Data.SetAttr(Attrs.Attr_Exp, 0);
        Assert.Equal(0, g.Data.save.ExpSec);
    }

    [Fact]
    public void DirtMakesTheCatIllAfterCleaningUntilItRests()
    {
        Game g = new Game();
        // A cleanliness of -1 shows as 0/100 and sets IllState 1. Setting 15 afterwards moves the
        // cat to IllState 2, shows IllBar, and replaces the cleanliness text with a 03 or 04 hour
        // countdown.
        g.Data.SetAttr(Attrs.Attr_Clean, -1);
        Assert.Equal("0/100", Game.Mesh("Attr_Clean"));
        Assert.Equal(1, g.Data.save.IllState);
        g.Data.SetAttr(Attrs.Attr_Clean, 15);
        Assert.Equal(2, g.Data.save.IllState);
        Assert.False(GameObject.Find("IllBar").GetComponent<UISlider>().hidden);
        Assert.Matches(@"^0[34]:[0-5]\d:[0-5]\d$", Game.Mesh("Attr_Clean"));
        // While ill, a 30-second gap adds no experience.
        float exp = g.Data.save.ExpSec;
        Private.Set(g.Data, "ExpTime", DateTime.Now.AddSeconds(-30));
        g.Data.SetAttr(Attrs.Attr_Exp, 0);
        Assert.Equal(exp, g.Data.save.ExpSec);
        // IllSec is one second short of illrecover minutes and IllTime is 5 s back, so 1.1 s of
        // play ends the illness and restores 100/100.
        g.Data.save.IllSec = g.Data.Data.illrecover * 60 - 1;
        Private.Set(g.Data, "IllTime", DateTime.Now.AddSeconds(-5));
        g.Player.Wait(1.1f);
        Assert.Equal(0, g.Data.save.IllState);
        Assert.True(GameObject.Find("IllBar").GetComponent<UISlider>().hidden);
        Assert.Equal("100/100", Game.Mesh("Attr_Clean"));
    }
}
