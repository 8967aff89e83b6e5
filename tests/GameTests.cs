/*
 * Drives the example game end to end through GameRun, with one fact per feature. Each test starts
 * a fresh run, or a second start through GameRun.Played, which reuses the first run's prefs file.
 * It then issues host commands such as click, enter, exit, key, wait and show, and checks the
 * printed screen, the SaveManager state or objects looked up by name. The managers, Time,
 * PlayerPrefs and the service classes are static, so state carries over from one test to the next.
 * For that reason the assembly attribute in GameRun runs the tests one at a time, and a test that
 * needs a fresh service calls its Reset, as the ad test does.
 */
using System.Linq;
using EasyMobile.Demo;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One short test for each thing the game does, each through the example's scenes and the host's commands.</summary>
public class GameTests
{
    [Fact]
    public void SplashLoadsMainAndTheManagersPersist()
    {
        var run = GameRun.Played(scene: "splash");
        // The waits of 2.4 and then 0.2 seconds bracket the switch from splash to main. The splash
        // is still active at 2.4 s and main is active at 2.6 s, so moving the switch outside that
        // window fails one of the two checks.
        run.Run("wait 2.4");
        Assert.Equal("splash", SceneManager.GetActiveScene().name);
        run.Run("wait 0.2");
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        run.Run("wait 0.5");
        var save = SaveManager.Instance;
        var audio = AudioManager.instance;
        // The instances are compared with those taken before the replay path, and the
        // single-object checks come after it. Together they catch a manager that was rebuilt as
        // well as a second copy kept beside the first.
        run.Run("click Options", "click Tutorial", "click Replay", "wait 0.5");
        Assert.Same(save, SaveManager.Instance);
        Assert.Same(audio, AudioManager.instance);
        Assert.Single(Object.FindObjectsOfType<SaveManager>());
        Assert.Single(Object.FindObjectsOfType<Analytics>());
        GameRun.NoErrors();
    }

    [Fact]
    public void TextsAndLogosFollowTheSystemLanguage()
    {
        var english = new GameRun();
        Assert.Contains("PlayLabel: START\n", english.Run("wait 0.5", "show"));
        Assert.Contains("Logo: [logo_en]", english.Show());
        // Every StaticTextKey must have a non-empty English text. The same check is repeated below
        // for Simplified Chinese.
        Assert.DoesNotContain(System.Enum.GetValues<StaticTextKey>(), k => string.IsNullOrEmpty(LocalizationManager.instance.GetString(k)));
        var chinese = new GameRun(language: SystemLanguage.ChineseSimplified);
        string screen = chinese.Run("wait 0.5", "show");
        Assert.Contains("PlayLabel: 开始\n", screen);
        Assert.Contains("TutorialInfo: 点击继续\n", screen);
        Assert.Contains("Logo: [logo_zh]", screen);
        Assert.DoesNotContain(System.Enum.GetValues<StaticTextKey>(), k => string.IsNullOrEmpty(LocalizationManager.instance.GetString(k)));
        Assert.Equal("跳过", LocalizationManager.instance.GetString(StaticTextKey.skip));
        // A key outside the enum gives an empty string rather than an exception.
        Assert.Equal("", LocalizationManager.instance.GetString((StaticTextKey)999));
        // Traditional Chinese gets the English texts; only Simplified Chinese gets the Chinese
        // ones.
        Assert.Contains("PlayLabel: START\n", new GameRun(language: SystemLanguage.ChineseTraditional).Run("wait 0.5", "show"));
    }

