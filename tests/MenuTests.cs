/*
 * Drives the game through its menus, campaign map, tank selection, level loading, pause and audio
 * by feeding scripted input through Game.Do and Game.Wait. After each step a test asserts on the
 * current menu node, the active scene objects, the loaded scene and the music source. Each test
 * begins with its own Game.Start or ToMain, so saved stars or volumes come from calls inside that
 * test. The helpers at the top look up shared singletons on every access, so they follow whatever
 * exists after a restart or a scene load. Play and WinAndCollect wrap starting and finishing a
 * level, and later tests chain them to move between scenes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using RENLEZA;
using RENLEZA.UI;
using RENLEZA.Game.Destroy;
using RENLEZA.Game.Attack.Targets;
using Xunit;

/// <summary>Jobs 1-6, 14, 15, 20: menus, settings, map, tanks, level loading, pause, audio.</summary>
public class MenuTests
{
    static string Node => RENLEZA.UI.Menu.instance.currentNode.name;
    static AudioSource Music => Object.FindObjectOfType<MusicPlayer>().GetComponent<AudioSource>();
    /// <summary>
    /// Requires activeInHierarchy, so an object that is active itself but sits under an inactive
    /// parent counts as hidden.
    /// </summary>
    static bool Active(string name) => EngineHost.SceneObjects.Any(g => g.name == name && g.activeInHierarchy);
    /// <summary>
    /// First throws when nothing matches, so a missing object fails the test at the lookup.
    /// </summary>
    static T Only<T>(System.Func<T, bool> match) where T : Component =>
        Object.FindObjectsOfType<T>().First(match);
    /// <summary>
    /// Sixty frames get past the intro; the music test shows the Intro node is still current after
    /// twenty.
    /// </summary>
    static void ToMain() { Game.Start(); Game.Wait(60); }
    /// <summary>
    /// Called before the map is opened, so the markers and tank unlocks are built from this saved
    /// result.
    /// </summary>
    static void Stars(int level, int stars) => LevelStats.SetLevelStats(1, level, LevelStats.LevelType.Campaign, stars);

    // Starts a level as the menu does.
    static void Play(SingleGameType type, int level)
    {
        // All four static fields are set before StartGame, which picks the scene from them; the
        // caller must have started the game so that instance exists.
        LevelLoadingController.gameType = GameType.SinglePlayer;
        LevelLoadingController.SingleGameType = type;
        LevelLoadingController.NextSingleLevel = level;
        LevelLoadingController.instance.StartGame();
        Game.Wait(30);
    }

    static void WinAndCollect()
    {
        // Damages each team B target for 1000; the AfterCollect assertion below is what shows the
        // win registered.
        foreach (Target t in Object.FindObjectsOfType<Target>().Where(t => t.team == RENLEZA.Game.Team.B))
            t.GetComponent<Destroyable>().TakeDamage(1000, 0);
        Game.Wait(3);
        // Leaves the caller on AfterCollect, where the Next, Restart, Shop and Menu buttons are
        // clicked.
        Game.Do("click CollectButton", "wait 15");
        Assert.Equal("AfterCollect", Node);
    }

    [Fact]
    public void Start_LoadsMenuWithMenuMusicAndLocalizedLabels()
    {
        ToMain();
        Assert.Equal((0, "Main", true, "menu"), (Application.loadedLevel, Node, Music.isPlaying, Music.clip.name));
        Assert.Equal(("Campaign", "Play Shop"), (Game.Text("PlayButtonLabel"), Game.Text("Title")));   // one key, two keys
    }

    [Fact]
    public void MenuNavigation_ButtonMovesAfterPress_EscapeGoesBack_TwoQuickEscapesExit()
    {
        ToMain();
        Game.Do("click SettingsButton");
        Assert.Equal("Main", Node);   // the press animation runs first
        Game.Wait(10);
        Assert.True(Node == "Settings" && Active("SettingsPanel") && !Active("MainPanel"));
        Game.Do("key Escape");
        Assert.Equal("Main", Node);
        // A second Escape within two frames of the first counts as a quick double press and opens
        // Exit; fifteen frames apart, as in the next Escape test, it does not.
        Game.Do("key Escape", "wait 2");
        Assert.True(Node == "Exit" && Active("ExitPanel"));
    }

    [Fact]
    public void AButtonWithoutItsPressTweenMovesAtOnce()
    {
        ToMain();
        // With the press tween removed there is no animation to wait for, so one frame is enough
        // instead of ten.
        Object.DestroyImmediate(Game.Get<TweenScale>("SettingsButton"));
        Game.Do("click SettingsButton", "wait 1");
        Assert.Equal("Settings", Node);
    }

    [Fact]
    public void Escape_AtNodeWithoutBackNodeDoesNothing_AndASlowSecondEscapeIsSingle()
    {
        ToMain();
        // Main has no back node, and the second Escape comes too late to pair with the first, so
        // nothing changes.
        Game.Do("key Escape", "wait 15", "key Escape", "wait 2");
        Assert.True(Node == "Main" && Active("MainPanel"));
    }

    [Fact]
    public void Settings_SlidersSetSaveAndApplyVolumes_SecondRunStartsWithThem()
    {
        ToMain();
        Game.Do("click SettingsButton", "wait 10", "slide SoundSlider 0", "slide MusicSlider 0.3");
        Assert.True(Active("SoundOff") && !Active("SoundOn") && Active("MusicOn") && !Active("MusicOff"));
        // SoundVolume is read with default 1, so a missing key fails instead of passing as zero.
        Assert.Equal((0.3f, 0f, 0.3f), (Music.volume, PlayerPrefs.GetFloat("SoundVolume", 1), PlayerPrefs.GetFloat("MusicVolume")));

        // The volume is already 0.3 before any wait, so saved volumes are applied at startup and
        // not only when Settings opens.
        Game.Restart();
        Assert.Equal(0.3f, Music.volume);
        Game.Do("wait 60", "click SettingsButton", "wait 10");
        Assert.Equal((0f, 0.3f, true), (Game.Get<UISlider>("SoundSlider").value, Game.Get<UISlider>("MusicSlider").value, Active("SoundOff")));
    }

    [Fact]
    public void CampaignMap_ShowsStarsAndLocks_OpenMarkerChoosesLevel_LockedMarkerIgnoresTaps()
    {
        Game.Start();
        Stars(1, 2);
        Stars(2, 1);
        Game.Do("wait 60", "click PlayButton", "wait 30");
        Assert.Equal("Map", Node);   // stars of levels 1-3:
        // Counts the active star objects of the markers for levels 1 to 3; level 3 has no result
        // and shows none.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { 1, 2, 3 }.Select(l => Only<LevelButton3D>(m => m.level == l).stars.Count(s => s.activeSelf)));
        // Level 3 opens because level 2 has a result, while level 4 stays locked.
        Assert.True(Active("Open3") && !Active("Locked3") && Active("Locked4") && !Active("Open4"));
        Transform camera = Game.Find("MapCamera").transform;
        Assert.Equal(8f, camera.position.x, 2);   // at the furthest open level, 3

        Game.Do("tap 890 360", "wait 5");   // level 4, locked
        // 0 is the value before any choice, so the locked tap set nothing.
        Assert.Equal(("Map", 0), (Node, LevelLoadingController.NextSingleLevel));
        Game.Do("tap 390 360", "wait 60");   // level 2
        Assert.Equal(2, LevelLoadingController.NextSingleLevel);
        Assert.Equal(4f, camera.position.x, 1);   // scrolled there
        Game.Do("click MapPlayButton", "wait 10");
        Assert.Equal(("TankSelect", "Level 2"), (Node, Game.Text("LevelLabel")));
    }

    [Fact]
    public void TankSelection_LockedTankShowsRequiredLevel_UnlockedTankIsSelected()
    {
        Game.Start();
        Stars(2, 1);   // opens the medium tank
        Game.Do("wait 60", "click PlayButton", "wait 30", "click MapPlayButton", "wait 10", "center HeavyTank");
        Assert.True(Active("HeavyLocked") && !Active("HeavyUnlocked") && !Active("GoButton") && Game.Text("HeavyRequiredLevel") == "5");
        Game.Do("center MediumTank");
        Assert.True(Active("GoButton") && Player.instance.selectedTankType == TankType.Medium);
        Assert.Equal(1, Only<UITankStars>(s => s.tankType == TankType.Medium).stars.Count(s => s.activeSelf));
    }

    [Fact]
    public void StartLevel_ChosenOnMap_LoadsItsSceneBehindTheClosedCurtain()
    {
        ToMain();
        Game.Do("click PlayButton", "wait 30", "tap 640 360", "click MapPlayButton", "wait 10", "click GoButton");
        float curtain = 0;   // the left curtain in the menu's last frame
        // Runs while the menu scene is still loaded, for at most sixty frames, so curtain ends
        // with the value from the last menu frame.
        for (int i = 0; i < 60 && Application.loadedLevelName == "Menu"; i++)
        {
            curtain = Game.Find("CurtainLeft").transform.localPosition.x;
            Game.Wait(1);
        }
        // In scene names the middle number is the mode (1 campaign, 2 survival, per the next test)
        // and the last is the level padded to three digits.
        Assert.Equal((-320f, "1_1_001", 1), (curtain, Application.loadedLevelName, LevelLoadingController.CurrentSingleLevel));
    }

    [Fact]
    public void LevelNumberBeyondItsModesCount_GoesBackToMenu()
    {
        Game.Start("Shop");
        // Campaign level 51 and survival level 21 lie beyond their modes, so loading falls back to
        // Menu, while survival 3 loads.
        Play(SingleGameType.Campaign, 51);
        Assert.Equal("Menu", Application.loadedLevelName);
        Play(SingleGameType.Survival, 3);
        Assert.Equal("1_2_003", Application.loadedLevelName);
        Play(SingleGameType.Survival, 21);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void AfterMatch_NextRestartShopAndMenuLoadTheRightScene()
    {
        Game.Start();
        Play(SingleGameType.Campaign, 1);
        WinAndCollect();
        Game.Do("click NextButton", "wait 45");
        Assert.Equal(("1_1_002", 2), (Application.loadedLevelName, LevelLoadingController.CurrentSingleLevel));

        WinAndCollect();
        // The old controller compares equal to null once destroyed, which tells a real reload from
        // staying in the same scene.
        LevelController before = LevelController.Instance;
        Game.Do("click RestartButton", "wait 45");
        Assert.True(Application.loadedLevelName == "1_1_002" && before == null && LevelController.Instance != null);   // reloaded

        WinAndCollect();
        Game.Do("click ShopButton", "wait 10");
        Assert.Equal("Shop", Application.loadedLevelName);

        Play(SingleGameType.Campaign, 1);
        WinAndCollect();
        Game.Do("click MenuButton", "wait 10");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void Pause_StopsGameTimeAndTellsLevelController_ResumeRestartsIt()
    {
        Game.Start();
        Play(SingleGameType.Campaign, 1);
        Assert.Equal("GameGUI", Node);
        // Counters check that each event fires once per pause or resume.
        int paused = 0, resumed = 0;
        LevelController.Instance.OnGamePaused += () => paused++;
        LevelController.Instance.OnGameResumed += () => resumed++;
        Game.Do("click PauseButton", "wait 10");
        Assert.Equal(("PauseMenu", 0f, 1, 0), (Node, Time.timeScale, paused, resumed));
        float time = Time.time;
        Game.Wait(5);
        // Game time must not advance over five frames while timeScale is 0.
        Assert.Equal(time, Time.time);
        Game.Do("click ResumeButton", "wait 10");
        Assert.Equal(("GameGUI", 1f, 1, 1, true), (Node, Time.timeScale, paused, resumed, Time.time > time));
    }

    [Fact]
    public void Music_FollowsTheScene_CutSceneDimsItForAWhile()
    {
        Game.Start();
        Assert.Equal(("menu", 0.5f), (Music.clip.name, Music.volume));
        Game.Wait(20);
        // Twenty frames in, the intro cut scene is current and the music is dimmed from 0.5 to
        // 0.2.
        Assert.Equal(("Intro", 0.2f), (Node, Music.volume));
        Game.Wait(130);   // 4 s
        Assert.Equal(0.5f, Music.volume);
        Play(SingleGameType.Campaign, 1);
        Assert.Equal((true, "game"), (Music.isPlaying, Music.clip.name));
        Game.Do("key Escape", "wait 15", "click PauseMenuButton", "wait 10");
        Assert.Equal(("Menu", "menu"), (Application.loadedLevelName, Music.clip.name));
    }

    [Fact]
    public void Music_AFallbackTrackKeepsPlaying_APlayerUnderAnotherObjectOutlivesTheScene()
    {
        string music = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Music");
        // The file is moved, not deleted, so the finally block can put it back for the other music
        // tests.
        File.Move(Path.Combine(music, "Menu", "menu.wav"), Path.Combine(music, "menu.wav"));   // none left for the menu
        try
        {
            Game.Start();
            var clips = new HashSet<string>();
            // A single name across twenty frames shows the fallback clip keeps playing without
            // being switched.
            for (int i = 0; i < 20; i++, Game.Wait(1))
                clips.Add(Music.clip.name);
            Assert.Single(clips);
        }
        finally
        {
            File.Move(Path.Combine(music, "menu.wav"), Path.Combine(music, "Menu", "menu.wav"));
        }

        EngineHost.Reset();
        // The player sits on a child of Holder, not on a root object, and must still exist after U
        // loads.
        EngineHost.RegisterScene("T", () => Build.Add<MusicPlayer>("Music", Build.Go("Holder").transform));
        EngineHost.RegisterScene("U", () => { });
        Application.LoadLevel("T");
        Application.LoadLevel("U");
        Assert.NotNull(Object.FindObjectOfType<MusicPlayer>());
    }

    [Fact]
    public void Sounds_PlayOnClickAndByNameVariant_NothingAtVolumeZero()
    {
        ToMain();
        AudioSource sfx = SoundPlayer.instance.GetComponent<AudioSource>();
        Game.Wait(35);
        Assert.False(sfx.isPlaying);
        Game.Do("click ClickButton");
        Assert.True(sfx.isPlaying);
        Game.Wait(31);
        SoundPlayer.instance.Play("hit");   // hit1 or hit2
        Assert.True(sfx.isPlaying);
        // With sound volume at 0 and the menu back on Main, a click plays nothing.
        Game.Do("wait 31", "click SettingsButton", "wait 10", "slide SoundSlider 0", "key Escape", "wait 2", "click ClickButton");
        Assert.False(sfx.isPlaying);
    }
}
