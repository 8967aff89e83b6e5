/*
 * Register maps three scene names to the builders, which create objects and components and assign
 * their fields the way a saved scene would. MainScene builds the managers, the camera rig, and the
 * canvas with menu, shop and popups, then passes a few shared components to BuildGame. BuildGame
 * builds the in-game screens, the world and the inactive prefabs, and hands three of its buttons
 * back so that BackManager gets closers from every screen. Private fields are assigned through
 * Kit.Set and read through Kit.Get.
 */
using System.Collections.Generic;
using System.Linq;
using EasyMobile.Demo;
using UnityEngine;
using UnityEngine.UI;
using static Kit;
using K = StaticTextKey;

/// <summary>
/// The three scenes, built in code with the scripts wired as a Unity scene wires them. Art is blank
/// placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>Where Analytics sends its events: the dreamlo replacement's URL.</summary>
    public static DreamloServer Dreamlo;

    /// <summary>
    /// These names are the ones Host.LoadScene and the --scene option accept.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("splash", Splash);
        Host.RegisterScene("main", MainScene);
        Host.RegisterScene("demo", Demo);
    }

    /// <summary>
    /// LoadMainScene and the loading label sit on the only object in this scene.
    /// </summary>
    static void Splash()
    {
        var splash = Go("Splash");
        splash.Add<LoadMainScene>();
        Label("SplashTitle", splash, text: "Loading...");
    }

    /// <summary>
    /// Image, Button and ColorChooser share one object, and the Restart button calls the controller
    /// on the parent object.
    /// </summary>
    static void Demo()
    {
        var home = Go("DemoHome");
        var controller = home.Add<DemoHomeController>();
        Btn("Restart", home, controller.Restart);
        var chooser = Go("ColorChooser", home);
        chooser.Add<Image>().color = new Color(0.2f, 0.6f, 1f);
        chooser.Add<Button>();
        chooser.Add<ColorChooser>();
        var clock = Go("Clock", home);
        clock.Add<Text>();
        clock.Add<DigitalClock>();
    }

    static void MainScene()
    {
        // Managers kept across scene loads.
        Go("SaveManager").Add<SaveManager>();
        // These managers are created outside the canvas and carry no parent.
        var audioGo = Go("AudioManager");
        var audio = audioGo.Add<AudioManager>();
        audio.music = Go("Music", audioGo).Add<AudioSource>();
        audio.music.clip = new AudioClip("music");
        // Music has its clip and is playing by the time the scene is built. The Sfx source gets no
        // clip, and the short sounds are stored as clips on the manager.
        audio.music.Play();
        audio.sfxSource = Go("Sfx", audioGo).Add<AudioSource>();
        audio.slowMotion = Go("SlowMotionSound", audioGo).Add<AudioSource>();
        audio.slowMotion.clip = new AudioClip("slowMotion");
        audio.coinCollect = new AudioClip("coin");
        audio.lose = new AudioClip("lose");
        audio.buttonClick = new AudioClip("click");
        audio.cool = new AudioClip("cool");
        var analytics = Go("Analytics").Add<Analytics>();
        // webURL is written by reflection, and the Analytics component's own codes are read back
        // to open a board, so the component and the server use the same codes. Dreamlo must
        // already be set, as Program.Start does.
        Set(analytics, "webURL", Dreamlo.Url);
        Dreamlo.AddBoard((string)Get(analytics, "privateCode"), (string)Get(analytics, "publicCode"));

        // Most managers share one object, which lets UI buttons built later point at their
        // methods.
        var managers = Go("Managers");
        var localization = managers.Add<LocalizationManager>();
        localization.logosSprites = new[] { new Sprite("logo_en"), new Sprite("logo_zh") };
        var ads = managers.Add<AdManager>();
        ads.unityAdsScript = managers.Add<UnityAds>();
        ads.googleAdScript = managers.Add<GoogleAd>();
        var purchaser = managers.Add<Purchaser>();
        var iap = managers.Add<IapManager>();
        var popups = managers.Add<PopupManager>();
        var ui = managers.Add<UIManager>();
        var back = managers.Add<BackManager>();
        managers.Add<CheckNetConn>();
        managers.Add<Leaderboard>();
        managers.Add<ShareManager>();
        var sceneColor = managers.Add<SceneColor>();
        // Three scene colors and two materials, given in this order.
        sceneColor.colors = new[] { new Color(0.9f, 0.5f, 0.2f), new Color(0.3f, 0.7f, 0.9f), new Color(0.6f, 0.3f, 0.8f) };
        sceneColor.materials = new[] { new Material("Ground"), new Material("Sky") };

        var canvas = Go("Canvas");
        var menuGo = Go("Menu", canvas);
        // Game starts inactive and Menu starts active, and UIManager receives both objects.
        var gameGo = Go("Game", canvas, active: false);
        ui.menu = menuGo;
        ui.game = gameGo;

        // Camera rig, with the shake on the camera inside it.
        var rig = Go("CameraRig");
        // The rig starts at the same offset the follow script keeps, (0, 5, -10).
        rig.transform.localPosition = new Vector3(0, 5, -10);
        rig.Add<Animator>();
        var follow = rig.Add<SmoothCameraFollow>();
        follow.cameraOffset = new Vector3(0, 5, -10);
        var camera = Go("MainCamera", rig);
        camera.Add<CameraShake>();
        camera.Add<CameraController>().bgImage = Go("BackgroundImage", camera);
        // ceneAnim gets its own SceneAnimator object, apart from the rig's Animator.
        follow.ceneAnim = Go("SceneAnimator").Add<Animator>();

        // Menu.
        var menu = menuGo.Add<MenuManager>();
        localization.logoImg = Go("Logo", menuGo).Add<Image>();
        var play = Btn("Play", menuGo, menu.OnClickPlay, K.start);
        var tutorialInfo = Label("TutorialInfo", menuGo, K.tapToContinue);
        var normal = Go("MenuItems", menuGo);
        menu.coinsText = Label("MenuCoins", normal);
        menu.highscoreText = Label("MenuHighScore", normal);
        Label("HighScoreTitle", normal, K.highscore);
        Btn("BuyCoins", normal, menu.OnClickBuyCoins, K.buycoins);
        Btn("Share", normal, menu.OnClickShare);
        Btn("FreeCoins", normal, ads.CoinsAd, K.watchAdForFreeCoins);
        // TutorialManager gets two lists: the normal menu items, and the tutorial hint label.
        var tutorialManager = menuGo.Add<TutorialManager>();
        tutorialManager.nonTutorialGos = new[] { normal };
        tutorialManager.tutorialGos = new[] { tutorialInfo.gameObject };

        var vehiclesGo = Go("Vehicles", normal);
        var selection = vehiclesGo.Add<CharacterSelection>();
        selection.animator = vehiclesGo.Add<Animator>();
        var menuCamera = Go("MenuCamera", vehiclesGo).Add<CameraFollow>();
        menuCamera.target = vehiclesGo.transform;
        menuCamera.cameraOffset = new Vector3(0, 2, -6);
        // names and costs pair up by index: Scout 0, Racer 500, Thunder 2000. The vehicle objects
        // and their stats are built from the same array, so both lists share this order and
        // length.
        string[] names = { "Scout", "Racer", "Thunder" };
        int[] costs = { 0, 500, 2000 };
        selection.vehicles = names.Select(n => Go("Vehicle" + n, vehiclesGo)).ToArray();
        selection.vehicleStats = names.Select((n, i) =>
        {
            var stats = ScriptableObject.CreateInstance<PlayerVehicles>();
            // Each vehicle's name and unlock cost are held in its own PlayerVehicles asset.
            stats.playerVehicleStats = new PlayerVehicles.PlayerVehicleStats { vehicleName = n, unlockCost = costs[i] };
            return stats;
        }).ToArray();
        selection.navButtons = new[] { Btn("Prev", vehiclesGo, selection.OnClickPrev), Btn("Next", vehiclesGo, selection.OnClickNext) };
        selection.nameText = Label("VehicleName", vehiclesGo);
        selection.costText = Label("VehicleCost", vehiclesGo);
        // The Unlock button is the only entry in costGos.
        selection.costGos = new[] { Btn("Unlock", vehiclesGo, selection.CostUnlock, K.buy).gameObject };
        selection.navText = Label("NavInfo", vehiclesGo, K.carNaviInfo).gameObject;

        var profile = Go("Profile", normal).Add<SetProfileValues>();
        profile.levelText = Label("ProfileLevel", profile.gameObject);
        profile.coinsText = Label("ProfileCoins", profile.gameObject);
        profile.careerHighScoreText = Label("ProfileHighScore", profile.gameObject);

        var settings = normal.Add<SettingsManager>();
        Btn("Options", normal, settings.OnClickOptions, K.options);
        settings.optionsPanel = Go("OptionsPanel", normal);
        var sound = Btn("Sound", settings.optionsPanel, settings.OnClickSound, K.sound);
        // The Image goes on the sound button itself. The two sprites are given in the order
        // "sound_off", "sound_on".
        settings.soundBtnImg = sound.gameObject.Add<Image>();
        settings.soundBtnSprites = new[] { new Sprite("sound_off"), new Sprite("sound_on") };
        Btn("Tutorial", settings.optionsPanel, settings.OnClickTutorial, K.tutorial);
        Btn("RateUs", settings.optionsPanel, settings.OnClickRateUs, K.rateus);
        Btn("Contact", settings.optionsPanel, settings.OnClickContact, K.contact);
        // This close button, like the other closers kept in locals, is added to BackManager's list
        // at the end.
        var optionsClose = Btn("OptionsClose", settings.optionsPanel, settings.OnClickOptionsClose);
        settings.tutorialPanel = Go("TutorialPanel", normal);
        var tutorialClose = Btn("TutorialClose", settings.tutorialPanel, settings.OnClickTutorialClose);

        var tournament = managers.Add<TournamentScreen>();
        tournament.globalLeaderboard = Go("GlobalLeaderboard", normal);
        Label("GlobalTitle", tournament.globalLeaderboard, K.global);
        var scroll = tournament.globalLeaderboard.Add<WorldUIScroll>();
        scroll.scrollRect = tournament.globalLeaderboard.Add<ScrollRect>();
        scroll.touchField = Go("TournamentTouch", tournament.globalLeaderboard).Add<TouchField>();
        // The country board starts inactive and the global board starts active.
        tournament.countryLeaderboard = Go("CountryLeaderboard", normal, active: false);

        // Shop.
        var shop = Go("Shop", canvas);
        // The whole Shop object serves as the IAP panel.
        iap.panel = shop;
        Label("ShopTitle", shop, K.buycoins);
        menu.iapCoinsText = Label("ShopCoins", shop);
        iap.pack1CoinsText = Label("Pack1Coins", shop);
        iap.pack2CoinsText = Label("Pack2Coins", shop);
        iap.pack3CoinsText = Label("Pack3Coins", shop);
        iap.pack4CoinsText = Label("Pack4Coins", shop);
        // Each price label is a child of its buy button, because Label returns the Text and Btn's
        // gameObject is the parent.
        iap.pack1PriceText = Label("Pack1Price", Btn("BuyPack1", shop, purchaser.BuyConsumablePack1).gameObject);
        iap.pack2PriceText = Label("Pack2Price", Btn("BuyPack2", shop, purchaser.BuyConsumablePack2).gameObject);
        iap.pack3PriceText = Label("Pack3Price", Btn("BuyPack3", shop, purchaser.BuyConsumablePack3).gameObject);
        iap.pack4PriceText = Label("Pack4Price", Btn("BuyPack4", shop, purchaser.BuyConsumablePack4).gameObject);
        // Only the no-ads button has a label from a text key; the price labels are filled in
        // separately.
        iap.noadsPriceText = Label("NoAdsPrice", Btn("BuyNoAds", shop, purchaser.BuyNonConsumable, K.noads).gameObject);
        Btn("ShopFreeCoins", shop, ads.CoinsAd, K.watchAdForFreeCoins);
        iap.restoreGo = Btn("Restore", shop, purchaser.RestorePurchases, K.restore).gameObject;
        var shopClose = Btn("ShopClose", shop, iap.OnClose);
        iap.popup = Go("ShopPopup", shop);
        // LocalizationManager holds this connecting logo along with the menu logo and a second
        // connecting logo in the game-over screen.
        localization.logoImgConnecting1 = Go("ConnectingLogo1", iap.popup).Add<Image>();
        iap.popupText = Label("ShopPopupText", iap.popup);
        // The OK button is stored as an object on the IAP manager and is also a back button.
        var shopOk = Btn("ShopPopupOk", iap.popup, iap.CloseContactingPopup, K.okay);
        iap.popupOkBtn = shopOk.gameObject;

        // Popups.
        var popupsGo = Go("Popups", canvas);
        popups.coinsPopup = Go("CoinsPopup", popupsGo);
        Label("CoinsPopupText", popups.coinsPopup, K.notEnoughCoinsGetSomeFromShop);
        // The coins popup opens the shop through MenuManager's handler, the same one the menu's
        // BuyCoins button uses.
        Btn("CoinsPopupShop", popups.coinsPopup, menu.OnClickBuyCoins, K.buycoins);
        var coinsClose = Btn("CoinsPopupClose", popups.coinsPopup, popups.ClosePopUp);
        popups.infoPopup = Go("InfoPopup", popupsGo);
        popups.infoTitleText = Label("InfoTitle", popups.infoPopup);
        popups.infoDescriptionText = Label("InfoDescription", popups.infoPopup);
        var infoClose = Btn("InfoClose", popups.infoPopup, popups.ClosePopUp, K.okay);
        popups.tutorialPopup = Go("TutorialPopup", popupsGo);
        Label("TutorialPopupText", popups.tutorialPopup, K.tutorialReplay);
        // Replay and Cancel call SettingsManager, so the popup is tied to the settings built
        // above.
        Btn("Replay", popups.tutorialPopup, settings.OnClickTutorialReplay, K.replay);
        var tutorialCancel = Btn("Cancel", popups.tutorialPopup, settings.OnCloseTutorialPopup, K.cancel);

        // BuildGame returns the pause, extra-life and game-over closers, which are needed for the
        // list that follows.
        BuildGame(gameGo, localization, follow, camera.transform, out var resume, out var noThanks, out var home);
        // Closers from the popups, the shop, settings and the game screens are gathered into one
        // array for BackManager.
        back.backButtons = new[] { infoClose, coinsClose, tutorialCancel, shopOk, shopClose, tutorialClose, optionsClose, resume, noThanks, home };
    }

    /// <summary>
    /// Every game script is added to gameGo, which is inactive, and the shared localization, camera
    /// follow and camera are passed in.
    /// </summary>
    static void BuildGame(GameObject gameGo, LocalizationManager localization, SmoothCameraFollow follow, Transform camera,
        out Button resume, out Button noThanks, out Button home)
    {
        // LevelManager's OnEnable reads PauseManager, so PauseManager wakes first.
        var pause = gameGo.Add<PauseManager>();
        // GameOver and LevelManager come after PauseManager, keeping the wake order stated above.
        var gameOver = gameGo.Add<GameOver>();
        var level = gameGo.Add<LevelManager>();
        level.smoothCameraFollow = follow;
        var tutorialInGame = gameGo.Add<TutorialManagerInGame>();

        // In-game screen.
        var inGame = Go("InGameUI", gameGo);
        gameOver.inGameGo = inGame;
        var coinsHud = Go("CoinsHud", inGame);
        // Both HUD groups pulse their own object, and the in-game tutorial points at the same two
        // groups.
        coinsHud.Add<PulsateGameObj>().gameObj = coinsHud;
        level.coinsText = Label("Coins", coinsHud);
        var scoreHud = Go("ScoreHud", inGame);
        scoreHud.Add<PulsateGameObj>().gameObj = scoreHud;
        level.scoreText = Label("Score", scoreHud);
        tutorialInGame.coins = coinsHud;
        tutorialInGame.score = scoreHud;
        tutorialInGame.coinsInfo = Go("CoinsInfo", inGame);
        tutorialInGame.scoreInfo = Go("ScoreInfo", inGame);
        tutorialInGame.skip = Btn("Skip", inGame, tutorialInGame.Skip, K.skip).gameObject;
        pause.pauseBtn = Btn("Pause", inGame, pause.OnClickPause).gameObject;
        // The pause button is shared: PauseManager owns it, and the in-game tutorial also gets it.
        tutorialInGame.pause = pause.pauseBtn;
        var levelUp = Go("LevelUp", inGame);
        level.levAnim = levelUp.Add<Animator>();
        Label("LevelUpText", levelUp, K.levelUp);
        // LevelUpLines sits on the same object as the Image.
        Go("LevelUpLines", levelUp).Add<Image>().gameObject.Add<LevelUpLines>();
        tutorialInGame.nonTutorialGos = new[] { levelUp };

        // The touch areas: the right half jumps, the left half ducks while held; a tap area.
        Go("RightHalf", inGame).Add<TouchControls>().touchControlType = TouchControlType.singleTap;
        Go("LeftHalf", inGame).Add<TouchControls>().touchControlType = TouchControlType.pressAndHold;
        Go("TapArea", inGame).Add<TapTouchControl>();

        pause.pauseScreen = Go("PauseScreen", inGame);
        Label("PausedTitle", pause.pauseScreen, K.paused);
        pause.highscoreText = Label("PauseHighScore", pause.pauseScreen);
        // Resume is an out value, so it can reach the back button list.
        resume = Btn("Resume", pause.pauseScreen, pause.OnClickResume);

        // Extra life and game over.
        gameOver.extraLife = Go("ExtraLife", gameGo);
        Label("ExtraLifeTitle", gameOver.extraLife, K.extraLife);
        var fill = Go("ExtraLifeBar", gameOver.extraLife).Add<Image>();
        // filled makes "show" report this bar's fillAmount, not a sprite name.
        fill.filled = true;
        gameOver.extraLifeFillBar = fill;
        // Each chance shows a title with a price label whose text is literal, "500" and "750".
        gameOver.schanceGo = new[] { Label("SecondChance", gameOver.extraLife, K.secondChance).gameObject, Label("Price500", gameOver.extraLife, text: "500").gameObject };
        gameOver.tchanceGo = new[] { Label("FinalChance", gameOver.extraLife, K.thirdChance).gameObject, Label("Price750", gameOver.extraLife, text: "750").gameObject };
        Btn("UseCoins", gameOver.extraLife, gameOver.OnClickUseCoins, K.use);
        Btn("WatchAd", gameOver.extraLife, gameOver.OnClickWatchAd, K.watchVideo);
        noThanks = Btn("NoThanks", gameOver.extraLife, gameOver.OnClickNoThanks, K.noThanks);
        gameOver.gameOverGo = Go("GameOverScreen", gameGo);
        gameOver.statusImage = Go("Status", gameOver.gameOverGo).Add<Image>();
        gameOver.statusColors = new[] { Color.red, Color.white };
        gameOver.statusText = Label("StatusText", gameOver.gameOverGo);
        gameOver.hiScoreText = Label("GameOverHighScore", gameOver.gameOverGo);
        gameOver.submissionText = Label("SubmissionText", gameOver.gameOverGo);
        gameOver.submissionLoadingGo = Go("SubmissionLoading", gameOver.gameOverGo);
        localization.logoImgConnecting2 = Go("ConnectingLogo2", gameOver.submissionLoadingGo).Add<Image>();
        // Home is returned for the back button list; Restart and the other buttons are not.
        home = Btn("Home", gameOver.gameOverGo, gameOver.OnClickHome);
        Btn("Restart", gameOver.gameOverGo, gameOver.OnClickRestart, K.replay);
        Btn("ShareScore", gameOver.gameOverGo, gameOver.OnClickShare);
        Btn("LeaderboardButton", gameOver.gameOverGo, gameOver.OnClickLeaderboard, K.rank);

        // The world of a run.
        var background = Go("Background", gameGo, z: 300);
        background.Add<BGScroller>();
        var marker = Go("HiScoreMarker", gameGo);
        // The marker is turned toward the main camera transform passed in.
        marker.Add<LookAtCamera>().cam = camera;
        var hiScore = gameGo.Add<HiScoreManager>();
        hiScore.HiScoreGo = marker;
        hiScore.hiscoreText = Label("HiScoreMarkerText", marker);

        // Prefabs is inactive, so nothing under it is active in the scene. The player and
        // platforms here reach PlayerManager and the pool only as templates.
        var prefabs = Go("Prefabs", active: false);
        var player = Go("Player", prefabs);
        player.Add<Animator>();
        player.Add<BoxCollider>();
        player.Add<Player>();
        var vehicles = player.Add<InGameCharacterSelect>();
        // The bikes and their textures follow the menu's Scout, Racer, Thunder order.
        vehicles.characters = new[] { Go("BikeScout", player), Go("BikeRacer", player), Go("BikeThunder", player) };
        vehicles.charMaterial = new Material("Vehicle");
        vehicles.charSprites = new[] { new Texture("scout"), new Texture("racer"), new Texture("thunder") };
        var playerManager = gameGo.Add<PlayerManager>();
        playerManager.playerPrefab = player;
        playerManager.smoothCameraFollow = follow;

        var generator = Go("PlatformGenerator", gameGo).Add<PlatformGenerator>();
        generator.platformWidth = 20;
        generator.tutorialGo = TutorialTrack(generator.gameObject, level);
        // ObjectsPooler is a root object, and its private prefab list is set through reflection.
        var pooler = Go("ObjectsPooler").Add<ObjectsPooler>();
        generator.objectsPooler = pooler.transform;
        // The two start platforms are pooled once each, without willGrow.
        var pool = new List<Prefab>
        {
            new Prefab { obj = StartPlatform("iPlatforms", prefabs), pooledAmount = 1 },
            new Prefab { obj = StartPlatform("cPlatforms", prefabs), pooledAmount = 1 },
        };
        // The list is the plain platform with 3 coins, one trap platform for each PlatformType
        // value, then the special platform with 8 coins. So it holds the number of PlatformType
        // values plus two.
        var platforms = new List<GameObject> { RunPlatform("Platform", prefabs, 3) };
        foreach (PlatformType type in System.Enum.GetValues(typeof(PlatformType))) platforms.Add(TrapPlatform(type, prefabs));
        platforms.Add(RunPlatform("SpecialPlatform", prefabs, 8));
        generator.platforms = platforms.ToArray();
        // Every run and trap platform is pooled twice, with willGrow set.
        pool.AddRange(platforms.Select(p => new Prefab { obj = p, pooledAmount = 2, willGrow = true }));
        Set(pooler, "pooledObjectPrefabs", pool.ToArray());
    }

    /// <summary>The first run's track: the nine steps, and the hints for the two halves.</summary>
    static GameObject TutorialTrack(GameObject parent, LevelManager level)
    {
        var track = Go("TutorialTrack", parent);
        track.Add<SimpleSlowMotion>();
        var hints = Go("TutorialHints", track);
        var tutorial = hints.Add<Tutorial>();
        tutorial.right = Label("HintRight", hints, K.tapToJump).gameObject;
        tutorial.left = Label("HintLeft", hints, K.holdToDuck).gameObject;
        level.tutorialPanel = hints;
        level.tutorial = tutorial;
        // Steps 1 to 9 sit at z 6, 12, and so on up to 54, with no tag. Step i gets key tutorial1
        // + i - 1, so step 9 uses tutorial1 + 8, which needs the nine keys to be consecutive.
        for (int i = 1; i <= 9; i++)
        {
            var step = Trigger("Step" + i, track, null, z: i * 6).gameObject.Add<TutorialText>();
            step.tutorialNo = i;
            step.textGo = Label("Tutorial" + i, step.gameObject, K.tutorial1 + i - 1).gameObject;
        }
        return track;
    }

    /// <summary>
    /// Start platforms have a ground and IPlatforms, but no coins or score trigger.
    /// </summary>
    static GameObject StartPlatform(string name, GameObject prefabs)
    {
        var platform = Go(name, prefabs, active: false);
        platform.Add<IPlatforms>();
        Go("Ground", platform);
        return platform;
    }

    /// <summary>A pooled platform: its entry trigger, its coins, and the scripts that free it.</summary>
    static GameObject RunPlatform(string name, GameObject prefabs, int coins)
    {
        var platform = Go(name, prefabs, active: false);
        platform.Add<DestroyNotInGame>();
        platform.Add<DeactivatePlatform>();
        var platformCoins = platform.Add<PlatformCoins>();
        // The score trigger, tagged "Score", sits at the platform's local z of -10.
        platformCoins.triggerCollider = Trigger("ScoreTrigger", platform, "Score", z: -10);
        // Coin i is placed at z -10 + 2i; with 3 coins that gives -8, -6 and -4.
        platformCoins.coins = Enumerable.Range(1, coins).Select(i =>
        {
            var coin = Trigger("Coin", platform, "Coin", z: -10 + i * 2).gameObject;
            coin.Add<Rotator>().y = 2;
            coin.Add<InitRotation>();
            return coin;
        }).ToArray();
        Go("Ground", platform);
        return platform;
    }

    /// <summary>A run platform with its trap's parts, set off by the player, with slow motion.</summary>
    static GameObject TrapPlatform(PlatformType type, GameObject prefabs)
    {
        // The "platform" prefix is cut from the enum name, so platformBridge gives
        // "BridgePlatform". Any value whose name is shorter than that prefix would throw here.
        var platform = RunPlatform(type.ToString().Substring("platform".Length) + "Platform", prefabs, 2);
        platform.Add<SlowMotion>();
        var trap = platform.Add<DynamicPlatform>();
        trap.platformType = type;
        // Each trap part is an "Obstacle" trigger at local z 2i, which is what the platform line
        // in "show" lists.
        GameObject Part(string name, int i = 0) => Trigger(name, platform, "Obstacle", z: i * 2).gameObject;
        switch (type)
        {
            case PlatformType.platformBridge:
                trap.bridgeGo = Enumerable.Range(0, 5).Select(i => Part("BridgePiece", i)).ToArray();
                // Every bridge piece gets a Rigidbody, so "show" can mark the pieces that are not
                // kinematic as falling.
                foreach (var piece in trap.bridgeGo) piece.Add<Rigidbody>();
                break;
            case PlatformType.platformWall: trap.wall = Part("Wall"); break;
            case PlatformType.platformBlade:
                trap.sideBlades = Enumerable.Range(0, 2).Select(i => Part("SideBlade", i)).ToArray();
                foreach (var blade in trap.sideBlades) blade.Add<RotateBackForth>();
                trap.centerBlade = Part("CenterBlade");
                // The saw has no tag and no field, so "show" does not list it.
                Go("Saw", platform).Add<TranslateBackForth>();
                break;
            case PlatformType.platformSpike: trap.spikes = Enumerable.Range(0, 3).Select(i => Part("Spike", i)).ToArray(); break;
            case PlatformType.platformRock: trap.rocks = Enumerable.Range(0, 3).Select(i => Part("Rock", i)).ToArray(); break;
            case PlatformType.platformLaser: trap.laser = Part("Laser"); break;
            // A PlatformType with no case here gets only the run platform's parts, SlowMotion and
            // DynamicPlatform.
            case PlatformType.platformGap: trap.gapCube = Part("GapCube"); break;
        }
        return platform;
    }
}