    [Fact]
    public void MenuShowsCoinsAndScoreAndItsButtonsWork()
    {
        // Played seeds the save with 120 coins and a high score of 40. Each counter on the menu,
        // the profile, the share text and the shop can then be matched against these known values.
        var run = GameRun.Played(coins: 120, highScore: 40);
        string menu = run.Show();
        Assert.Contains("MenuCoins: 120\n", menu);
        Assert.Contains("MenuHighScore: 40\n", menu);
        Assert.Contains("ProfileCoins: 120\n", menu);
        Assert.Contains("ProfileHighScore: HIGHSCORE 40\n", menu);
        // The share text joins the localized HIGHSCORE label, the score and the store link, and it
        // reaches the screen through the host's record.
        Assert.Contains("shared HIGHSCORE 40 https://play.google.com/", run.Run("click Share", "show"));
        Assert.Contains("ShopCoins: 120\n", run.Run("click BuyCoins", "wait 0.1", "show"));
        run.Run("click ShopClose", "click Play", "wait 0.5");
        Assert.Contains("Score: 0\n", run.Show());
        // Play removes the menu and starts the run with a zero score.
        Assert.Null(GameRun.Find("Menu"));
    }

    [Fact]
    public void VehiclesAreBrowsedUnlockedAndRidden()
    {
        // With 600 coins the Racer, at 500, is affordable once: 600 − 500 = 100 coins remain. That
        // is too few for the next vehicle, whose Unlock then opens the coins popup and leaves the
        // selection at 1.
        var run = GameRun.Played(coins: 600);
        // The first vehicle has no previous one, so Prev is not interactable and the host answers
        // the click with a refusal.
        Assert.Equal("button Prev is not interactable", run.Run("click Prev"));
        string racer = run.Run("click Next", "show");
        Assert.Contains("VehicleName: Racer\n", racer);
        Assert.Contains("VehicleCost: 500\n", racer);
        Assert.Equal(0, GameRun.State.characterSelected);
        run.Run("click Unlock", "wait 0.1");
        Assert.Equal(1, GameRun.State.characterSelected);
        Assert.Equal(100, GameRun.State.coins);
        // The Unlock button is gone once the vehicle is owned.
        Assert.Null(GameRun.Find("Unlock"));
        run.Run("click Next", "click Unlock");
        Assert.NotNull(GameRun.Find("CoinsPopup"));
        Assert.Equal(1, GameRun.State.characterSelected);
        run.Run("click CoinsPopupClose", "click Play", "wait 0.2");
        Assert.NotNull(GameRun.Find("BikeRacer"));
        Assert.Null(GameRun.Find("BikeScout"));
        // Both the bike model and the character material's main texture follow the selected index
        // 1.
        Assert.Equal("racer", Player.instance.GetComponent<InGameCharacterSelect>().charMaterial.mainTexture.name);
    }

    [Fact]
    public void SettingsToggleSoundAndOpenTheirPages()
    {
        var run = GameRun.Played();
        // Turning sound off is saved at once and silences the music. The screen then shows the off
        // sprite and a music volume of 0.00.
        run.Run("click Options", "click Sound", "wait 0.1");
        Assert.False(GameRun.State.soundOn);
        string screen = run.Show();
        Assert.Contains("Sound: [sound_off]", screen);
        Assert.Contains("music volume 0.00", screen);
        Assert.Contains("TutorialPopupText: Are you sure", run.Run("click Tutorial", "wait 0.1", "show"));
        // Cancel closes the tutorial confirmation without replaying it. Rate Us and Contact show
        // up only as addresses recorded through OpenURL.
        run.Run("click Cancel", "click RateUs", "click Contact");
        screen = run.Show();
        Assert.DoesNotContain("TutorialPopupText", screen);
        Assert.Contains("opened https://play.google.com/store/apps/details?id=com.example.ridegame", screen);
        Assert.Contains("opened mailto:contact@studio.example", screen);
        // A second start on the same prefs file reads the setting back, which shows it was
        // persisted.
        new GameRun(prefs: run.Prefs).Run("wait 0.5");
        Assert.False(GameRun.State.soundOn);
    }

