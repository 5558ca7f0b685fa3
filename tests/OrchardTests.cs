/*
 * Exercises the orchard and the apple collection book: buying fertilizer, fruit growth and
 * picking, and the refusals of addGrow. It also covers how many fruits TreeGrow allows and which
 * kinds, PickupApple rewards, and page turning in the book. Each test builds a new Game and drives
 * it with taps, swipes and direct calls. Some tests move saved times into the past so growth
 * timers fire within a second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The orchard and the collection book.</summary>
public class OrchardTests
{
    static UIButton Button(string name) { return GameObject.Find(name).GetComponent<UIButton>(); }
    static PackedSprite Sprite(string name) { return GameObject.Find(name).GetComponent<PackedSprite>(); }

    [Fact]
    public void AFertilizerGrowsApplesThatADragPicksAndSells()
    {
        Game g = new Game();
        g.Player.Tap("Tab3");
        // Fertilizer 1 costs 10 gold (500 to 490); addGrow(2) elsewhere costs 30 (500 to 470).
        g.Player.Tap("Btn_Fertilizer_1");
        Assert.Equal("490G", Game.Text("Attr_Money"));
        Assert.True(GameObject.Find("AppleBar").GetComponent<UISlider>().Value > 0.9f);
        Assert.False(GameObject.Find("FertilizerSec").GetComponent<SpriteText>().hidden);
        Assert.False(Button("Btn_Fertilizer_1").controlIsEnabled);
        Assert.True(Button("Btn_Fertilizer_2").controlIsEnabled);
        GameObject fruit = GameObject.Find("Fruit0");
        // The first fruit grows from scale 0 to 1 within 4.5 seconds.
        Assert.Equal(0.0f, fruit.transform.localScale.x, 1);
        g.Player.Wait(4.5f);
        Assert.Equal(1.0f, fruit.transform.localScale.x, 1);
        Assert.Null(GameObject.Find("Fruit1"));
        // Moving LastAppleGrowTime 21 s back makes a second fruit appear within 1.1 s.
        g.Data.save.LastAppleGrowTime = DateTime.Now.AddSeconds(-21);
        g.Player.Wait(1.1f);
        Assert.NotNull(GameObject.Find("Fruit1"));
        // Picking kind 0 sells for 5 gold, counts the kind as gathered and shows NewBar. It gives
        // the fruit vertical speed, and the fruit is gone 2 s later.
        g.Player.Tap("Fruit0");
        Assert.Equal(1, g.Data.save.AppleGained[0]);
        Assert.False(Sprite("NewBar").hidden);
        Assert.Equal("495G", Game.Text("Attr_Money"));
        Assert.True(fruit.GetComponent<Rigidbody>().velocity.y != 0);
        g.Player.Wait(2);
        Assert.False(fruit);
        // Moving AppleGrowTime into the past ends the fertilizer and enables its button again.
        g.Data.save.AppleGrowTime = DateTime.Now.AddSeconds(-1);
        g.Player.Wait(1.1f);
        Assert.True(GameObject.Find("FertilizerSec").GetComponent<SpriteText>().hidden);
        Assert.True(Button("Btn_Fertilizer_1").controlIsEnabled);
    }

    [Fact]
    public void AddGrowRefusesWhileGrowingOrWithoutGold()
    {
        Game g = new Game();
        MiniGameTree tree = GameObject.Find("MiniGame_Tree").GetComponent<MiniGameTree>();
        // Nine gold is one short of fertilizer 1's price, so nothing grows.
        g.Data.SetAttr(Attrs.Attr_Money, 9);
        tree.addGrow(1);
        Assert.Equal("Not Enough Gold", Game.Text("HintText"));
        Assert.Empty(tree.Fruits);
        g.Data.SetAttr(Attrs.Attr_Money, 500);
        tree.addGrow(2);
        tree.addGrow(1);
        Assert.Equal("Can't change Fertilizer.", Game.Text("HintText"));
        Assert.Equal(470, g.Data.save.Money);
        Assert.Equal(2, g.Data.save.FertilizerID);
    }

    [Fact]
    public void TheTreeHoldsTwentyApplesAndABetterFertilizerGrowsGatheredRareKinds()
    {
        Game g = new Game();
        MiniGameTree tree = GameObject.Find("MiniGame_Tree").GetComponent<MiniGameTree>();
        g.Data.save.AppleGained[5] = 1;
        // Twenty-five calls still leave 20 fruits. At the starting fertilizer level all are kind
        // 0, even with kind 5 marked gathered.
        for (int i = 0; i < 25; i++) tree.TreeGrow();
        Assert.Equal(20, tree.Fruits.Count);
        Assert.All(tree.Fruits.Cast<GameObject>(), f => Assert.Equal(0, f.GetComponent<FruitStruct>().Kind));
        tree.Fruits.Clear();
        g.Data.SetAttr(Attrs.Attr_FertilizerLv, 10);
        // At fertilizer level 10 only kind 0 and the gathered kind 5 appear.
        for (int i = 0; i < 20; i++) tree.TreeGrow();
        int[] kinds = tree.Fruits.Cast<GameObject>().Select(f => f.GetComponent<FruitStruct>().Kind).Distinct().OrderBy(k => k).ToArray();
        Assert.Equal(new[] { 0, 5 }, kinds);
    }

    [Fact]
    public void PickingMarksANewKindAndTheLastKindPostsTheAchievement()
    {
        Game g = new Game();
        // The first pick of a kind shows NewBar and the second hides it. 540 gold means the two
        // picks of kind 3 added 40 together.
        g.Data.PickupApple(3);
        Assert.False(Sprite("NewBar").hidden);
        g.Data.PickupApple(3);
        Assert.True(Sprite("NewBar").hidden);
        Assert.Equal(2, g.Data.save.AppleGained[3]);
        Assert.Equal(540, g.Data.save.Money);
        // Marking kinds 0 to 16 gathered and picking kind 17 completes the set. The logged
        // facebook post follows a refused login.
        for (int i = 0; i < 17; i++) g.Data.save.AppleGained[i] = 1;
        Assert.DoesNotContain("[facebook]", g.Log.ToString());
        g.Data.PickupApple(17);
        Assert.True(StateCtrlScript.CollectComplete);
        Assert.Contains("[facebook] login refused", g.Log.ToString());
        Assert.Contains("[facebook] post: Congratulations!!", g.Log.ToString());
    }

    [Fact]
    public void TheBookTurnsPagesShowsGatheredFruitAndPostsWhenComplete()
    {
        Game g = new Game();
        g.Data.save.AppleGained[0] = 2;
        g.Player.Tap("Tab2");
        UIPanelManager pages = GameObject.Find("StatePanel").GetComponent<UIPanelManager>();
        Assert.Equal(1, pages.current);
        Assert.Equal(1, Sprite("PageBall1").anim);
        Assert.Equal(1, Sprite("AppleInfo0").anim);
        Assert.Equal(0, Sprite("AppleInfo1").anim);
        // Pages 1 to 3 wrap: a right swipe from 1 goes to 3 and a left swipe from 3 goes to 1. The
        // half-second waits separate swipes.
        g.Player.Run("swipe -40 0");
        Assert.Equal(2, pages.current);
        g.Player.Wait(0.5f);
        g.Player.Run("swipe 40 0");
        g.Player.Wait(0.5f);
        g.Player.Run("swipe 40 0");
        Assert.Equal(3, pages.current);
        Assert.Equal(1, Sprite("PageBall3").anim);
        Assert.Equal(0, Sprite("PageBall1").anim);
        g.Player.Wait(0.5f);
        g.Player.Run("swipe -40 0");
        Assert.Equal(1, pages.current);
        // An ungathered apple (frame 0) ignores taps. A gathered one opens page 4 with its name,
        // count and price, and swipes there are ignored.
        g.Player.Tap("AppleInfo1");
        Assert.Equal(1, pages.current);
        g.Player.Tap("AppleInfo0");
        Assert.Equal(4, pages.current);
        Assert.Equal("Tiny", Game.Text("AppleInfoName"));
        Assert.Equal("2", Game.Mesh("AppleGater"));
        Assert.Equal("5G", Game.Mesh("ApplePrice"));
        Assert.Equal(1, Sprite("ApplesPhoto").anim);
        g.Player.Run("swipe -40 0");
        Assert.Equal(4, pages.current);
        g.Player.Tap("Btn_InfoReturn");
        Assert.Equal(1, pages.current);
        Assert.Null(GameObject.Find("FBBtn"));
        // FBBtn appears only once all 18 kinds are gathered and the book tab is opened again.
        for (int i = 0; i < 18; i++) g.Data.save.AppleGained[i] = 1;
        g.Player.Tap("Tab1");
        g.Player.Tap("Tab2");
        g.Player.Tap("FBBtn");
        Assert.Contains("[facebook] post: Congratulations!!", g.Log.ToString());
    }
}
