using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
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
    static int Count(string line) => Regex.Matches(Game.Log.ToString(), Regex.Escape(line)).Count;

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
        Assert.Equal(new[] { true, false, false }, stars.Select(s => s.activeSelf));
        Assert.Null(Game.Find("LockedWidget"));

        Game.Do("center MediumShopTank");
        Assert.True(light == null);
        Assert.NotNull(Preview("Medium"));
        Assert.Equal("Medium tank", Game.Text("TankName"));
        Assert.Equal("2", Game.Text("RequiredLevel"));
        Assert.Null(Game.Find("StatsWidget"));

        Game.Do("center LightShopTank");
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

        AndroidInAppPurchaseManager.instance.paysPurchases = true;
        Game.Do("click Gold500Button", "wait 3");
        Assert.Equal(500, Gold.gold);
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
        foreach (bool removed in new[] { false, true })
        {
            Game.Start("1_1_001", 60);
            AdsSettings.adsRemoved = removed;
            Menu.instance.MoveTo(Game.Get<MenuNode>("Collect"));
            Game.Wait(3);
            Assert.Equal(removed ? 0 : 1, Count(video));
            Assert.Equal("AfterCollect", Menu.instance.currentNode.name);
        }
    }

    // A new run, as a new process: a fresh copy of the game's statics reading the prefs file
    // (TypeInitializer.Invoke does not run an already-run static constructor again on .NET 10).
    static Type NewRun(string prefs)
    {
        Assembly game = new AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(LevelStats).Assembly.Location);
        game.GetType("UnityEngine.EngineHost").GetField("PlayerPrefsPath").SetValue(null, prefs);
        return game.GetType("RENLEZA.LevelStats");
    }

    static object Call(Type type, string method, params object[] args) => type.GetMethod(method).Invoke(null, args);

    static object Campaign(Type run) => Enum.ToObject(run.GetNestedType("LevelType"), 0);

    static int Stars(Type run, int level) => (int)Call(run, "GetLevelStats", 1, level, Campaign(run));

    static object Prefs(Type run, string method, params object[] args) => Call(run.Assembly.GetType("UnityEngine.PlayerPrefs"), method, args);

    [Fact]
    public void LevelStatsKeepTheBestAndCopyOldKeys()
    {
        string prefs = Path.GetTempFileName();
        Type run = NewRun(prefs);
        Call(run, "SetLevelStats", 1, 3, Campaign(run), 2);
        Call(run, "SetLevelStats", 1, 3, Campaign(run), 1);
        Assert.Equal(2, Stars(run, 3));
        Assert.Equal(2, Prefs(run, "GetInt", "1_1_3", 0));
        Assert.Equal(2, Stars(NewRun(prefs), 3));

        Prefs(run, "SetInt", "Level0", 3);
        Prefs(run, "SetInt", "Level4", 1);
        run = NewRun(prefs);
        Assert.Equal(new[] { 3, 0, 1 }, new[] { 1, 2, 5 }.Select(l => Stars(run, l)));
        Assert.Equal(1, Prefs(run, "GetInt", "1_1_5", 0));
        // The copy runs once: a result saved after it survives the next start.
        Call(run, "SetLevelStats", 1, 2, Campaign(run), 3);
        Assert.Equal(3, Stars(NewRun(prefs), 2));
    }
}
