/*
 * Tests the shop's tank carousel and upgrades, the store's packs and ad removal, the login button,
 * the collect screen's video ad and saved level stats. Each test starts a named scene with
 * Game.Start and a frame count, drives the UI with Game.Do, and checks labels, Gold, PlayerPrefs
 * and log lines counted by Count.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Billing;
using CT.Ads;
using RENLEZA;
using RENLEZA.UI;
using RENLEZA.UI.Nodes;

public class ShopTests
{
    /// <summary>
    /// Regex.Escape keeps brackets in the searched line from being read as pattern syntax.
    /// </summary>
    static int Count(string line) => Regex.Matches(Game.Log.ToString(), Regex.Escape(line)).Count;

    /// <summary>
    /// Previews are clones named after the tank, so "Light" finds LightPreview(Clone); null when
    /// absent.
    /// </summary>
    static GameObject Preview(string name) => EngineHost.SceneObjects.FirstOrDefault(o => o.name == name + "Preview(Clone)");

    [Fact]
    public void CarouselShowsTheTankAndUpgradeSpendsGold()
    {
        Game.Start("Shop", 90);
        GameObject light = Preview("Light");
        Assert.Equal(new Vector3(0, 0.5f, 0), light.transform.position);
        Assert.Equal("Light tank", Game.Text("TankName"));
        Assert.Equal("200", Game.Text("UpgradePrice"));
        Assert.Equal(new[] { 0.4f, 0.7f, 0.3f, 0.6f }, new[] { "HealthBar", "SpeedBar", "DamageBar", "FireRateBar" }.Select(b => Game.Get<UIProgressBar>(b).value));
        GameObject[] stars = Game.Get<UIShopTankStars>("TankStats").stars;
        // One star matches Light_level 1 before buying; it becomes 2 after the upgrade.
        Assert.Equal(new[] { true, false, false }, stars.Select(s => s.activeSelf));
        Assert.Null(Game.Find("LockedWidget"));

        Game.Do("center MediumShopTank");
        Assert.True(light == null);
        Assert.NotNull(Preview("Medium"));
        Assert.Equal("Medium tank", Game.Text("TankName"));
        Assert.Equal("2", Game.Text("RequiredLevel"));
        Assert.Null(Game.Find("StatsWidget"));
        Assert.Null(Game.Find("UpgradeButton")); // locked: not for sale

        Game.Do("center LightShopTank");
        // 250 covers the 200 price but not the next one at 300: 250 - 200 leaves 50, so the second
        // click below changes nothing.
        Gold.Make(250);
        Assert.Equal("250", Game.Text("GoldLabel"));
        Game.Do("click UpgradeButton", "wait 10");
        Assert.Equal(50, Gold.gold);
        Assert.Equal("50", Game.Text("GoldLabel"));
        Assert.Equal(2, PlayerPrefs.GetInt("Light_level"));
        Assert.Equal("300", Game.Text("UpgradePrice"));
        Assert.Equal(new[] { true, true, false }, stars.Select(s => s.activeSelf));

        Game.Do("click UpgradeButton", "wait 10");
        Assert.Equal(50, Gold.gold);
        Assert.Equal(2, PlayerPrefs.GetInt("Light_level"));
    }

    [Fact]
    public void StoreShowsPricesAndPaidPacksAddGold()
    {
        Game.Start("Shop", 3);
        Assert.Equal("$0.99", Game.Text("Gold100Price"));
        Assert.Equal("$1.99", Game.Text("RemoveAdsPrice"));

        Game.Do("click Gold100Button", "wait 3");
        Assert.Equal(0, Gold.gold);

        // Until payments are turned on, a pack click adds no gold.
        AndroidInAppPurchaseManager.instance.paysPurchases = true;
        Game.Do("click Gold500Button", "wait 3");
        Assert.Equal(500, Gold.gold);
        // After crediting, no gold_500 purchase is kept by the billing controller.
        Assert.Null(BillingManager.Instance.billingController.GetPurchase("gold_500"));

        Assert.False(AdsSettings.adsRemoved);
        Game.Do("click RemoveAdsButton", "wait 3");
        Assert.True(AdsSettings.adsRemoved);
        Assert.Equal(500, Gold.gold);
    }

    [Fact]
    public void FacebookButtonLogsIn()
    {
        Game.Start("Menu", 70);
        Assert.False(FBManager.instance.IsAuntificated);
        Game.Do("click FacebookButton", "wait 10");
        Assert.True(FBManager.instance.IsAuntificated);
    }

    [Fact]
    public void CollectShowsAVideoOnlyWithAdsOn()
    {
        const string video = "[Ads] showing a video ad";
        // Game.Start resets the log, so with ads removed the count drops back to 0.
        foreach (bool removed in new[] { false, true })
        {
            Game.Start("1_1_001", 60);
            AdsSettings.adsRemoved = removed;
            // Moving straight to Collect skips winning; three frames later the menu is already on
            // AfterCollect.
            Menu.instance.MoveTo(Game.Get<MenuNode>("Collect"));
            Game.Wait(3);
            Assert.Equal(removed ? 0 : 1, Count(video));
            Assert.Equal("AfterCollect", Menu.instance.currentNode.name);
        }
    }

    static int Stars(int level) => LevelStats.GetLevelStats(1, level, LevelStats.LevelType.Campaign);

    [Fact]
    public void LevelStatsKeepTheBestAndCopyOldKeys()
    {
        Game.Start("Menu", 0);
        // A worse second result does not replace the best, which is stored under key 1_1_3.
        LevelStats.SetLevelStats(1, 3, LevelStats.LevelType.Campaign, 2);
        LevelStats.SetLevelStats(1, 3, LevelStats.LevelType.Campaign, 1);
        Assert.Equal(2, Stars(3));
        Assert.Equal(2, PlayerPrefs.GetInt("1_1_3", 0));
        Game.Restart("Menu", 0);
        Assert.Equal(2, Stars(3));

        // Old keys are zero-based: Level0 carries over to level 1 and Level4 to level 5, and level
        // 2 with no old key reads 0.
        PlayerPrefs.SetInt("Level0", 3);
        PlayerPrefs.SetInt("Level4", 1);
        Game.Restart("Menu", 0);
        Assert.Equal(new[] { 3, 0, 1 }, new[] { 1, 2, 5 }.Select(l => Stars(l)));
        Assert.Equal(1, PlayerPrefs.GetInt("1_1_5", 0));
        // The copy runs once: a result saved after it survives the next start.
        LevelStats.SetLevelStats(1, 2, LevelStats.LevelType.Campaign, 3);
        Game.Restart("Menu", 0);
        Assert.Equal(3, Stars(2));
    }
}
