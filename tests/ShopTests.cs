/*
 * Walks the shop tab's pages and its three upgrades, food, waterwheel and fertilizer, then the
 * paid products: ad removal, cure and fast growth. Upgrades are checked through save levels,
 * money, the labels of the next level and whether each buy button is enabled. Purchases go through
 * a store that logs each request and answers failed unless IABAndroid.ApprovePurchaseForTest was
 * called first, so each test checks both log lines and the save state that follows. RemoveAds
 * reads the product id from DataContraler's private StoreData table, so no test repeats it. Tests
 * that read the save file or restart the game use their own folder from Game.NewFolder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Shop upgrades, purchases and ads.</summary>
public class ShopTests
{
    /// <summary>The store's id of the ad removal, from the game's own table.</summary>
    static string RemoveAds { get { return ((string[])Private.Get(GameObject.Find("DataContraler").GetComponent<DataContraler>(), "StoreData"))[0]; } }

    /// <summary>
    /// Throws a NullReferenceException when no object has that name, because GameObject.Find then
    /// returns null.
    /// </summary>
    static UIButton Button(string name) { return GameObject.Find(name).GetComponent<UIButton>(); }

    [Fact]
    public void TheShopsPagesAndUpgradesFollowTheCatsLevel()
    {
        Game g = new Game();
        UIPanelManager shop = GameObject.Find("ShopPanel").GetComponent<UIPanelManager>();
        // Tab4 selects page 4 of the main panel, and the shop opens on page 0; SP1_Btn1 to
        // SP1_Btn4 open pages 1 to 4 in turn, and return goes back to 0.
        g.Player.Tap("Tab4");
        Assert.Equal(4, GameObject.Find("MainPanel").GetComponent<UIPanelManager>().current);
        Assert.Equal(0, shop.current);
        for (int i = 1; i <= 4; i++)
        {
            g.Player.Tap("SP1_Btn" + i);
            Assert.Equal(i, shop.current);
        }
        g.Player.Tap("SP_ReturnBtn");
        Assert.Equal(0, shop.current);
        // At cat level 1 the food upgrade is disabled, so a tap leaves FeedLevel at 1.
        Assert.False(Button("SP2_BuyBtn").controlIsEnabled);
        g.Player.Tap("SP2_BuyBtn");
        Assert.Equal(1, g.Data.save.FeedLevel);
        // At cat level 3 the next food needs Lv 2 and costs 100G; buying it takes 500 to 400 and
        // moves the labels to Lv 3 and 150G.
        g.Data.SetAttr(Attrs.Attr_Lv, 3);
        Assert.Equal("Kitty Lv 2", Game.Text("SP2_F2_T2"));
        Assert.Equal("100G", Game.Text("SP2_F3_T1"));
        g.Player.Tap("SP2_BuyBtn");
        Assert.Equal(400, g.Data.save.Money);
        Assert.Equal("Kitty Food 2", Game.Text("SP2_F1_T1"));
        Assert.Equal("Kitty Lv 3", Game.Text("SP2_F2_T2"));
        Assert.Equal("150G", Game.Text("SP2_F3_T1"));
        Assert.True(Button("SP2_BuyBtn").controlIsEnabled);
        // The second buy costs 150 (400 to 250) and reaches FeedLevel 3, after which the button is
        // disabled.
        g.Player.Tap("SP2_BuyBtn");
        Assert.Equal(3, g.Data.save.FeedLevel);
        Assert.False(Button("SP2_BuyBtn").controlIsEnabled);
        g.Player.Tap("SP3_BuyBtn");
        Assert.Equal("Waterwheel 2", Game.Text("SP3_F1_T1"));
        g.Player.Tap("SP4_BuyBtn");
        Assert.Equal("Fertilizer 2", Game.Text("SP4_F1_T1"));
        // The waterwheel and fertilizer upgrades together took the remaining 250 down to 50, so
        // they cost 200 between them.
        Assert.Equal(50, g.Data.save.Money);
    }

    [Fact]
    public void UpgradesAreRefusedWithoutGoldAndStopAtTen()
    {
        Game g = new Game();
        g.Data.SetAttr(Attrs.Attr_Lv, 10);
        g.Data.SetAttr(Attrs.Attr_Money, 99);
        // 99 gold is too little for the waterwheel upgrade, so neither the level nor the money
        // changes.
        g.Player.Tap("SP3_BuyBtn");
        Assert.Equal(1, g.Data.save.WaterLevel);
        Assert.Equal(99, g.Data.save.Money);
        // At level 10 both the requirement and price labels read MAX, and the button is disabled.
        g.Data.SetAttr(Attrs.Attr_WaterLv, 10);
        Assert.Equal("MAX", Game.Text("SP3_F2_T2"));
        Assert.Equal("MAX", Game.Text("SP3_F3_T1"));
        Assert.False(Button("SP3_BuyBtn").controlIsEnabled);
        g.Data.SetAttr(Attrs.Attr_Money, 999999);
        g.Data.save.FertilizerLv = 10;
        // Fertilizer at 10 is not bought even with the maximum 999999 gold.
        g.Player.Tap("SP4_BuyBtn");
        Assert.Equal(10, g.Data.save.FertilizerLv);
        Assert.Equal(999999, g.Data.save.Money);
    }

    [Fact]
    public void PurchasesGoToTheStoreWhichAnswersUnpaid()
    {
        Game g = new Game();
        g.Player.Tap("Btn_BuyFull");
        // The buy button sends the ad-removal id to billing; 0.2 seconds later the store reports
        // failure and a restore event, and nothing is unlocked.
        Assert.Contains("[billing] purchase " + RemoveAds, g.Log.ToString());
        g.Player.Wait(0.2f);
        Assert.Contains("Purchase Failed: " + RemoveAds, g.Log.ToString());
        Assert.Contains("transactionsRestoredEvent", g.Log.ToString());
        Assert.Equal(0, g.Data.save.FullVer);
        Assert.NotNull(AdMobAndroid.Banner);
        g.Player.Tap("Btn_CureSick");
        // Cure is refused while the cat is not ill, and fast growth is refused while FertilizerID
        // is 1.
        Assert.Equal("Don't need treatment now.", Game.Text("HintText"));
        g.Data.save.FertilizerID = 1;
        g.Player.Tap("Btn_FastGrow");
        Assert.Equal("Can't change Fertilizer.", Game.Text("HintText"));
        g.Data.save.FullVer = 1;
        // With FullVer already 1, only log text written after this point is checked for a billing
        // request.
        string log = g.Log.ToString();
        g.Player.Tap("Btn_BuyFull");
        Assert.DoesNotContain("[billing]", g.Log.ToString().Substring(log.Length));
    }

    [Fact]
    public void ApprovedPurchasesRemoveAdsCureAndGrowFast()
    {
        string folder = Game.NewFolder();
        Game g = new Game(folder);
        float y = GameObject.Find("TabBar").transform.position.y;
        // Approval is armed again before each of the three purchases below.
        IABAndroid.ApprovePurchaseForTest();
        g.Player.Tap("Btn_BuyFull");
        g.Player.Wait(0.2f);
        Assert.Equal(1, g.Data.save.FullVer);
        Assert.Null(AdMobAndroid.Banner);
        // Removing ads drops the tab bar by 0.6, to 4 decimals, and removes the ad object and the
        // buy button.
        Assert.Equal(y - 0.6f, GameObject.Find("TabBar").transform.position.y, 4);
        Assert.Null(GameObject.Find("CGAd"));
        Assert.Null(GameObject.Find("Btn_BuyFull"));
        Assert.Equal("Ad has been removed.", Game.Text("HintText"));
        // The unlock is written to UserSave.bytes straight away, without a pause or quit.
        Assert.Contains("<FullVer>1</FullVer>", File.ReadAllText(Path.Combine(folder, "UserSave.bytes")));

        // The cat is made ill with clean at 5; the cure then restores clean to 100, clears illness
        // and removes every Poo object.
        g.Data.save.IllState = 2;
        g.Data.save.CleanValus = 5;
        g.Data.SetAllData();
        IABAndroid.ApprovePurchaseForTest();
        g.Player.Tap("Btn_CureSick");
        g.Player.Wait(0.2f);
        Assert.Equal(0, g.Data.save.IllState);
        Assert.Equal("100/100", Game.Mesh("Attr_Clean"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Poo"));
        Assert.Equal("Your kitty has been cured.", Game.Text("HintText"));

        IABAndroid.ApprovePurchaseForTest();
        g.Player.Tap("Btn_FastGrow");
        g.Player.Wait(0.2f);
        Assert.Equal(5, g.Data.save.FertilizerID);
        // Fast growth sets FertilizerID 5 and the next apple about 10 minutes ahead; the range 9.9
        // to 10 allows for time passed since the purchase.
        Assert.InRange((g.Data.save.AppleGrowTime - DateTime.Now).TotalMinutes, 9.9, 10);
        Assert.NotNull(GameObject.Find("Fruit0"));
        Assert.Equal("Using fast growing medicine.", Game.Text("HintText"));
        // Backdating the last growth by 3.5 seconds, then opening the tree tab for 1.1 seconds,
        // makes a second fruit appear.
        g.Data.save.LastAppleGrowTime = DateTime.Now.AddSeconds(-3.5);
        g.Player.Tap("Tab3");
        g.Player.Wait(1.1f);
        Assert.NotNull(GameObject.Find("Fruit1"));
    }

    [Fact]
    public void PurchaseSucceededIgnoresUnknownProductsAndARepeatedRemoval()
    {
        Game g = new Game();
        // An unknown product id changes nothing.
        g.Data.PurchaseSucceeded("com.example.other", "", 1);
        Assert.Equal(0, g.Data.save.FullVer);
        g.Data.PurchaseSucceeded(RemoveAds, "", 1);
        Assert.Equal("Ad has been removed.", Game.Text("HintText"));
        // After 1.5 seconds the first hint has closed, and a repeated removal leaves the hint
        // panel closed, at page -1.
        g.Player.Wait(1.5f);
        g.Data.PurchaseSucceeded(RemoveAds, "", 1);
        Assert.Equal(-1, GameObject.Find("HintContral").GetComponent<UIPanelManager>().current);
    }

    [Fact]
    public void TheBannerIsUpFromTheStartAndAFullVersionStartsWithout()
    {
        string folder = Game.NewFolder();
        Game g = new Game(folder);
        // A new game shows the banner at once; Engine.Quit writes FullVer to the save, so the next
        // start in the same folder has neither the banner nor the ad object.
        Assert.Equal("BowserSmallBannerPortrait at (0, 725)", AdMobAndroid.Banner);
        g.Data.save.FullVer = 1;
        Engine.Quit();
        g = new Game(folder);
        Assert.Null(AdMobAndroid.Banner);
        Assert.Null(GameObject.Find("CGAd"));
    }
}