    [Fact]
    public void TheTutorialShowsItsStepsAndTheLastMarksItDone()
    {
        var run = new GameRun();
        // A first start has tutorialScreen unset, so the menu shows the tap prompt and no coins
        // counter.
        string menu = run.Run("wait 0.5", "show");
        Assert.Contains("TutorialInfo: TAP TO CONTINUE", menu);
        Assert.DoesNotContain("MenuCoins", menu);
        run.Run("click Play", "wait 0.5");
        // A first start's tutorial has no Skip button; the replay further down uses one.
        Assert.Null(GameRun.Find("Skip"));
        for (int step = 1; step <= 9; step++)
        {
            // Each step is entered through its trigger, checked and then exited. The expected text
            // is the key offset from tutorial1, so step 3 uses StaticTextKey.tutorial1 + 2, with
            // line breaks written as " / " as show prints them.
            string screen = run.Run($"enter Step{step}", "wait 0.1", "show");
            Assert.Contains($"Tutorial{step}: " + LocalizationManager.instance.GetString(StaticTextKey.tutorial1 + step - 1).Replace("\n", " / "), screen);
            // Steps 6 and 8 bring in the coins and score counters.
            Assert.Equal(step >= 6, screen.Contains("\nCoins: 0"));
            Assert.Equal(step >= 8, screen.Contains("\nScore: 0"));
            // Only the ninth step marks the tutorial as done in the save.
            Assert.Equal(step == 9, GameRun.State.tutorialScreen);
            run.Run($"exit Step{step}");
        }
        Assert.DoesNotContain("Tutorial9:", run.Show());

        // The replay path clears tutorialScreen, which is checked after Play. Skip sets it again
        // and returns to the menu, where the coins counter now appears.
        var replay = new GameRun(prefs: run.Prefs);
        replay.Run("wait 0.5", "click Options", "click Tutorial", "click Replay", "wait 0.5", "click Play", "wait 0.5");
        Assert.False(GameRun.State.tutorialScreen);
        replay.Run("click Skip", "wait 0.5");
        Assert.True(GameRun.State.tutorialScreen);
        Assert.Contains("MenuCoins: 0", replay.Show());
    }

