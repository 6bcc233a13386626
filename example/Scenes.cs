/*
 * Builds each scene of the game in code whenever the engine host loads it by name. Register maps
 * the scene names to the builder methods, and each builder first calls Common for the managers
 * that Menu, Shop and Level share. Each builder then lays out its UI as a graph of MenuNodes, with
 * components on the nodes naming the next node. Menu wires the start, cut-scene, main, campaign
 * map, tank selection, settings and exit screens, and Shop wires tank previews, stats and
 * purchases. Level builds the battle managers, tank prefabs and geometry, and the in-game flow
 * from pause, win or loss to the next level, a restart or the menu.
 */
using UnityEngine;
using Billing;
using CT.Ads;
using RENLEZA;
using RENLEZA.UI;
using RENLEZA.UI.Nodes;
using RENLEZA.UI.UI;
using RENLEZA.UI.Game;
using RENLEZA.Shop;
using RENLEZA.Game;
using RENLEZA.Game.Attack;
using RENLEZA.Game.Attack.Targets;
using RENLEZA.Game.Destroy;
using RENLEZA.Game.UI;
using Utility;
using static Build;

/// <summary>
/// The game's scenes, laid out in code from the project's own classes with placeholder geometry.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Products and Prices are paired by index, so "gold_500" costs "$3.99".
    /// </summary>
    public static readonly string[] Products = { "gold_100", "gold_200", "gold_500", "gold_1000", "remove_ads" };
    static readonly string[] Prices = { "$0.99", "$1.99", "$3.99", "$6.99", "$1.99" };
    /// <summary>
    /// TankTypes and RequiredLevels are paired by index too: Medium needs level 2 and Heavy needs
    /// level 5.
    /// </summary>
    static readonly TankType[] TankTypes = { TankType.Light, TankType.Medium, TankType.Heavy };
    static readonly int[] RequiredLevels = { 0, 2, 5 };

    /// <summary>Registers every scene the code loads by name, in build order, and the store's prices.</summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Menu", Menu);
        EngineHost.RegisterScene("Shop", Shop);
        // The level number is padded to three digits, so campaign level 7 is "1_1_007" and
        // survival level 7 is "1_2_007". Every level scene uses the same Level builder.
        for (int i = 1; i <= LevelLoadingController.CampaignLevelsCount; i++)
            EngineHost.RegisterScene("1_1_" + i.ToString("000"), Level);
        for (int i = 1; i <= LevelLoadingController.SurvivalLevelsCount; i++)
            EngineHost.RegisterScene("1_2_" + i.ToString("000"), Level);
        // Prices are set once, at registration, for each product in Products.
        for (int i = 0; i < Products.Length; i++)
            AndroidInAppPurchaseManager.instance.SetPrice(Products[i], Prices[i]);
    }

    static AudioClip Clip(string name)
    {
        // Clips load from the Sounds folder of Resources, so Clip("shot") loads "Sounds/shot".
        return (AudioClip)Resources.Load("Sounds/" + name);
    }

    /// <summary>Loader, tanks, store and ads: every scene has them.</summary>
    static void Common(bool tankPrefabs)
    {
        Add<LevelLoadingController>("LevelLoadingController");
        TankDataManager manager = Add<TankDataManager>("TankDataManager");
        // The array has one slot per entry of TankTypes, so slot i always holds the data for
        // TankTypes[i].
        manager.tanksData = new TankData[TankTypes.Length];
        for (int i = 0; i < TankTypes.Length; i++)
        {
            TankData data = Add<TankData>(TankTypes[i].ToString(), manager.transform);
            data.tankType = TankTypes[i];
            data.tankName = TankTypes[i] + " tank";
            data.reqLevel = RequiredLevels[i];
            data.levelStats = new TankLevelStats[4];
            // Each tank has four upgrade levels, 0 to 3.
            for (int l = 0; l < 4; l++)
            {
                TankLevelStats stats = data.levelStats[l] = Add<TankLevelStats>("Level" + l, data.transform);
                // Taking Medium (i = 1) at level 2: health 3+1+2 = 6, speed 6-1+2 = 7, damage
                // 2+2+2 = 6, fire rate 5-1+2 = 6, upgrade price 100*3*2 = 600. Level 3 is the last
                // one and costs 0.
                stats.health = 3 + i + l;
                stats.speed = 6 - i + l;
                stats.damage = 2 + 2 * i + l;
                stats.fireRate = 5 - i + l;
                stats.upgradePrice = l == 3 ? 0 : 100 * (l + 1) * (i + 1);
            }
            // Only Level asks for prefabs. Player tanks get 100 + 20i health (Light 100, Heavy
            // 140); enemy tanks get 30 + 10i (Light 30, Heavy 50).
            if (tankPrefabs)
            {
                data.tankPrefabTeam1 = Tank(data.tankName, Team.A, 100 + 20 * i);
                data.tankPrefabTeam2 = Tank(data.tankName, Team.B, 30 + 10 * i);
            }
            manager.tanksData[i] = data;
        }

        GameObject store = Go("BillingManager");
        BillingManager billing = store.AddComponent<BillingManager>();
        billing.billingController = store.AddComponent<BillingController>();
        billing.publicKey = "";
        // The four gold packs are listed as consumable and "remove_ads" as non-consumable; the ids
        // match the entries in Products.
        billing.ConsumableProducts = new System.Collections.Generic.List<string> { "gold_100", "gold_200", "gold_500", "gold_1000" };
        billing.NonConsumableProducts = new System.Collections.Generic.List<string> { "remove_ads" };
        Add<AdsManager>("AdsManager");
    }

    static UILoading Curtain()
    {
        // Both curtain halves sit under one UILoading object.
        UILoading loading = Add<UILoading>("Curtain");
        loading.tweenLeft = Add<TweenPosition>("CurtainLeft", loading.transform);
        // Each half moves 640 units outward from its from position to its to position, the left
        // one mirroring the right.
        loading.tweenLeft.from = new Vector3(-320, 0, 0);
        loading.tweenLeft.to = new Vector3(-960, 0, 0);
        loading.tweenRight = Add<TweenPosition>("CurtainRight", loading.transform);
        loading.tweenRight.from = new Vector3(320, 0, 0);
        loading.tweenRight.to = new Vector3(960, 0, 0);
        loading.tweenLeft.duration = loading.tweenRight.duration = 0.5f;
        return loading;
    }

    static NELoading Loading(MenuNode node, NELoading.Action action, MenuNode next)
    {
        // NELoading is added to the node's own object, with the action to take and the node to go
        // to next.
        NELoading loading = node.gameObject.AddComponent<NELoading>();
        loading.action = action;
        loading.nextNode = next;
        return loading;
    }

    static void MoveOn(MenuNode node, MenuNode next)
    {
        // NEMoveTo is added to the node's own object and gets the next node.
        node.gameObject.AddComponent<NEMoveTo>().nextNode = next;
    }

    static MoveToButton MoveButton(string name, Transform parent, string caption, MenuNode next)
    {
        MoveToButton button = Button<MoveToButton>(name, parent, caption);
        button.nextNode = next;
        return button;
    }

    static MoveBackButton BackButton(string name, Transform parent)
    {
        // The "[back]" caption contains a bracket, so back buttons get localized labels.
        return Button<MoveBackButton>(name, parent, "[back]");
    }

    /// <summary>A tank prefab of three parts; a revealing one shows its parts one a frame.</summary>
    static GameObject TankModel(string name, bool reveal)
    {
        GameObject tank = EngineHost.CreatePrefab(name);
        // The part colliders are switched off. Tank adds one collider to the root instead, and
        // Drop does the same for its coin.
        Cube("Hull", tank.transform, Vector3.zero, new Vector3(1, 0.5f, 1.2f)).GetComponent<Collider>().enabled = false;
        Cube("Turret", tank.transform, new Vector3(0, 0.4f, 0), new Vector3(0.6f, 0.3f, 0.6f)).GetComponent<Collider>().enabled = false;
        Cube("Gun", tank.transform, new Vector3(0, 0.4f, 0.6f), new Vector3(0.1f, 0.1f, 0.8f)).GetComponent<Collider>().enabled = false;
        // Only preview models get a TankRenderer; Tank asks for none on battle tanks.
        if (reveal)
            tank.AddComponent<TankRenderer>();
        return tank;
    }

    // ---------------------------------------------------------------- Menu

    public static void Menu()
    {
        Add<MusicPlayer>("MusicPlayer");
        // The SoundPlayer gets its AudioSource on the same object.
        Add<SoundPlayer>("SoundPlayer").gameObject.AddComponent<AudioSource>();
        Common(false);
        Add<FBManager>("FBManager");
        Curtain();

        Transform ui = Go("UI Root").transform;
        Menu menu = ui.gameObject.AddComponent<Menu>();

        GameObject mainPanel = Go("MainPanel", ui);
        GameObject introPanel = Go("IntroPanel", ui);
        GameObject mapPanel = Go("MapPanel", ui);
        GameObject selectPanel = Go("TankSelectPanel", ui);
        GameObject settingsPanel = Go("SettingsPanel", ui);
        GameObject exitPanel = Go("ExitPanel", ui);
        // MapRoot is not under the UI root: it holds the 3D map and its camera, and it is content
        // of both MapOpen and Map.
        GameObject mapRoot = Go("MapRoot");

        // Nodes given panels get a ToggleContent for them; Start, Opening, StartGame and Launch
        // carry no content.
        MenuNode start = Node("Start", ui);
        MenuNode opening = Node("Opening", ui);
        MenuNode intro = Node("Intro", ui, introPanel);
        MenuNode main = Node("Main", ui, mainPanel);
        MenuNode mapOpen = Node("MapOpen", ui, mapRoot);
        MenuNode map = Node("Map", ui, mapPanel, mapRoot);
        MenuNode select = Node("TankSelect", ui, selectPanel);
        MenuNode startGame = Node("StartGame", ui);
        MenuNode launch = Node("Launch", ui);
        MenuNode settings = Node("Settings", ui, settingsPanel);
        MenuNode exit = Node("Exit", ui, exitPanel);
        // The back nodes lead Map, Settings and Exit to Main, and TankSelect to Map.
        menu.startNode = start;
        menu.exitNode = exit;
        map.backNode = main;
        select.backNode = map;
        settings.backNode = main;
        exit.backNode = main;

        // Start: a worker reports done, then the curtain opens, then the cut-scene plays.
        start.gameObject.AddComponent<NodeEventsWorker>();
        MoveAfterWorkersDone afterWorkers = start.gameObject.AddComponent<MoveAfterWorkersDone>();
        afterWorkers.workers = new NodeEventsWorker[0];
        afterWorkers.nextNode = opening;
        // Opening gets a loading step that hides, with Intro as its next node.
        Loading(opening, NELoading.Action.Hide, intro);
        AnimatedToggleContent cutScene = intro.gameObject.AddComponent<AnimatedToggleContent>();
        cutScene.nextNode = main;
        // The cut-scene has two frames, at 0 s and 0.5 s, and only the first plays a clip; Main is
        // set as its next node.
        cutScene.AnimationItems = new[]
        {
            new AnimatedToggleContent.AnimationItem { time = 0f, AudioClip = Clip("cutscene"), content = new[] { Go("Frame1", introPanel.transform) } },
            new AnimatedToggleContent.AnimationItem { time = 0.5f, content = new[] { Go("Frame2", introPanel.transform) } },
        };
        // Each item holds one frame, which starts hidden.
        foreach (var item in cutScene.AnimationItems)
            item.content[0].SetActive(false);

        // Main screen.
        PlaySound welcome = main.gameObject.AddComponent<PlaySound>();
        welcome.clip = Clip("click");
        // The PlaySound on Main has onlyFirstTime set.
        welcome.onlyFirstTime = true;
        // The title text contains brackets, so it gets a localized label.
        Label("Title", mainPanel.transform, "[play] [shop]");
        MoveButton("PlayButton", mainPanel.transform, "[campaign]", mapOpen);
        Button<LoadShopButton>("ShopButton", mainPanel.transform, "[shop]");
        MoveButton("SettingsButton", mainPanel.transform, "[settings]", settings);
        Button<FBLoginButton>("FacebookButton", mainPanel.transform, "Facebook");
        MoveButton("ExitButton", mainPanel.transform, "[exit]", exit);
        Button<ClickSoundButton>("ClickButton", mainPanel.transform, "Click");
        Dbug dbug = Add<Dbug>("Dbug");
        // Dbug is given the Main node and a fresh GUIStyle.
        dbug.node = main;
        dbug.style = new GUIStyle();

        // Campaign map: a slide-in tween, then level markers under a draggable camera.
        TweenPosition slide = mapRoot.AddComponent<TweenPosition>();
        // The slide runs from 5 units below its place up to it, in 0.3 seconds.
        slide.from = new Vector3(0, -5, 0);
        slide.to = Vector3.zero;
        slide.duration = 0.3f;
        NETween tween = mapOpen.gameObject.AddComponent<NETween>();
        // The NETween on MapOpen is given this slide and Map as its next node.
        tween.tween = slide;
        tween.nextNode = map;
        Camera mapCamera = Add<Camera>("MapCamera", mapRoot.transform);
        mapCamera.transform.position = new Vector3(0, 10, 0);
        // The camera sits 10 units up, pitched 90 degrees, so it looks straight down on the
        // markers.
        mapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        mapCamera.gameObject.AddComponent<UIDraggableCamera>();
        mapCamera.gameObject.AddComponent<DragCameraToPosition>();
        // All markers share this one preview tank prefab.
        GameObject mapTank = TankModel("MapTank", true);
        for (int level = 1; level <= LevelLoadingController.CampaignLevelsCount; level++)
        {
            LevelButton3D marker = Add<LevelButton3D>("Level" + level, mapRoot.transform);
            // Markers sit 4 units apart along x, so level 1 is at 0 and level 3 is at 8.
            marker.transform.position = new Vector3(4 * (level - 1), 0, 0);
            marker.level = level;
            // The open and locked cubes share one place and size; Program.Show reads
            // availableObj.activeSelf to print "open" or "locked".
            marker.availableObj = Cube("Open" + level, marker.transform, Vector3.zero, new Vector3(1.5f, 0.2f, 1.5f));
            marker.unavailableObj = Cube("Locked" + level, marker.transform, Vector3.zero, new Vector3(1.5f, 0.2f, 1.5f));
            marker.playerTankPosition = Go("TankPosition", marker.transform, 0, 0.5f, -1).transform;
            // Program.Show uses this TextMesh's text as the level number it prints.
            marker.levelText = Go("Number", marker.transform).AddComponent<TextMesh>();
            marker.stars = Stars(marker.transform, 3);
            marker.playerTankPrefab = mapTank;
            marker.nextNode = map;
            marker.mainCamera = mapCamera;
        }
        MoveButton("MapPlayButton", mapPanel.transform, "[play]", select);
        BackButton("MapBackButton", mapPanel.transform);

        // Tank selection carousel.
        GameObject levelLabel = Go("LevelLabel", selectPanel.transform);
        UIMenuLevelLabel menuLevelLabel = levelLabel.AddComponent<UIMenuLevelLabel>();
        menuLevelLabel.levelLabel = levelLabel.AddComponent<UILabel>();
        // The level label starts disabled; the NEToggleComponents on TankSelect enables it on
        // active and disables it on inactive.
        menuLevelLabel.enabled = false;
        NEToggleComponents toggleLabel = select.gameObject.AddComponent<NEToggleComponents>();
        toggleLabel.components = new MonoBehaviour[] { menuLevelLabel };
        toggleLabel.OnActive = ToggleAction.Enable;
        toggleLabel.OnInactive = ToggleAction.Disable;
        // The one Go button goes to StartGame and is handed to every carousel item as its
        // PlayButton.
        MoveToButton go = MoveButton("GoButton", selectPanel.transform, "[play]", startGame);
        UICenterOnChild carousel = Add<UICenterOnChild>("Tanks", selectPanel.transform);
        foreach (TankType type in TankTypes)
        {
            TankSelectItem item = Add<TankSelectItem>(type + "Tank", carousel.transform);
            // Each carousel item gets a Collider on its own object.
            item.gameObject.AddComponent<Collider>();
            item.tankType = type;
            item.centerOnChild = carousel;
            // Only the Light tank has centerOnStart set.
            item.centerOnStart = type == TankType.Light;
            item.PlayButton = go.gameObject;
            item.lockedWidget = Go(type + "Locked", item.transform);
            item.unlockedWidget = Go(type + "Unlocked", item.transform);
            // The required-level label starts empty, so it is a plain UILabel.
            item.requiredLevelLabel = Label(type + "RequiredLevel", item.lockedWidget.transform, "");
            UITankStars stars = item.unlockedWidget.AddComponent<UITankStars>();
            stars.tankType = type;
            stars.stars = Stars(item.unlockedWidget.transform, 3);
        }
        BackButton("TankSelectBackButton", selectPanel.transform);
        // StartGame gets a loading step that shows, with Launch as its next node; Launch carries
        // NEStartGame.
        Loading(startGame, NELoading.Action.Show, launch);
        launch.gameObject.AddComponent<NEStartGame>();

        // Settings.
        Settings settingsScreen = settingsPanel.AddComponent<Settings>();
        settingsScreen.soundSlider = Add<UISlider>("SoundSlider", settingsPanel.transform);
        settingsScreen.musicSlider = Add<UISlider>("MusicSlider", settingsPanel.transform);
        // The on and off labels for each setting are separate objects handed to Settings.
        settingsScreen.soundEnabled = Label("SoundOn", settingsPanel.transform, "[sound] on").gameObject;
        settingsScreen.soundDisabled = Label("SoundOff", settingsPanel.transform, "[sound] off").gameObject;
        settingsScreen.musicEnabled = Label("MusicOn", settingsPanel.transform, "[music] on").gameObject;
        settingsScreen.musicDisabled = Label("MusicOff", settingsPanel.transform, "[music] off").gameObject;
        BackButton("SettingsBackButton", settingsPanel.transform);

        // The exit panel holds only a localized question and a back button.
        Label("ExitLabel", exitPanel.transform, "[exit]?");
        BackButton("ExitBackButton", exitPanel.transform);
    }

    // ---------------------------------------------------------------- Shop

    public static void Shop()
    {
        Common(false);
        Transform ui = Go("UI Root").transform;
        Menu menu = ui.gameObject.AddComponent<Menu>();
        // The shop has a single node, serving as both start and exit node.
        menu.startNode = menu.exitNode = Node("ShopMain", ui);

        // This one TankTypeController is shared by the stats panel, the upgrade button, the shop
        // stars and each NESetTankType.
        TankTypeController ttc = Add<TankTypeController>("TankTypeController");
        TankSpawner spawner = Add<TankSpawner>("TankSpawner");
        // The spawn point sits 0.5 units above the spawner.
        spawner.tankPosition = Go("TankPosition", spawner.transform, 0, 0.5f, 0).transform;

        UITankStats stats = Add<UITankStats>("TankStats", ui);
        stats.ttc = ttc;
        stats.statsWidget = Go("StatsWidget", stats.transform);
        stats.hp = Add<UIProgressBar>("HealthBar", stats.statsWidget.transform);
        stats.speed = Add<UIProgressBar>("SpeedBar", stats.statsWidget.transform);
        stats.damage = Add<UIProgressBar>("DamageBar", stats.statsWidget.transform);
        stats.fireRate = Add<UIProgressBar>("FireRateBar", stats.statsWidget.transform);
        stats.nameLabel = Label("TankName", stats.transform, "");
        stats.priceLabel = Label("UpgradePrice", stats.transform, "");
        stats.lockedWidget = Go("LockedWidget", stats.transform);
        Label("LockedLabel", stats.lockedWidget.transform, "[locked]");
        stats.reqLevelLabel = Label("RequiredLevel", stats.lockedWidget.transform, "");
        UIUpgradeTankButton upgrade = Button<UIUpgradeTankButton>("UpgradeButton", stats.transform, "[upgrade]");
        upgrade.ttc = ttc;
        // The upgrade button is the stats panel's action widget.
        stats.actionButtonWidget = upgrade.gameObject;
        UIShopTankStars shopStars = stats.gameObject.AddComponent<UIShopTankStars>();
        shopStars.ttc = ttc;
        shopStars.stars = Stars(stats.transform, 3);

        UICenterOnChild carousel = Add<UICenterOnChild>("ShopTanks", ui);
        foreach (TankType type in TankTypes)
        {
            MenuNode node = Node(type + "Node", ui);
            // Each tank type gets its own node with an NESetTankType for that type; its carousel
            // item holds the node as tankNode.
            NESetTankType setType = node.gameObject.AddComponent<NESetTankType>();
            setType.tankType = type;
            setType.ttc = ttc;
            TankShopItem item = Add<TankShopItem>(type + "ShopTank", carousel.transform);
            item.tankType = type;
            item.shopTankPrefab = TankModel(type + "Preview", true);
            item.tankSpawner = spawner;
            item.centerOnChild = carousel;
            // As on the menu carousel, only the Light tank has centerOnStart set.
            item.centerOnStart = type == TankType.Light;
            item.tankNode = node;
            item.lockedWidget = Go(type + "ShopLocked", item.transform);
            item.unlockedWidget = Go(type + "ShopUnlocked", item.transform);
            item.requiredLevelLabel = Label(type + "ShopRequiredLevel", item.lockedWidget.transform, "");
        }

        GameObject gold = Go("Gold", ui);
        gold.AddComponent<CurrencyUpdate>().goldLabel = Label("GoldLabel", gold.transform, "");
        foreach (string product in Products)
        {
            // Every product except "remove_ads" starts with "gold_", so Substring(5) keeps the
            // amount: "gold_500" gives "Gold500", then "Gold500Purchase", "Gold500Button" and
            // "Gold500Price".
            string name = product == "remove_ads" ? "RemoveAds" : "Gold" + product.Substring(5);
            BillingPurchase purchase = Add<BillingPurchase>(name + "Purchase", ui);
            purchase.productId = product;
            // The purchase button has no caption, so it gets no label child.
            Button<BillingPurchaseButton>(name + "Button", purchase.transform).billingPurchase = purchase;
            UILabel price = Label(name + "Price", purchase.transform, "");
            // The price label starts empty and gets a PriceLabel tied to the same purchase as the
            // button.
            price.gameObject.AddComponent<PriceLabel>().billingPurchase = purchase;
        }
        Button<LoadMenuButton>("MenuButton", ui, "[menu]");
    }

    // ---------------------------------------------------------------- Level

    static GameObject Bullet()
    {
        // Each call creates a new bullet prefab, so every tank prefab has a bullet of its own.
        GameObject prefab = EngineHost.CreatePrefab("Bullet");
        Bullet bullet = prefab.AddComponent<Bullet>();
        bullet.speed = 20;
        bullet.damage = 10;
        bullet.lifeTime = 2;
        return prefab;
    }

    static GameObject Drop(DropController.DropType type)
    {
        // Drop prefabs are named from their type, for example "GoldDrop".
        GameObject prefab = EngineHost.CreatePrefab(type + "Drop");
        Cube("Coin", prefab.transform, Vector3.zero, new Vector3(0.4f, 0.4f, 0.1f)).GetComponent<Collider>().enabled = false;
        DropController drop = prefab.AddComponent<DropController>();
        drop.dropType = type;
        drop.speed = 90;
        drop.liveTime = 10;
        drop.blinkDuration = 0.25f;
        drop.blinkCount = 3;
        // The renderers are collected after the coin cube is added, so the coin's renderer is
        // among them.
        drop.renderers = prefab.GetComponentsInChildren<Renderer>();
        return prefab;
    }

    /// <summary>A tank prefab: the player's side (A) shoots where the player taps, the enemy (B) is an AI.</summary>
    static GameObject Tank(string name, Team team, float health)
    {
        // The side goes into the name, for example "Light tank (player)".
        GameObject tank = TankModel(name + (team == Team.A ? " (player)" : " (enemy)"), false);
        tank.AddComponent<Collider>();
        tank.AddComponent<AudioSource>();
        Transform explosion = Go("Explosion", tank.transform).transform;
        explosion.gameObject.AddComponent<AudioSource>();
        explosion.gameObject.AddComponent<AutoDestruct>().lifeTime = 1;
        // The explosion object starts inactive; its AutoDestruct has a lifetime of 1.
        explosion.gameObject.SetActive(false);

        // The player side gets a NetDestroyable and the enemy a plain Destroyable; both take their
        // maximum health from the health argument.
        Destroyable destroyable = team == Team.A ? tank.AddComponent<NetDestroyable>() : tank.AddComponent<Destroyable>();
        destroyable._hpMax = health;
        destroyable.explosion = explosion;
        destroyable.explosionClip = Clip("explosion");
        Target target = tank.AddComponent<Target>();
        target.team = team;
        target.Type = TargetType.Tank;

        TankTower tower = Go("Tower", tank.transform).AddComponent<TankTower>();
        tower.muzzle = Go("Muzzle", tower.transform, 0, 0, 0.8f).transform;
        tower.bulletPrefab = Bullet();
        Attacker attacker;
        if (team == Team.A)
        {
            // The player tank also gets a PlayerHost with a catch distance of 3.
            tank.AddComponent<PlayerHost>().catchDistance = 3;
            NetAttackerPlayer player = tank.AddComponent<NetAttackerPlayer>();
            player.shotDelay = 0.3f;
            player.cooldownTime = 1;
            player.cooldownInc = 0.4f;
            attacker = player;
        }
        else
        {
            // The enemy fires with a 1.5 s delay and a 0.5 spread, and its target change mode is
            // ChangeToBetter.
            AttackerAI ai = tank.AddComponent<AttackerAI>();
            ai.shotDelay = 1.5f;
            ai.shotSpread = 0.5f;
            ai.ChangeTarget = ChangeTarget.ChangeToBetter;
            attacker = ai;
            DropReward reward = tank.AddComponent<DropReward>();
            reward.goldReward = 10;
            // The drop chances, 60 and 40, add up to 100; on top of these, a killed enemy carries
            // a fixed gold reward of 10.
            reward.DropVariants = new[]
            {
                new DropReward.DropVariant { Drop = Drop(DropController.DropType.Gold), Value = 5, Chance = 60 },
                new DropReward.DropVariant { Drop = Drop(DropController.DropType.Health), Value = 20, Chance = 40 },
            };
        }
        // Whichever attacker was chosen gets the tower and the shot sound.
        attacker.tankTower = tower;
        attacker.shotClip = Clip("shot");
        return tank;
    }

    public static void Level()
    {
        // Common(true) builds the tank prefabs, which the enemy lookup below needs.
        Common(true);
        Add<FBManager>("FBManager");
        Add<GameEvents>("GameEvents");
        Add<PlayerStats>("PlayerStats");
        Add<GoldReward>("GoldReward");
        TargetManager targets = Add<TargetManager>("TargetManager");
        TargetProvider sideA = Add<TargetProvider>("TargetsOfTeamA", targets.transform);
        sideA.team = Team.A;
        TargetProvider sideB = Add<TargetProvider>("TargetsOfTeamB", targets.transform);
        sideB.team = Team.B;
        // The TargetManager gets one provider per team, A and B.
        targets.targetProviders = new[] { sideA, sideB };
        NetLevelSetup setup = Add<NetLevelSetup>("NetLevelSetup");
        Add<LevelController>("LevelController");
        Add<CombineController>("CombineController");
        Add<PUController>("PUController");
        InstController inst = Add<InstController>("InstController");
        inst.team1StartPos = new[] { Go("StartA", inst.transform, 0, 0.5f, -6).transform };
        // The two teams start 12 units apart on z, at -6 and +6.
        inst.team2StartPos = new[] { Go("StartB", inst.transform, 0, 0.5f, 6).transform };

        Camera battleCamera = Add<Camera>("BattleCamera");
        battleCamera.transform.position = new Vector3(0, 20, 0);
        battleCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        Add<PlayerControls>("PlayerControls").cam = battleCamera;
        SmoothFollow follow = Add<SmoothFollow>("FollowCamera");
        // The follow camera is bounded to ±20 on x and z, the same extent as the 40-unit ground.
        follow.constXMin = follow.constZMin = -20;
        follow.constXMax = follow.constZMax = 20;
        // The camera's target is set only when the setup reports its init completed, with the
        // player it passes.
        setup.OnInitCompleted += player => follow.Target = player.transform;

        // The TankDataManager from Common is found, and its Light entry supplies the enemy prefab;
        // two enemies are placed at fixed spots.
        TankData enemy = System.Array.Find(Object.FindObjectOfType<TankDataManager>().tanksData, t => t.tankType == TankType.Light);
        Object.Instantiate(enemy.tankPrefabTeam2, new Vector3(2, 0.5f, -6), Quaternion.Euler(0, -90, 0));
        Object.Instantiate(enemy.tankPrefabTeam2, new Vector3(-5, 0.5f, 6), Quaternion.Euler(0, 180, 0));

        // Geometry: snapped to a grid, merged per material, with one collider for the wall group.
        Material groundMaterial = new Material("Ground");
        // The ground and the walls get separate materials.
        Material wallMaterial = new Material("Wall");
        GameObject geometry = Go("Geometry");
        geometry.AddComponent<Round>().roundValue = 2;
        geometry.AddComponent<CombineChildren>();
        // The ground is 1 unit thick and centred at y = -0.5, so its top is at y = 0.
        Cube("Ground", geometry.transform, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), groundMaterial);
        GameObject wall = Go("WallGroup", geometry.transform, 0, 0.5f, 0);
        // The wall group sits at height 0.5, with unit cubes at x = -1 and x = +1; the
        // ColliderMaker on the group gives it its collider.
        Cube("WallEnd1", wall.transform, new Vector3(-1, 0, 0), Vector3.one, wallMaterial);
        Cube("WallEnd2", wall.transform, new Vector3(1, 0, 0), Vector3.one, wallMaterial);
        wall.AddComponent<ColliderMaker>();

        // In-game menu.
        Curtain();
        Transform ui = Go("GameMenu").transform;
        GameMenu menu = ui.gameObject.AddComponent<GameMenu>();
        GameObject hud = Go("GamePanel", ui);
        GameObject pausePanel = Go("PausePanel", ui);
        GameObject winPanel = Go("WinPanel", ui);
        GameObject losePanel = Go("LosePanel", ui);
        GameObject statsPanel = Go("StatsPanel", ui);
        GameObject afterPanel = Go("AfterCollectPanel", ui);

        MenuNode loading = Node("Loading", ui);
        // Loading is the start node and carries no components.
        menu.startNode = loading;
        menu.hideLoading = Node("HideLoading", ui);
        // HideLoading gets a hide step with no next node.
        Loading(menu.hideLoading, NELoading.Action.Hide, null);
        menu.GameGUI = Node("GameGUI", ui, hud);
        menu.PauseMenu = Node("PauseMenu", ui, pausePanel);
        // The stats panel is content of both WinMenu and LoseMenu.
        menu.WinMenu = Node("WinMenu", ui, winPanel, statsPanel);
        menu.LoseMenu = Node("LoseMenu", ui, losePanel, statsPanel);
        // GameGUI and PauseMenu are each other's back node.
        menu.GameGUI.backNode = menu.PauseMenu;
        menu.PauseMenu.backNode = menu.GameGUI;
        ToggleTimescale timescale = menu.PauseMenu.gameObject.AddComponent<ToggleTimescale>();
        // The ToggleTimescale on PauseMenu is set to Disable on active and Enable on inactive.
        timescale.OnActive = ToggleAction.Disable;
        timescale.OnInactive = ToggleAction.Enable;
        MenuNode videoDouble = Node("VideoDouble", ui);
        MenuNode collect = Node("Collect", ui);
        MenuNode advert = Node("Advert", ui);
        MenuNode afterCollect = Node("AfterCollect", ui, afterPanel);
        MenuNode next = Node("Next", ui);
        MenuNode loadNext = Node("LoadNext", ui);
        MenuNode restart = Node("Restart", ui);
        MenuNode restartNow = Node("RestartNow", ui);
        MenuNode toMenu = Node("ToMenu", ui);
        MenuNode toShop = Node("ToShop", ui);
        // The exit node is ToMenu, which loads the menu scene.
        menu.exitNode = toMenu;

        videoDouble.gameObject.AddComponent<NEShowVideo>();
        videoDouble.gameObject.AddComponent<NEDoubleReward>();
        // VideoDouble carries NEShowVideo and NEDoubleReward, then moves on to WinMenu.
        MoveOn(videoDouble, menu.WinMenu);
        collect.gameObject.AddComponent<NEAddGoldReward>();
        // Collect carries two NEConMoveTo components, one per ads state: with ads on it leads to
        // Advert, with ads off straight to AfterCollect.
        NEConMoveTo withAds = collect.gameObject.AddComponent<NEConMoveTo>();
        withAds.UseWithAdsState = AdsState.On;
        withAds.nextNode = advert;
        NEConMoveTo withoutAds = collect.gameObject.AddComponent<NEConMoveTo>();
        withoutAds.UseWithAdsState = AdsState.Off;
        withoutAds.nextNode = afterCollect;
        advert.gameObject.AddComponent<NEShowVideo>();
        MoveOn(advert, afterCollect);
        // Next and Restart each show the loading step first; their next nodes hold NELoadNext and
        // NERestart.
        Loading(next, NELoading.Action.Show, loadNext);
        loadNext.gameObject.AddComponent<NELoadNext>();
        Loading(restart, NELoading.Action.Show, restartNow);
        restartNow.gameObject.AddComponent<NERestart>();
        toMenu.gameObject.AddComponent<NELoadMenu>();
        toShop.gameObject.AddComponent<NELoadShop>();

        // Game screen.
        Button<ShotButton>("ShotButton", hud.transform, "Fire");
        MoveButton("PauseButton", hud.transform, "[pause]", menu.PauseMenu);
        // The HUD gold label starts at "0" and uses the Fast animation mode; GoldRewardUI is given
        // it.
        GoldLabelUpdate matchGold = Label("MatchGold", hud.transform, "0").gameObject.AddComponent<GoldLabelUpdate>();
        matchGold.goldLabel = matchGold.GetComponent<UILabel>();
        matchGold.animationMode = GoldLabelUpdate.AnimationMode.Fast;
        hud.AddComponent<GoldRewardUI>().goldLabelUpdate = matchGold;

        MoveButton("ResumeButton", pausePanel.transform, "[resume]", menu.GameGUI);
        MoveButton("PauseMenuButton", pausePanel.transform, "[menu]", toMenu);

        // Win, lose and statistics.
        Label("WinLabel", winPanel.transform, "[victory]");
        GoldLabelUpdate finalGold = Label("FinalGold", winPanel.transform, "0").gameObject.AddComponent<GoldLabelUpdate>();
        finalGold.goldLabel = finalGold.GetComponent<UILabel>();
        // The win-screen gold label uses the Full mode and is handed to the GoldRewardFinalUI on
        // the menu root.
        finalGold.animationMode = GoldLabelUpdate.AnimationMode.Full;
        ui.gameObject.AddComponent<GoldRewardFinalUI>().goldLabelUpdate = finalGold;
        Button<DoubleRewardButton>("DoubleButton", winPanel.transform, "[double]");
        MoveButton("VideoButton", winPanel.transform, "[double] (video)", videoDouble);
        FBPostButton post = Button<FBPostButton>("PostButton", winPanel.transform, "Facebook +50");
        // The Facebook post button is its own facebookWidget.
        post.facebookWidget = post.gameObject;
        MoveButton("CollectButton", winPanel.transform, "[collect]", collect);
        Label("LoseLabel", losePanel.transform, "[defeat]");
        MoveButton("RetryButton", losePanel.transform, "[restart]", restart);
        Button<LoadMenuButton>("LoseMenuButton", losePanel.transform, "[menu]");
        MoveButton("LoseShopButton", losePanel.transform, "[shop]", toShop);
        // Accuracy, Health and Kills each get a value label and a star sprite in the stats panel.
        foreach (GameStat stat in new[] { GameStat.Accuracy, GameStat.Health, GameStat.Kills })
        {
            UIGameStat uiStat = Add<UIGameStat>(stat + "Stat", ui);
            uiStat.gameStat = stat;
            uiStat.valueLabel = Label(stat + "Value", statsPanel.transform, "");
            uiStat.starWidget = Add<UISprite>(stat + "Star", statsPanel.transform);
        }
        // The after-collect panel offers next, restart, menu and shop.
        MoveButton("NextButton", afterPanel.transform, "[next]", next);
        MoveButton("RestartButton", afterPanel.transform, "[restart]", restart);
        Button<LoadMenuButton>("MenuButton", afterPanel.transform, "[menu]");
        Button<LoadShopButton>("ShopButton", afterPanel.transform, "[shop]");
    }
}
