/*
 * Exercises the game's rules through GameRun, a scripted driver that takes commands such as
 * clicks, key presses, waits and "show" (a text dump of the screen), and exposes the shared save
 * through GameRun.State. Most tests start from GameRun.Played and press Play. They then check
 * outcomes through singletons such as LevelManager.instance, or read private members by
 * reflection. Every test builds its own run, and crashes are forced with Crash so that the
 * game-over branches can be driven directly.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules, branches and error paths that the game rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Used to reach the private platformName field and GetPooledObject method below.
    /// </summary>
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    [Fact]
    public void SaveHelperRoundTripsAndTheUnlockMaskKeepsEachVehicle()
    {
        string secret = SaveHelper.Encrypt(new SaveState { coins = 42, playerID = "rider" }.Serialize());
        // The encrypted text must not contain the plain player ID; soundOn is never set, yet it
        // comes back true after the round trip.
        Assert.DoesNotContain("rider", secret);
        SaveState back = SaveHelper.Decrypt(secret).Deserialize<SaveState>();
        Assert.Equal((42, "rider", true), (back.coins, back.playerID, back.soundOn));

        new GameRun().Run("wait 0.1");
        SaveManager save = SaveManager.Instance;
        Assert.True(save.IsCharacterUnlocked(0));
        Assert.False(save.IsCharacterUnlocked(2));
        save.UnlockCharacter(2);
        Assert.True(save.IsCharacterUnlocked(2));
        Assert.False(save.IsCharacterUnlocked(1));
        // Unlocks form a bitmask: vehicle 0 starts set (value 1), and unlocking vehicle 2 adds 4,
        // giving 5, while vehicle 1 stays locked.
        Assert.Equal(5, save.state.characterUnlocked);
    }

    [Fact]
    public void LevelSpeedStepsAreCappedAndOnlyStoredWhilePaused()
    {
        var run = GameRun.Played();
        run.Run("click Play", "wait 0.2");
        LevelManager level = LevelManager.instance;
        Assert.Equal(1.375f, Time.timeScale);
        level.level = 3;
        level.SetLevelSpeed();
        // One level step adds 0.125 to the speed: level 3 gives 1.625, and level 2 later gives
        // 1.5.
        Assert.Equal(1.625f, Time.timeScale);
        // Below a score of 1000, ten points add 0.0125 to the speed.
        level.AddScore(10);
        Assert.Equal(1.6375f, level.timeScale, 4);
        level.score = 1000;
        level.AddScore(10);
        // From 1000, the same ten points add only a quarter of the step.
        Assert.Equal(1.6375f + 0.0125f / 4, level.timeScale, 4);
        level.score = 2000;
        level.AddScore(10);
        // From 2000 they add an eighth, so the total gain over 1.6375 is 0.0125 times 2/8 plus
        // 1/8, or 3/8.
        Assert.Equal(1.6375f + 0.0125f * 3 / 8, level.timeScale, 4);
        // The physics step follows the speed at 0.02 per unit of timeScale.
        Assert.Equal(Time.timeScale * 0.02f, Time.fixedDeltaTime, 5);
        level.level = 20;
        level.SetLevelSpeed();
        // Level 20 would go past the cap, so the speed stops at 2.5.
        Assert.Equal(2.5f, level.timeScale);

        run.Run("click Pause");
        level.level = 2;
        level.SetLevelSpeed();
        level.AddScore(10);
        // While paused, changes are stored in level.timeScale but Time.timeScale stays 0.
        Assert.Equal(0f, Time.timeScale);
        run.Run("click Resume");
        // Resume applies the stored speed: 1.5 for level 2 plus the eighth-step 0.0015625, earned
        // because the score is still over 2000.
        Assert.Equal(1.5015625f, Time.timeScale, 5);
    }

    [Fact]
    public void EveryTenthPlatformIsTheSpecialOneAndTheLevelWidensTheChoice()
    {
        var run = GameRun.Played();
        run.Run("click Play", "wait 0.2");
        PlatformGenerator generator = PlatformGenerator.instance;
        string Next()
        {
            generator.SpawnAccordingToLevel();
            return (string)typeof(PlatformGenerator).GetField("platformName", Private).GetValue(generator);
        }
        // A count of 10 forces the special platform, which also advances zPosition by 20 rather
        // than the usual spacing.
        generator.platformCount = 10;
        float z = generator.zPosition;
        Assert.Equal("SpecialPlatform", Next());
        Assert.Equal(z + 20, generator.zPosition);

        generator.platformCount = 11;
        LevelManager.instance.level = 0;
        var names = Enumerable.Range(0, 300).Select(i => Next()).Distinct().ToList();
        // Three hundred draws at level 0 give seven kinds and never a gap platform.
        Assert.Equal(7, names.Count);
        Assert.DoesNotContain("GapPlatform", names);
        LevelManager.instance.level = 5;
        names = Enumerable.Range(0, 300).Select(i => Next()).Distinct().ToList();
        // Level 5 widens the choice to eight kinds, and the special one still does not appear away
        // from the tenth count.
        Assert.Equal(8, names.Count);
        Assert.DoesNotContain("SpecialPlatform", names);
    }

    [Fact]
    public void ThePoolReusesFreeClonesGrowsWhereAllowedAndHasNothingWhenFull()
    {
        var run = GameRun.Played();
        run.Run("click Play", "wait 0.2");
        ObjectsPooler pooler = ObjectsPooler.instance;
        GameObject first = pooler.InstantiatePooledObject("Platform", new Vector3(0, 0, 900), Quaternion.identity);
        first.SetActive(false);
        // A deactivated clone is handed out again and moved to the new position instead of a new
        // one being made.
        Assert.Same(first, pooler.InstantiatePooledObject("Platform", new Vector3(0, 0, 920), Quaternion.identity));
        Assert.Equal(920f, first.transform.position.z);

        int pooled = pooler.pooledObjectList.Count;
        for (int i = 0; i < 3; i++) pooler.InstantiatePooledObject("Platform", Vector3.zero, Quaternion.identity);
        // Asking while clones are active grows the list for this tag.
        Assert.True(pooler.pooledObjectList.Count > pooled);

        MethodInfo get = typeof(ObjectsPooler).GetMethod("GetPooledObject", Private);
        // For the iPlatforms tag, with its clones in use, the private lookup returns null instead
        // of growing.
        Assert.Null(get.Invoke(pooler, new object[] { "iPlatforms" }));
    }

    [Fact]
    public void ATrapFiresOncePerEnable()
    {
        var run = GameRun.Played();
        run.Run("click Play", "wait 0.2");
        GameObject platform = ObjectsPooler.instance.InstantiatePooledObject("WallPlatform", new Vector3(0, 0, 900), Quaternion.identity);
        DynamicPlatform trap = platform.GetComponent<DynamicPlatform>();
        // The wall starts at 28.75, and one trigger drops it by 8, to 20.75.
        Assert.Equal(28.75f, trap.wall.transform.localPosition.y);
        trap.OnPlayerTrigger();
        run.Run("wait 1");
        Assert.Equal(20.75f, trap.wall.transform.localPosition.y);
        trap.wall.transform.localPosition = new Vector3(0, 28.75f, 0);
        trap.OnPlayerTrigger();
        run.Run("wait 1");
        // A second trigger before the platform is re-enabled leaves the wall where the test put
        // it.
        Assert.Equal(28.75f, trap.wall.transform.localPosition.y);
        platform.SetActive(false);
        platform.SetActive(true);
        trap.OnPlayerTrigger();
        run.Run("wait 1");
        // Disabling and enabling the platform arms the trap again.
        Assert.Equal(20.75f, trap.wall.transform.localPosition.y);
    }

    [Fact]
    public void ExtraLivesCost500Then750AndAThirdCrashEndsTheGame()
    {
        var poor = GameRun.Played(coins: 400);
        poor.Run("click Play", "wait 0.5");
        poor.Crash();
        string popup = poor.Run("click UseCoins", "wait 3", "show");
        Assert.Contains("CoinsPopupText", popup);
        // With 400 coins the 500-coin life can't be bought: a coins popup and a partial bar
        // appear, the ExtraLife option stays, and no coins are taken.
        Assert.Contains("ExtraLifeBar: bar 0.", popup);
        Assert.NotNull(GameRun.Find("ExtraLife"));
        Assert.Equal(400, GameRun.State.coins);

        var run = GameRun.Played(coins: 1300);
        run.Run("click Play", "wait 0.5");
        run.Crash();
        Player crashed = Player.instance;
        run.Run("click UseCoins", "click InfoClose", "wait 0.5");
        // 1300 minus 500 leaves 800, and the revive spawns a new Player.
        Assert.Equal(800, GameRun.State.coins);
        Assert.NotSame(crashed, Player.instance);
        run.Crash();
        Assert.Contains("FinalChance: Final Chance", run.Show());
        run.Run("click UseCoins", "click InfoClose", "wait 0.5");
        // The second life is labelled Final Chance and costs 750: 800 minus 750 leaves 50.
        Assert.Equal(50, GameRun.State.coins);
        run.Crash();
        // After two lives the option is gone, and a third crash ends the game.
        Assert.Null(GameRun.Find("ExtraLife"));
        Assert.Contains("StatusText: Game Over", run.Show());
    }

    [Fact]
    public void AdsPayTheRewardAskedForAndNoInterstitialsAfterNoAds()
    {
        var run = GameRun.Played(coins: 10);
        run.Run("click Play", "wait 0.5");
        run.Crash();
        Assert.Contains("ad shown rewardedVideo", run.Run("click WatchAd", "show"));
        Assert.Contains("InfoTitle: Congratulations!", run.Show());
        run.Run("click InfoClose", "wait 0.2");
        // A rewarded video grants a life as well, leaving chanceCount at 2.
        Assert.Equal(2, GameOver.instance.chanceCount);
        AdManager.instance.ShowInterstitialAd();
        Assert.Contains("ad shown video", run.Show());
        Assert.Equal(10, GameRun.State.coins);
        // An interstitial pays no coins and opens no popup.
        Assert.Null(GameRun.Find("InfoPopup"));

        // The third game's Home shows one, unless ads were bought off.
        GameRun.State.playCount = 3;
        run.Crash();
        Assert.Contains("ad shown video", run.Run("click NoThanks", "click Home", "show"));
        GameRun.State.removeAds = true;
        run.Run("click Play", "wait 0.5");
        GameRun.State.playCount = 6;
        run.Crash();
        // Once removeAds is set, a later Home shows no ad at all.
        Assert.DoesNotContain("ad shown", run.Run("click NoThanks", "click Home", "show"));
    }

    [Fact]
    public void APaidPurchaseGivesItsPacksCoinsOrRemovesAds()
    {
        var run = GameRun.Played(coins: 5);
        StandInStore.PayPurchases();
        run.Run("click BuyCoins", "click BuyPack3");
        // Pack 3 adds 10000 coins and pack 1 adds 1000; neither touches removeAds, which only
        // BuyNoAds sets.
        Assert.Equal(10005, GameRun.State.coins);
        run.Run("click BuyPack1");
        Assert.Equal(11005, GameRun.State.coins);
        Assert.False(GameRun.State.removeAds);
        run.Run("click BuyNoAds");
        Assert.True(GameRun.State.removeAds);
    }

    [Fact]
    public void OfflineTheGameOverAsksToConnect()
    {
        var run = GameRun.Played();
        // Sharing the first run's Prefs keeps its save while the network is reported unreachable.
        var offline = new GameRun(reachability: NetworkReachability.NotReachable, prefs: run.Prefs);
        offline.Run("wait 0.5", "click Play", "wait 0.5");
        offline.Crash();
        Assert.Contains("SubmissionText: Connect To Internet To Enter Tournament", offline.Run("click NoThanks", "wait 0.1", "show"));
        // No tournament players are loaded while offline.
        Assert.Empty(TournamentScreen.instance.globalPlayers);
    }

    [Fact]
    public void AnExtraLifeKeepsTheMusicMutedWhenSoundIsOff()
    {
        var run = GameRun.Played(coins: 1000);
        run.Run("click Options", "click Sound", "wait 0.1");
        Assert.False(GameRun.State.soundOn);
        run.Run("click Play", "wait 1");
        run.Crash();
        run.Run("click UseCoins", "wait 0.2", "click InfoClose", "wait 0.5");
        // The first life costs 500, and the revive must keep the music volume at 0 while sound is
        // off.
        Assert.Equal(500, GameRun.State.coins);
        Assert.Equal(0f, AudioManager.instance.music.volume);
    }

    [Fact]
    public void SlowMotionRampsBackToTheLevelsSpeedAndDisarms()
    {
        var run = GameRun.Played();
        run.Run("click Play", "wait 1");
        SlowMotion slowMotion = Host.ActiveObjects.Select(g => g.GetComponent<SlowMotion>()).First(s => s != null);
        slowMotion.DoSlowMotion();
        run.Run("wait 2.9");
        // About three seconds in, the speed is down to 0.1.
        Assert.Equal(0.1f, Time.timeScale, 3);
        run.Run("wait 5");
        // Five seconds later it is back at the level's speed.
        Assert.Equal(LevelManager.instance.timeScale, Time.timeScale);
        Time.timeScale = 0.5f;
        run.Run("wait 3");
        // A manual 0.5 set afterwards is left alone, showing that the effect has disarmed.
        Assert.Equal(0.5f, Time.timeScale);
    }
}