    [Fact]
    public void TheRunScoresLevelsUpSetsOffTrapsAndFreesPlatforms()
    {
        var run = GameRun.Played(highScore: 250);
        run.Run("click Play", "wait 1");
        // A high score of 250 places the marker at z 590 and labels it 250.
        Assert.Equal(590f, GameRun.Find("HiScoreMarker").transform.localPosition.z);
        Assert.Contains("HiScoreMarkerText: 250", run.Show());
        Assert.Contains("Coins: 1\n", run.Run("enter Coin", "show"));
        // The ground material is kept here so its colour can be compared after the level-up.
        var ground = SceneColor.instance.materials[0];
        DynamicPlatform trap = null;
        // There are ten scored passes, each worth 10 points, for a score of 100. Each pass lays
        // one more pooled platform, and each pass but the tenth raises the level's time scale.
        for (int i = 1; i <= 10; i++)
        {
            float speed = LevelManager.instance.timeScale;
            int laid = ObjectsPooler.instance.pooledObjectList.Count(p => p.activeSelf);
            // The nearest enabled score trigger by z is found before the pass, so the first loop's
            // platform can be kept and checked as the trap later.
            GameObject platform = Host.ActiveObjects.Where(g => g.name == "ScoreTrigger" && g.GetComponent<Collider>().enabled)
                .OrderBy(g => g.transform.position.z).First().transform.parent.gameObject;
            run.Run("enter ScoreTrigger", "wait 0.05", "exit ScoreTrigger");
            Assert.Equal(i * 10, LevelManager.instance.score);
            // The tenth pass is exempt from the speed rise. It is the pass after which the level
            // reads 2.
            Assert.True(LevelManager.instance.timeScale > speed || i == 10);
            Assert.Equal(laid + 1, ObjectsPooler.instance.pooledObjectList.Count(p => p.activeSelf));
            if (trap == null) trap = platform.GetComponent<DynamicPlatform>();
        }
        Assert.Equal(2, LevelManager.instance.level);
        Assert.Equal("level", GameRun.Find("LevelUp").GetComponent<Animator>().lastTrigger);
        Assert.Equal(SceneColor.instance.colors[1], ground.color);
        Assert.Contains(ObjectsPooler.instance.pooledObjectList, p => p.activeSelf && p.name == "SpecialPlatform(Clone)");
        // The private done flag is read by reflection. It must be set on the first passed
        // platform's DynamicPlatform.
        Assert.True((bool)typeof(DynamicPlatform).GetField("done", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(trap));
        // Eight more seconds later that platform has been switched off.
        run.Run("wait 8");
        Assert.False(trap.gameObject.activeSelf);
        GameRun.NoErrors();
    }

    [Fact]
    public void PauseResumeAndLosingFocus()
    {
        var run = GameRun.Played(highScore: 30);
        run.Run("click Play", "wait 1", "click Pause");
        // Pausing sets Time.timeScale to 0. Resuming restores the level's own time scale, not 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("PauseHighScore: HIGHSCORE 30", run.Show());
        run.Run("click Resume", "wait 0.1");
        Assert.Equal(LevelManager.instance.timeScale, Time.timeScale);
        // Losing and regaining focus leaves the game paused, with the pause screen up.
        run.Run("focus 0", "focus 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameRun.Find("PauseScreen"));

        // No pause while the tutorial is not done.
        var tutorial = new GameRun();
        // In a first start's tutorial, losing focus opens no pause screen.
        tutorial.Run("wait 0.5", "click Play", "wait 0.5", "focus 0");
        Assert.Null(GameRun.Find("PauseScreen"));
    }

    [Fact]
    public void BackKeyPressesTheFirstVisibleBackButtonElseQuits()
    {
        var run = GameRun.Played();
        // The first Escape closes the options panel through its back button and does not quit. The
        // second finds no visible back button and asks the host to quit.
        run.Run("click Options", "key Escape");
        Assert.Null(GameRun.Find("OptionsPanel"));
        Assert.False(Host.QuitRequested);
        run.Run("key Escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ACrashOffersAnExtraLifeThenGameOverSavesAndReports()
    {
        var run = GameRun.Played();
        // One coin and one scored pass give 1 coin and 10 points before the crash.
        run.Run("click Play", "wait 1", "enter Coin", "enter ScoreTrigger", "exit ScoreTrigger", "wait 5");
        run.Crash();
        string offer = run.Show();
        Assert.Contains("SecondChance: SECOND CHANCE", offer);
        // The extra-life bar shows a fraction below one, and time is stopped while the offer is
        // up.
        Assert.Contains("ExtraLifeBar: bar 0.", offer);
        Assert.Equal(0f, Time.timeScale);
        string over = run.Run("click NoThanks", "wait 0.2", "show");
        Assert.Contains("StatusText: Game Over", over);
        // The 10 points beat the earlier high score of 0, so the high score, coins and player
        // level are all saved at game over.
        Assert.Contains("GameOverHighScore: HIGHSCORE 10", over);
        Assert.Contains("SubmissionText: Score Submitted! /  / Track Your Ranking On the Main Menu", over);
        Assert.Equal(10, GameRun.State.careerHighScore);
        Assert.Equal(1, GameRun.State.coins);
        Assert.Equal(1, GameRun.State.playerLevel);
        // The declined offer's countdown is over: it no longer ends the game again and overwrites the coins.
        run.Run("key C", "wait 2");
        // The coins go from 1 to 1001 after key C, so the later wait did not write the earlier
        // count back.
        Assert.Equal(1001, GameRun.State.coins);
        Assert.Contains("leaderboard highscore 10", run.Run("click LeaderboardButton", "show"));
        Assert.Contains("shared HIGHSCORE 10", run.Run("click ShareScore", "show"));
        // Restart begins a fresh run with a zero score and a Player present.
        Assert.Contains("Score: 0\n", run.Run("click Restart", "wait 0.5", "show"));
        Assert.NotNull(Player.instance);
        GameRun.NoErrors();
    }

    [Fact]
    public void AdsRewardCoinsAndTheBannerShowsOnTheGameScreen()
    {
        var run = GameRun.Played(coins: 10);
        // The rewarded ad adds 50 coins, taking them from 10 to 60.
        string reward = run.Run("click FreeCoins", "show");
        Assert.Contains("InfoDescription: 50 COINS REWARDED", reward);
        Assert.Equal(60, GameRun.State.coins);
        run.Run("click InfoClose", "click Play", "wait 0.2");
        // The banner is shown during play and is gone again once the shop is open from the menu.
        Assert.Equal("banner", Advertisement.Banner.Showing);
        run.Crash();
        run.Run("click NoThanks", "click Home", "click BuyCoins");
        Assert.Null(Advertisement.Banner.Showing);
        // With removeAds set directly in the save, the next run shows no banner.
        GameRun.State.removeAds = true;
        run.Run("click ShopClose", "click Play", "wait 0.2");
        Assert.Null(Advertisement.Banner.Showing);
        // After Advertisement.Reset, WatchAd on the next offer answers with the No AD info popup.
        Advertisement.Reset();
        run.Crash();
        Assert.Contains("InfoTitle: No AD", run.Run("click WatchAd", "show"));
    }

    [Fact]
    public void TheShopShowsPacksAndPricesAndPurchasesAnswerUnpaid()
    {
        var run = GameRun.Played(coins: 5);
        string shop = run.Run("click BuyCoins", "wait 0.1", "show");
        Assert.Contains("Pack1Coins: 1000\n", shop);
        Assert.Contains("Pack3Coins: 10000\n", shop);
        Assert.Contains("Pack4Price: $9.99\n", shop);
        Assert.Contains("NoAdsPrice: $2.99\n", shop);
        // Both purchases answer unpaid, so the coins stay at 5 and ads stay on.
        Assert.Contains("purchase com.spiel.bike.pack2 unpaid", run.Run("click BuyPack2", "click BuyNoAds", "show"));
        Assert.Equal(5, GameRun.State.coins);
        Assert.False(GameRun.State.removeAds);

        Assert.Null(GameRun.Find("Restore"));

        // Offline, the shop popup first says it is contacting the store and has no OK button.
        // After 2.1 s it turns into the connection error and gains the OK button.
        var offline = new GameRun(reachability: NetworkReachability.NotReachable, prefs: run.Prefs);
        Assert.Contains("ShopPopupText: Contacting Google Play", offline.Run("wait 0.5", "click BuyCoins", "show"));
        Assert.Null(GameRun.Find("ShopPopupOk"));
        Assert.Contains("ShopPopupText: Unable To Connect. Try Again Later", offline.Run("wait 2.1", "show"));
        Assert.NotNull(GameRun.Find("ShopPopupOk"));
    }

    [Fact]
    public void PopupsOpenAndClose()
    {
        var run = GameRun.Played();
        run.Run("click Next", "click Unlock");
        Assert.NotNull(GameRun.Find("CoinsPopup"));
        // The coins popup closes before the free coins info popup opens. Escape then closes the
        // info popup, and later the tutorial confirmation.
        run.Run("click CoinsPopupClose", "click FreeCoins");
        Assert.Null(GameRun.Find("CoinsPopup"));
        Assert.NotNull(GameRun.Find("InfoPopup"));
        run.Run("key Escape");
        Assert.Null(GameRun.Find("InfoPopup"));
        run.Run("click Options", "click Tutorial", "key Escape");
        Assert.Null(GameRun.Find("TutorialPopup"));
    }

    [Fact]
    public void AnalyticsCountsStartsAndEventsOnTheDreamloBoard()
    {
        var run = new GameRun();
        run.Run("wait 0.5");
        // Reads a counter from the board with a real HTTP GET. An empty answer counts as 0;
        // otherwise the count is the second pipe-separated field, so "Share|3" gives 3.
        int Count(string name)
        {
            string line = new WWW(Scenes.Dreamlo.Url + "YOUR_LEADERBOARD_PUBLIC_CODE/pipe-get/" + name).text;
            return line == "" ? 0 : int.Parse(line.Split('|')[1]);
        }
        // The first start counts one start in the save. The board may already hold counts from
        // earlier runs, so only a lower bound is checked.
        Assert.Equal(1, GameRun.State.count);
        Assert.True(Count("AppStartedAndroid1") >= 1);
        // Shares are measured against the count taken here, so the two ShareScore clicks must add
        // exactly 2.
        int shares = Count("Share");
        // Marking the tutorial done in memory lets Play start a normal run without a second start.
        GameRun.State.tutorialScreen = true;
        run.Run("click Play", "wait 0.5");
        run.Crash();
        run.Run("click NoThanks", "click ShareScore", "wait 0.1", "click ShareScore", "wait 0.1");
        Assert.Equal(shares + 2, Count("Share"));
    }

    [Fact]
    public void DraggingTheTournamentListScrollsIt()
    {
        var run = GameRun.Played();
        // Each drag presses at y 100, moves to 110 while held, releases, and only then moves to
        // 200.
        void Drag() => run.Run("mouse 100 100", "down TournamentTouch", "wait 0.05", "mouse 100 110", "wait 0.1", "up TournamentTouch", "mouse 100 200", "wait 0.1");
        var scroll = GameRun.Find("GlobalLeaderboard").GetComponent<UnityEngine.UI.ScrollRect>();
        // An empty list does not move.
        Drag();
        Assert.Equal(1f, scroll.verticalNormalizedPosition);
        run.Run("click Play", "wait 1");
        run.Crash();
        run.Run("click NoThanks", "wait 0.2", "click Home", "wait 0.2");
        // After one game over the global list holds one player, and the position is still at the
        // top, 1.
        Assert.Single(TournamentScreen.instance.globalPlayers);
        Assert.Equal(1f, scroll.verticalNormalizedPosition);
        Drag();
        // On the one-entry list a drag moves the normalized position from 1 to 0.75, compared to
        // three decimals.
        Assert.Equal(0.75f, scroll.verticalNormalizedPosition, 3);
    }

    [Fact]
    public void TouchAreasJumpAndDuck()
    {
        var run = GameRun.Played();
        // The right half fires the Jump trigger. Holding the left half sets the Duck bool, and
        // releasing it clears the bool.
        run.Run("click Play", "wait 0.5", "down RightHalf", "up RightHalf");
        Animator rider = Player.instance.GetComponent<Animator>();
        Assert.Equal("Jump", rider.lastTrigger);
        run.Run("down LeftHalf");
        Assert.True(rider.GetBool("Duck"));
        run.Run("up LeftHalf");
        Assert.False(rider.GetBool("Duck"));

        // These counters hang on TapTouchControl's static events. The handlers are removed at the
        // end, so later tests' touches are not counted.
        int taps = 0, doubleTaps = 0, holds = 0, releases = 0;
        TapTouchControl.SingleTap tap = () => taps++;
        TapTouchControl.DoubleTap doubleTap = () => doubleTaps++;
        TapTouchControl.HoldDown hold = () => holds++;
        TapTouchControl.HoldUp release = () => releases++;
        TapTouchControl.OnSingleTap += tap;
        TapTouchControl.OnDoubleTap += doubleTap;
        TapTouchControl.OnHoldDown += hold;
        TapTouchControl.OnHoldUp += release;
        // A short tap counts as a single tap, and a second short tap right after it counts as a
        // double tap. Holding for 0.4 s fires hold down, and releasing then fires hold up.
        run.Run("down TapArea", "wait 0.05", "up TapArea", "wait 0.05");
        Assert.Equal((1, 0, 0, 0), (taps, doubleTaps, holds, releases));
        run.Run("down TapArea", "wait 0.05", "up TapArea", "wait 0.5");
        Assert.Equal((1, 1, 0, 0), (taps, doubleTaps, holds, releases));
        run.Run("down TapArea", "wait 0.4");
        Assert.Equal((1, 1, 1, 0), (taps, doubleTaps, holds, releases));
        run.Run("up TapArea", "wait 0.05");
        Assert.Equal((1, 1, 1, 1), (taps, doubleTaps, holds, releases));
        TapTouchControl.OnSingleTap -= tap;
        TapTouchControl.OnDoubleTap -= doubleTap;
        TapTouchControl.OnHoldDown -= hold;
        TapTouchControl.OnHoldUp -= release;
    }

    [Fact]
    public void EffectsMoveWhatTheyArePlacedOn()
    {
        // The tutorial's coins step switches on the coins counter's pulse.
        var tutorial = new GameRun();
        tutorial.Run("wait 0.5", "click Play", "wait 0.5");
        Assert.Null(GameRun.Find("CoinsHud"));
        tutorial.Run("enter Step6", "wait 0.2");
        Assert.True(GameRun.Find("CoinsHud").transform.localScale.x > 1f);

        var run = GameRun.Played();
        run.Run("wait 1");
        // After a second on the menu, the menu camera is within 0.1 of (0, 2, −6).
        Assert.True(Vector3.Distance(new Vector3(0, 2, -6), GameRun.Find("MenuCamera").transform.position) < 0.1f);
        run.Run("click Play", "wait 0.5");
        Transform coin = GameRun.Find("Coin").transform;
        Quaternion turned = coin.localRotation;
        run.Run("wait 0.2");
        // The coin's rotation changes within 0.2 s.
        Assert.NotEqual(turned, coin.localRotation);
        // Outside the tutorial the counter does not pulse.
        Assert.Equal(Vector3.one, GameRun.Find("CoinsHud").transform.localScale);
        Assert.Equal(Color.black, GameRun.Find("LevelUpLines").GetComponent<UnityEngine.UI.Image>().color);
        // The level-up lines start black, and the background image rests at local y 114.
        Assert.Equal(new Vector3(0, 114, 0), GameRun.Find("BackgroundImage").transform.localPosition);
        run.Run("wait 1");
        Transform rig = GameRun.Find("CameraRig").transform;
        // The rig stays within 5 units of the player offset by (0, 5, −10), and the background has
        // moved past z 300.
        Assert.True(Vector3.Distance(rig.position, Player.instance.transform.position + new Vector3(0, 5, -10)) < 5f);
        Assert.True(GameRun.Find("Background").transform.position.z > 300f);
        run.Crash();
        // Once the crash's shake is over, the main camera is back at its local origin.
        Assert.Equal(Vector3.zero, GameRun.Find("MainCamera").transform.localPosition);
    }

    [Fact]
    public void DemoSceneAlertsRestartsChoosesColoursAndShowsTheTime()
    {
        var run = new GameRun("demo");
        Color chosen = default;
        ColorChooser.colorSelected += c => chosen = c;
        // Clicking the chooser raises colorSelected with (0.2, 0.6, 1), and the clock reads as
        // two-digit hours, minutes and seconds.
        Assert.Matches(@"Clock: \d\d:\d\d:\d\d", run.Run("wait 0.1", "click ColorChooser", "show"));
        Assert.Equal(new Color(0.2f, 0.6f, 1f), chosen);
        var home = GameRun.Find("DemoHome");
        run.Run("click Restart", "wait 0.1");
        // Restart builds a new DemoHome object rather than keeping the old one.
        Assert.NotSame(home, GameRun.Find("DemoHome"));
        // In the demo, Escape raises an Exit App alert, and answering it with button 0 quits.
        Assert.Contains("alert Exit App", run.Run("key Escape", "show"));
        run.Run("alert 0");
        Assert.True(Host.QuitRequested);
    }
}
