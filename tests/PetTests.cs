/*
 * Drives the pet scene with simulated taps, holds and swipes to check feeding, ball play with its
 * gift apple, petting and the clamping of stats. Each test builds a fresh Game, picks an input
 * mode by tapping a pet button, then advances time with Player.Wait or WaitFor and reads results
 * from the save data, on-screen texts and scene objects. TapWorld turns a chosen world point into
 * a screen tap, so food and taps can land at set distances from the cat. Data.SetAttr and direct
 * save edits reach edge states such as no gold or a full cat without playing up to them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Feeding, ball play with its gift apple, and petting.</summary>
public class PetTests
{
    static Camera View { get { return Camera.main; } }

    /// <summary>
    /// Projects the point through the main camera and taps at the screen x and y, discarding the
    /// depth that WorldToScreenPoint also returns.
    /// </summary>
    static void TapWorld(Game g, Vector3 point)
    {
        Vector3 p = View.WorldToScreenPoint(point);
        g.Player.TapAt(p.x, p.y);
    }

    [Fact]
    public void TheCatEatsFoodPutOnTheFloor()
    {
        Game g = new Game();
        g.Player.Tap("UI_Pet_1_food");
        // The spot is 0.8 units along world x from the cat, and the food must land within 0.1
        // units of it.
        Vector3 spot = g.Pet.transform.position + new Vector3(0.8f, 0, 0);
        TapWorld(g, spot);
        GameObject food = GameObject.FindWithTag("Food");
        Assert.True(Vector3.Distance(spot, food.transform.position) < 0.1f);
        // WaitFor polls for up to 5 seconds rather than failing on the first frame.
        Assert.True(g.WaitFor(() => g.Pet.Motion == TCatMotion.CAT_Eating, 5));
        Assert.True(g.Pet.Cat.animation.IsPlaying("inhaled"));
        // Against the new-game state checked in StartTests (500G, food and mood 50/100), one
        // feeding costs 10 gold and raises food and mood by 5 each.
        Assert.Equal("490G", Game.Text("Attr_Money"));
        Assert.Equal("55/100", Game.Mesh("Attr_Feed"));
        Assert.Equal("55/100", Game.Mesh("Attr_Heart"));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("PopUp"));
        g.Player.Wait(3.5f);
        // Assert.False on a GameObject uses Unity's overloaded truth test, which turns false once
        // the object has been destroyed.
        Assert.False(food);
        Assert.Equal(TCatMotion.CAT_Idle, g.Pet.Motion);
        Assert.Equal("rest01", g.Pet.Cat.animation.playing);
        Assert.Empty(GameObject.FindGameObjectsWithTag("PopUp"));
    }

    [Fact]
    public void FeedingIsRefusedWithoutGoldAndAFullCatDoesNotEat()
    {
        Game g = new Game();
        // With 5 gold the food button is refused with a hint, and input stays in camera mode.
        g.Data.SetAttr(Attrs.Attr_Money, 5);
        g.Player.Tap("UI_Pet_1_food");
        Assert.Equal("Not Enough Gold", Game.Text("HintText"));
        Assert.Equal(TGameInput.GI_CameraChange, g.Input.InputKind);
        // Gold is restored but food is at 100, so a tap 0.5 units from the cat must not start
        // feeding; instead emote 5 shows, and money staying at 100 proves nothing was charged.
        g.Data.SetAttr(Attrs.Attr_Money, 100);
        g.Data.SetAttr(Attrs.Attr_Feed, 100);
        g.Player.Tap("UI_Pet_1_food");
        TapWorld(g, g.Pet.transform.position + new Vector3(0.5f, 0, 0));
        g.Player.Wait(0.1f);
        Assert.NotEqual(TCatMotion.CAT_Feeding, g.Pet.Motion);
        Assert.Equal(5, g.Pet.emote.anim);
        Assert.False(g.Pet.emote.hidden);
        Assert.Equal(100, g.Data.save.Money);
        // Dropping back to 5 gold and tapping at the cat while still in feed mode ends up in
        // camera mode.
        g.Data.SetAttr(Attrs.Attr_Money, 5);
        TapWorld(g, g.Pet.transform.position);
        Assert.Equal(TGameInput.GI_CameraChange, g.Input.InputKind);
    }

    [Fact]
    public void TheCatFetchesTheThrownBallAndAFullMoodGivesAGiftApple()
    {
        Game g = new Game();
        g.Player.Tap("UI_Pet_2_ball");
        g.Player.Wait(0.1f);
        BallThrowContral ball = GameObject.Find("GameInput").GetComponent<BallThrowContral>();
        GameObject catBall = GameObject.Find("CatBall");
        // The ball must sit 1.2 units straight ahead of the main camera, within 0.01, with its
        // aiming arrow shown.
        Assert.True(Vector3.Distance(View.transform.TransformPoint(Vector3.forward * 1.2f), catBall.transform.position) < 0.01f);
        Assert.False(GameObject.Find("BallArrow").GetComponent<PackedSprite>().hidden);
        // After 4 seconds the ball is in hand and still nothing is charged: money is 500.
        g.Player.Wait(4);
        Assert.Equal(TBallState.Ball_OnHand, ball.ballState);
        Assert.Equal(500, g.Data.save.Money);
        // The swipe throws the ball; each following state is given 15 seconds, and one throw costs
        // 5 gold (500 to 495) and lifts mood above its starting 50.
        g.Player.Run("swipe 0 100");
        Assert.Equal(TBallState.Ball_Out, ball.ballState);
        Assert.True(g.WaitFor(() => ball.ballState == TBallState.Ball_PickUp, 15));
        Assert.True(g.WaitFor(() => ball.ballState == TBallState.Ball_Waiting, 15));
        Assert.Equal(495, g.Data.save.Money);
        Assert.True(g.Data.save.HeartValue > 50);
        // A full mood shows the gift, and a tap at screen centre (240, 400) claims it: mood drops
        // back to 50 and one apple is gained.
        g.Data.SetAttr(Attrs.Attr_Heart, 100);
        g.Player.Wait(0.1f);
        Assert.False(GameObject.Find("BallGift").GetComponent<PackedSprite>().hidden);
        g.Player.TapAt(240, 400);
        Assert.Equal(50, g.Data.save.HeartValue);
        // kind is the index of the first slot holding 1, and the Sum of 1 proves it is the only
        // apple gained.
        int kind = Array.FindIndex(g.Data.save.AppleGained, n => n == 1);
        Assert.Equal(1, g.Data.save.AppleGained.Sum());
        Assert.Equal(1, GameObject.Find("GainAppleCtrl").GetComponent<UIPanelManager>().current);
        // AppleNames is read at row kind + 1, column 1, so apple kind 0 uses row 1.
        Assert.Equal(g.Data.Lang.LangString.AppleNames[kind + 1, 1], Game.Text("GainInfoName"));
        Assert.Equal("1", Game.Mesh("GainNumber"));
        Assert.Equal(g.Data.Data.AppleData[kind].SellPrice + "G", Game.Mesh("GainPrice"));
        // Money rises by the apple's SellPrice on top of the 495 left after the throw.
        Assert.Equal(495 + g.Data.Data.AppleData[kind].SellPrice, g.Data.save.Money);
    }

    [Fact]
    public void HoldingCallsAFarCatOverAndPetsANearOne()
    {
        Game g = new Game();
        g.Player.Tap("UI_Pet_3_clean");
        Assert.True(g.Pet.GetComponent<HeadRotate>().LookCamera);
        // Moving the cat to (6, -0.5, 3) puts it far off, so a 0.2 second hold at centre makes it
        // track a TraceBox placed 2 units ahead of the camera.
        g.Pet.transform.position = new Vector3(6, -0.5f, 3);
        g.Player.Run("hold 240 400 0.2");
        Assert.Equal(TCatMotion.CAT_Tracking, g.Pet.Motion);
        Assert.True(Vector3.Distance(View.transform.TransformPoint(Vector3.forward * 2), GameObject.Find("TraceBox").transform.position) < 0.01f);
        // Once tracking ends the cat is near; the log length is recorded so only lines written by
        // the next hold are searched.
        Assert.True(g.WaitFor(() => g.Pet.Motion != TCatMotion.CAT_Tracking, 10));
        int heart = g.Data.save.HeartValue;
        string log = g.Log.ToString();
        g.Player.Run("hold 240 400 0.2");
        // A short hold on the near cat pets it for 3 to 5 mood.
        Assert.InRange(g.Data.save.HeartValue - heart, 3, 5);
        Vector3 toView = View.transform.position - g.Pet.transform.position;
        // Zeroing y compares only horizontal facing: the cat's right axis must point at the camera
        // within a dot product of 0.99.
        toView.y = 0;
        Assert.True(Vector3.Dot(g.Pet.transform.right, toView.normalized) > 0.99f);
        Assert.Contains("[sound] sound9", g.Log.ToString().Substring(log.Length));
        heart = g.Data.save.HeartValue;
        // A 1 second hold adds no further mood.
        g.Player.Run("hold 240 400 1");
        Assert.Equal(heart, g.Data.save.HeartValue);
    }

    [Fact]
    public void SetAttrClampsMoneyFoodMoodAndLevel()
    {
        Game g = new Game();
        // Money is clamped to 0..999999, food and mood to 0..100, and level to at most 10, in both
        // the save and the labels.
        g.Data.SetAttr(Attrs.Attr_Money, 1000000);
        Assert.Equal("999999G", Game.Text("Attr_Money"));
        g.Data.SetAttr(Attrs.Attr_Money, -5);
        Assert.Equal(0, g.Data.save.Money);
        g.Data.SetAttr(Attrs.Attr_Feed, 150);
        Assert.Equal("100/100", Game.Mesh("Attr_Feed"));
        g.Data.SetAttr(Attrs.Attr_Heart, -3);
        Assert.Equal("0/100", Game.Mesh("Attr_Heart"));
        g.Data.SetAttr(Attrs.Attr_Lv, 12);
        Assert.Equal("Level 10", Game.Mesh("CatLv"));
        Assert.Equal(10, g.Data.save.Level);
    }

    [Fact]
    public void BallPlayEndsAndIsRefusedWithoutGold()
    {
        Game g = new Game();
        g.Player.Tap("UI_Pet_2_ball");
        g.Player.Wait(0.1f);
        // Forcing the ball into its waiting state with 4 gold left makes the next tap end ball
        // play; the ball button is then refused with the gold hint.
        GameObject.Find("GameInput").GetComponent<BallThrowContral>().ballState = TBallState.Ball_Waiting;
        g.Data.SetAttr(Attrs.Attr_Money, 4);
        g.Player.TapAt(240, 400);
        Assert.Equal(TGameInput.GI_CameraChange, g.Input.InputKind);
        g.Player.Tap("UI_Pet_2_ball");
        Assert.Equal("Not Enough Gold", Game.Text("HintText"));
        Assert.Equal(TGameInput.GI_CameraChange, g.Input.InputKind);
    }
}
