/*
 * Plays campaign level 1 through the engine host and checks how a match behaves: tank placement,
 * firing and cooldowns, enemy aim and targeting, damage and healing, drops and match gold, and the
 * win and loss screens with the stars they save. Each test enters the level through Enter, which
 * by default starts a new run from the menu on fresh player prefs, seeds Random and runs 60
 * frames. After that, time moves only through Game.Wait, so frame counts in the assertions are
 * host frames. Input comes as screen touches from Tap, button clicks through Game.Do, or direct
 * calls on the game's components. Results are read from component state, UI label text, the host
 * log and PlayerPrefs. The tests share static game and engine state, so each relies on Enter to
 * reset it, and the harness attribute keeps them from running in parallel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using RENLEZA;
using RENLEZA.UI;
using RENLEZA.Game;
using RENLEZA.Game.Attack;
using RENLEZA.Game.Attack.Targets;
using RENLEZA.Game.Destroy;

public class MatchTests
{
    /// <summary>
    /// The object of the one live PlayerHost, the player's own tank; the property throws if no
    /// PlayerHost is live.
    /// </summary>
    static GameObject Me => Object.FindObjectOfType<PlayerHost>().gameObject;
    static Destroyable MyTank => Me.GetComponent<Destroyable>();
    // Creation order: the near enemy at (2, -6), then the far one at (-5, 6).
    static Destroyable[] Enemies => Object.FindObjectsOfType<AttackerAI>().Select(a => a.GetComponent<Destroyable>()).ToArray();
    static string Node => GameMenu.GameInstance.currentNode.name;
    static int MatchGold => GoldReward.instance.totalGoldReward;
    static readonly string[] Stars = { "AccuracyStar", "HealthStar", "KillsStar" };
    /// <summary>
    /// Counts occurrences of text in the host log: splitting on it gives one more part than there
    /// are matches, so "vibrate x vibrate" gives three parts and a count of 2.
    /// </summary>
    static int Count(string text) => Game.Log.ToString().Split(text).Length - 1;
    /// <summary>
    /// True only if a scene object with this name exists and is active in the hierarchy, so a star
    /// or button that is present but hidden counts as not shown.
    /// </summary>
    static bool Shown(string name) => EngineHost.SceneObjects.Any(o => o.name == name && o.activeInHierarchy);
    static int LevelStars => LevelStats.GetLevelStats(1, 1, LevelStats.LevelType.Campaign);

    // Campaign level 1, started as the menu starts it.
    static void Enter(bool fresh = true, TankType tank = TankType.Light)
    {
        // With fresh false, the current run and its player prefs are kept, so a second match can
        // see what the first one saved.
        if (fresh)
            Game.Start("Menu");
        Player.instance.SetSelectedTankType(tank);
        LevelLoadingController.gameType = GameType.SinglePlayer;
        LevelLoadingController.SingleGameType = SingleGameType.Campaign;
        LevelLoadingController.NextSingleLevel = 1;
        LevelLoadingController.instance.StartGame();
        // Seeds Random after StartGame, so whatever the match draws from it afterwards replays the
        // same way in every run.
        Random.InitState(7);
        Game.Wait(60);
        Assert.Equal(("1_1_001", "GameGUI"), (Application.loadedLevelName, Node));
    }

    /// <summary>
    /// Touches the screen point for world (x, z): each unit is 31.2 pixels away from (640, 360), so
    /// Tap(2, -6) touches (702.4, 172.8); one frame then passes.
    /// </summary>
    static void Tap(float x, float z) { EngineHost.Touch(640 + 31.2f * x, 360 + 31.2f * z); Game.Wait(1); }

    static void ShootDown(Destroyable tank)
    {
        Vector3 p = tank.transform.position;
        // Up to ten taps, 25 frames apart, at the spot where the tank stood when this was called;
        // the loop ends early once the tank is destroyed, because a destroyed Object tests false.
        for (int i = 0; i < 10 && tank; i++, Game.Wait(25))
            Tap(p.x, p.z);
    }

    static void Drops(Destroyable tank, float gold, float health, int value = 20)
    {
        var reward = tank.GetComponent<DropReward>();
        var v = reward.DropVariants;
        // Keeps only the first two variants, copied with new chances: the first gets the gold
        // chance, the second gets the health chance and value. The prefab must have at least two
        // variants, or v[1] throws.
        reward.DropVariants = new[] { v[0] with { Chance = gold }, v[1] with { Chance = health, Value = value } };
    }

    [Fact]
    public void MatchStartPlacesTheSelectedTankAndTakesPowerUpsOnce()
    {
        Game.Start("Menu");
        // Set on the player before the match so the test can see the match take it over: the
        // controller gets the flag and the player's own flag is cleared.
        Player.instance.PU_Health = true;
        Enter(false, TankType.Medium);
        Assert.Null(Object.FindObjectOfType<CombineChildren>());
        Assert.Equal("Medium tank (player)(Clone)", Object.FindObjectsOfType<PlayerHost>().Single().name);
        Assert.True(Me.transform.position == Game.Find("StartA").transform.position);
        Assert.True(Game.Find("CurtainLeft").transform.localPosition == new Vector3(-960, 0, 0));
        Assert.Equal((true, false), (PUController.Instance.powerUps.PU_Health, Player.instance.PU_Health));
    }

    [Fact]
    public void TapAndShotButtonTurnTheTowerAndFire()
    {
        Enter();
        Transform tower = Me.GetComponentInChildren<TankTower>().transform;
        Assert.True(tower.forward == Vector3.forward);
        Tap(-8, -6);
        Bullet[] mine() => Object.FindObjectsOfType<Bullet>().Where(b => b.ownerID == BattleID.playerID).ToArray();
        Assert.Single(mine());
        // A click right after the tap adds no bullet, while a click 10 frames later does, so a
        // second shot needs some frames to pass after the first.
        Game.Do("click ShotButton");
        Assert.Single(mine());
        Game.Wait(10);
        Game.Do("click ShotButton");
        Assert.Equal(2, mine().Length);
        // A forward of (-1, 0, 0) makes forward + right zero, so this checks that the tower and
        // every bullet face world -x.
        Assert.All(mine().Select(b => b.transform).Append(tower), t => Assert.True((t.forward + Vector3.right).magnitude < 0.001f));
    }

    [Fact]
    public void AnAttackerPlayerWaitsItsShotDelayAndLetsGoOfTheControlsWithItsTank()
    {
        Enter();
        MyTank.SetMaxHP(1000);
        NetAttackerPlayer net = Me.GetComponent<NetAttackerPlayer>();
        // The net component is removed at once, so only the new AttackerPlayer reacts to taps; its
        // tankTower field is still read from the removed instance just below.
        Object.DestroyImmediate(net);
        AttackerPlayer player = Me.AddComponent<AttackerPlayer>();
        (player.tankTower, player.shotDelay, player.cooldownTime, player.cooldownInc) = (net.tankTower, 0.3f, 1, 0.4f);
        int shots = 0;
        player.OnShot += b => shots++;
        Tap(-8, -6);
        // No shot right after the first tap with shotDelay 0.3; the count reaches 1 only once 10
        // more frames and a second tap have passed.
        Assert.Equal(0, shots);
        Game.Wait(10);
        Tap(-8, -6);
        Assert.Equal(1, shots);
        Game.Wait(10);
        // Destroy only queues the object for the host, hence the one-frame wait before Shot is
        // called on the controls, which must then fire nothing.
        Object.Destroy(Me);
        Game.Wait(1);
        PlayerControls.Instance.Shot();
        Assert.Equal(1, shots);
    }

    [Fact]
    public void EnemiesTargetThePlayerAndFireWithSpread()
    {
        Enter();
        Target me = Me.GetComponent<Target>();
        var misses = new List<float>();
        foreach (AttackerAI ai in Object.FindObjectsOfType<AttackerAI>())
            ai.OnShot += b =>
            {
                Transform tower = ai.tankTower.transform;
                Vector3 d = me.transform.position - tower.position;
                // With a unit forward, the cross product's length is the player's sideways
                // distance from the tower's aim line on the ground; for example, at 10 units away
                // a limit of 0.71 allows about 4 degrees off.
                misses.Add(Vector3.Cross(tower.forward, new Vector3(d.x, 0, d.z)).magnitude);
            };
        Game.Wait(120);
        Assert.All(Object.FindObjectsOfType<AttackerAI>(), ai => Assert.Same(me, ai.target));
        Assert.All(misses, m => Assert.InRange(m, 0, 0.71f));
        // At least one shot off by more than 0.01 shows that a spread is applied rather than
        // perfect aim.
        Assert.Contains(misses, m => m > 0.01f);
    }

    [Fact]
    public void BulletsHurtAndKillWhileHealthPickupsHealAndHitsVibrate()
    {
        Enter();
        Destroyable near = Enemies[0], me = MyTank;
        Transform boom = near.explosion;
        Tap(2, -6);
        Game.Wait(5);
        // The near enemy starts at 30 HP (see the healing test), so one player bullet takes 10.
        Assert.Equal(20, near.HpCurrent);
        // One vibrate line for each 10 HP the player has lost, counting down from 100; for
        // example, 80 HP left means 2 lines. The next assertion makes sure the player was actually
        // hit.
        Assert.Equal((int)(100 - me.HpCurrent) / 10, Count("vibrate"));
        Assert.NotEqual(0, Count("vibrate"));

        // The near enemy now drops a health pickup worth 50 every time and never gold.
        Drops(near, 0, 100, 50);
        float healedTo = 0, max = 0;
        me.OnHealed += () => (healedTo, max) = (me.HpCurrent, me.HpMax);
        ShootDown(near);
        // After the kill, the explosion is active and detached from the dead tank, and no drop is
        // left because the health pickup was taken.
        Assert.Equal((true, true, null), (near == null, boom.gameObject.activeSelf, boom.parent));
        Assert.Null(Object.FindObjectOfType<DropController>());
        // The pickup of 50 must raise the max above 100 and fill health up to that new max.
        Assert.True(max > 100 && healedTo == max);
    }

    [Fact]
    public void DropsSpinBlinkAndVanishAndMatchGoldCountsUp()
    {
        Enter();
        Destroyable near = Enemies[0], far = Enemies[1];
        Drops(near, 100, 0);
        Drops(far, 100, 0);
        // Moved far from both enemies so neither drop is collected by accident.
        Me.transform.position = new Vector3(-12, 0.5f, -12);
        near.TakeDamage(100, BattleID.playerID);
        Game.Wait(1);
        // Match gold counts at once while the label still counts up; 15 frames later the label
        // shows the full 10.
        Assert.Equal(10, MatchGold);
        Assert.NotEqual("10", Game.Text("MatchGold")); // counts up
        DropController drop = Object.FindObjectOfType<DropController>();
        Quaternion turn = drop.transform.rotation;
        Game.Wait(15);
        Assert.Equal("10", Game.Text("MatchGold"));
        Assert.True(drop.transform.rotation != turn);

        far.TakeDamage(100, BattleID.playerID);
        Game.Wait(1);
        DropController coin = Object.FindObjectsOfType<DropController>().Single(d => d != drop);
        // Stepping onto the far enemy's coin collects it within a frame, taking match gold from 10
        // to 25.
        Me.transform.position = coin.transform.position;
        Game.Wait(1);
        Assert.Equal((true, 25), (coin == null, MatchGold));

        // frame starts at 18, the frames run since the first drop appeared (1 + 15 + 1 + 1), so
        // the ranges are frames since that drop spawned: the first blink comes at 240 to 260 and
        // the drop is gone at 298 to 305.
        int frame = 18, firstBlink = 0;
        for (; drop && frame < 400; frame++, Game.Wait(1))
            if (firstBlink == 0 && !drop.renderers[0].enabled)
                firstBlink = frame;
        Assert.InRange(firstBlink, 240, 260);
        Assert.InRange(frame, 298, 305);
    }

    [Fact]
    public void AWinShowsStatsAndSavesStarsALossSavesNothing()
    {
        Enter();
        foreach (Destroyable enemy in Enemies)
            ShootDown(enemy);
        Game.Wait(2);
        Assert.Equal("WinMenu", Node);
        // Accuracy 100 with 2 kills means every tap made by ShootDown hit.
        Assert.Equal(new[] { "100", ((int)MyTank.HpCurrent).ToString(), "2" }, new[] { "Accuracy", "Health", "Kills" }.Select(s => Game.Text(s + "Value")));
        int stars = Stars.Count(Shown);
        Assert.True(stars >= 2);
        // The stars shown are the stars saved, both in LevelStats and under the PlayerPrefs key
        // 1_1_1.
        Assert.Equal((stars, stars), (LevelStars, PlayerPrefs.GetInt("1_1_1", -1)));

        // A fresh Enter starts on new player prefs, so the -1 below shows that the loss wrote no
        // stars; the first match's save is not seen here.
        Enter();
        Destroyable me = MyTank;
        me.TakeDamage(me.HpCurrent - 5, 0); // the next enemy hit is fatal
        for (int i = 0; i < 200 && me; i++)
            Game.Wait(1);
        Assert.True(me == null);
        Assert.Equal("LoseMenu", Node);
        Assert.Equal((0, -1), (LevelStars, PlayerPrefs.GetInt("1_1_1", -1)));
    }

    [Fact]
    public void RewardsDoubleCollectAndPostOnce()
    {
        Enter();
        foreach (Destroyable enemy in Enemies)
            enemy.TakeDamage(100, BattleID.playerID);
        Game.Wait(2);
        int won = MatchGold;
        // At least 20 from the two kills, whatever the drops add.
        Assert.True(won >= 20);
        // If the match won w, Double shows 2w, the video then makes match gold 4w with one ad
        // shown, and the post adds 50 with one login; for example, w = 20 gives 40, 80 and then
        // 130.
        Game.Do("click DoubleButton", "wait 10");
        Assert.Equal((2 * won).ToString(), Game.Text("FinalGold"));
        Game.Do("click VideoButton", "wait 10");
        Assert.Equal((1, "WinMenu", 4 * won), (Count("[Ads] showing a video ad"), Node, MatchGold));
        Game.Do("click PostButton", "wait 10");
        Assert.Equal((1, 4 * won + 50), (Count("[Facebook] Login"), MatchGold));
        Assert.False(Shown("PostButton"));
        Game.Do("click CollectButton", "wait 10");
        Assert.Equal(4 * won + 50, Gold.gold);
    }

    [Fact]
    public void ShotCooldownBlocksRapidFireThenRecovers()
    {
        Enter();
        MyTank.SetMaxHP(1000);
        var shots = new List<int>();
        int frame = 0;
        // The lambda reads frame as the loop advances it, so shots records the frame index of each
        // shot.
        Me.GetComponent<Attacker>().OnShot += b => shots.Add(frame);
        for (; frame < 180; frame++)
            Tap(-8, -6);
        int[] gaps = shots.Zip(shots.Skip(1), (a, b) => b - a).ToArray();
        // Gaps are counted in frames: never under 9, at least five short ones under 12, and one of
        // 30 or more, where rapid tapping is blocked before firing recovers.
        Assert.True(gaps.Min() >= 9);
        Assert.True(gaps.Count(g => g < 12) >= 5);
        Assert.Contains(gaps, g => g >= 30);
    }

    [Fact]
    public void AiPrefersTheTypeItRanksFirstAndOnlySeesWhatNoWallHides()
    {
        Enter();
        AttackerAI ai = Enemies[0].GetComponent<AttackerAI>();
        TargetProvider provider = TargetManager.instance.GetProvider(Team.B);
        Target tank = Me.GetComponent<Target>();
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube), wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // The base cube sits 4 units along +z from the near enemy at (2, -6).
        cube.transform.position = new Vector3(2, 0.5f, -2);
        cube.AddComponent<Destroyable>().SetMaxHP(1000);
        Target home = cube.AddComponent<Target>();
        (home.team, home.Type) = (Team.A, TargetType.Base);
        Game.Wait(1);

        Assert.Same(tank, provider.GetTarget(ai, null)); // Tank ranks first by default
        ai.TypePriority = new[] { TargetType.Base, TargetType.Tank };
        Assert.Same(home, provider.GetTarget(ai, null));
        // The wall's box spans its position plus or minus 0.5 times its scale: at height 0.5 it
        // covers y from 0 to 1, which blocks a ray at y = 0.2; at height 1 it covers 0.5 to 1.5,
        // which lets the ray pass under.
        wall.transform.localScale = new Vector3(3, 1, 0.2f);
        wall.transform.position = new Vector3(2, 0.5f, -4); // across the ray at y = 0.2
        Assert.Same(tank, provider.GetTarget(ai, null));
        wall.transform.position = new Vector3(2, 1, -4); // above it
        Assert.Same(home, provider.GetTarget(ai, null));
    }

    [Fact]
    public void HealingStopsAtTheMaxUnlessItBoostsTheMax()
    {
        Enter();
        Destroyable t = Enemies[0];
        (float, float) Hp() => (t.HpCurrent, t.HpMax);
        // From 30/30: damage 20 leaves 10, a negative heal changes nothing, a heal of 50 caps at
        // 30, a boost of 5 lifts both values to 35, damage 20 leaves 15, and a boost of 10 only
        // heals to 25, because the max grows only by what goes past it.
        t.TakeDamage(20, 0);
        t.TakeHealing(-5);
        Assert.Equal((10f, 30f), Hp());
        t.TakeHealing(50);
        Assert.Equal((30f, 30f), Hp());
        t.TakeHealingAndBoostMaxHp(5);
        Assert.Equal((35f, 35f), Hp());
        t.TakeDamage(20, 0);
        t.TakeHealingAndBoostMaxHp(10);
        Assert.Equal((25f, 35f), Hp());
    }

    [Fact]
    public void DropChanceIsAPercent()
    {
        Enter();
        var prefab = TankDataManager.instance.GetTankData(TankType.Light).tankPrefabTeam2;
        for (int i = 0; i < 300; i++)
        {
            // 300 clones in a 30 by 10 grid, with x from -15 to 14 and z from 10 to 19, so no two
            // share a spot.
            var tank = ((GameObject)Object.Instantiate(prefab, new Vector3(i % 30 - 15, 0.5f, 10 + i / 30), Quaternion.identity)).GetComponent<Destroyable>();
            Drops(tank, 0, 100);
            tank.TakeDamage(1000, 0);
        }
        var drops = Object.FindObjectsOfType<DropController>();
        // A chance of 100 gives a health drop every time and 0 never gives a gold one, so Chance
        // is read as a percent.
        Assert.Equal(300, drops.Count(d => d.dropType == DropController.DropType.Health));
        Assert.Equal(0, drops.Count(d => d.dropType == DropController.DropType.Gold));
    }

    [Fact]
    public void VictoryAndDefeatAreEachRaisedOnce()
    {
        foreach (bool win in new[] { true, false })
        {
            Enter();
            var results = new List<GameResult>();
            GameEvents.instance.OnGameOver += results.Add;
            // On a win the enemies die before the player, and on a loss the player dies first;
            // either way the later deaths must not raise a second result.
            foreach (Destroyable d in (win ? Enemies.Append(MyTank) : Enemies.Prepend(MyTank)).ToArray())
            {
                d.TakeDamage(1000, 0);
                Game.Wait(3);
            }
            Assert.Equal(new[] { win ? GameResult.Victory : GameResult.Defeat }, results);
            Assert.Equal(win ? "WinMenu" : "LoseMenu", Node);
        }
    }

    [Fact]
    public void AWinEarnsAStarPerStatAtLeastOne()
    {
        foreach (bool better in new[] { false, true })
        {
            // The second pass keeps the first pass's prefs, so LevelStars can be seen rising from
            // 1 to 2.
            Enter(!better);
            // Leaves the player 40 HP, or 50 HP in the better pass; only the latter shows the
            // health star.
            MyTank.TakeDamage(MyTank.HpCurrent - (better ? 50 : 40), 0);
            foreach (Destroyable enemy in Enemies)
            {
                enemy.GetComponent<DropReward>().DropVariants = new DropReward.DropVariant[0];
                // Killer id 0 is not the player, so those kills earn neither the kills star nor
                // gold.
                enemy.TakeDamage(100, better ? BattleID.playerID : 0);
            }
            Game.Wait(2);
            Assert.Equal("WinMenu", Node);
            // The accuracy star is never shown because the player fires no shot, yet a win with no
            // star shown still saves one star.
            Assert.Equal(new[] { false, better, better }, Stars.Select(Shown));
            Assert.Equal(better ? 2 : 1, LevelStars);
            Assert.Equal(better ? 20 : 0, MatchGold); // only the player's kills earn their gold
        }
    }
}
