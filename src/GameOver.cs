/*
 * Handles a run's end with up to two continue offers before the final game-over screen. OnGameOver
 * stops time and, while chanceCount is 1 or 2, shows the extra-life panel with a five-second
 * countdown. The countdown running out or No Thanks leads to ShowGameOver, while paying coins
 * starts OneMoreChance. chanceCount is reset to 1 on each enable and raised after each continue,
 * so the third death goes straight to the final screen. ShowGameOver saves score, coins and level,
 * restores normal time and submits to the tournament once per enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public static GameOver instance;

	[Header("Screens")]
	public GameObject inGameGo;
	public GameObject gameOverGo;
    public GameObject extraLife;

    [Header("Status")]
	public Image statusImage;
	public Color[] statusColors;
	public Text statusText; 

	[Header("Extras")]
	public Text hiScoreText;

    [Header("OneMoreChance")]
    public Image extraLifeFillBar;

    /// <summary>
    /// 1 and 2 select the first and second offers, priced 500 and 750 coins in OnClickUseCoins; any
    /// other value skips the offer.
    /// </summary>
    public int chanceCount;

    public GameObject[] schanceGo;
    public GameObject[] tchanceGo;

    [Header("Tournament")]
    public Text submissionText;
    public GameObject submissionLoadingGo;

    bool saveTournament;
	int level;

	/// <summary>
	/// Kept so the button handlers can stop the running countdown by reference.
	/// </summary>
	IEnumerator extraLifeTimeout;

	void Awake () {
		instance = this;
	}

	void OnEnable () {
        saveTournament = false;
        inGameGo.SetActive(true);
		gameOverGo.SetActive(false);
        extraLife.SetActive(false);
    
        chanceCount = 1;
        if (AdManager.instance != null)
        {
            AdManager.instance.ShowBannerAd();
        }
    }

    public void OnGameOver()
    {
        // Time stops here; the countdown still advances because it reads unscaled time.
        Time.timeScale = 0;
        if (chanceCount == 1)
        {
            for (int i = 0; i < schanceGo.Length; i++)
            {
                schanceGo[i].SetActive(true);
            }
            for (int i = 0; i < tchanceGo.Length; i++)
            {
                tchanceGo[i].SetActive(false);
            }
            // Coins earned in the run are written to the save before the offer, and
            // OnClickUseCoins checks and spends the saved total.
            SaveManager.Instance.state.coins = LevelManager.instance.coins;
            SaveManager.Instance.UpdateState();
            extraLife.SetActive(true);
            PauseManager.instance.pauseBtn.SetActive(false);
            extraLifeTimeout = ExtraLifeTimeOut();
            StartCoroutine(extraLifeTimeout);
            extraLifeFillBar.fillAmount = 1;
        }
        else if (chanceCount == 2)
        {
            for (int i = 0; i < schanceGo.Length; i++)
            {
                schanceGo[i].SetActive(false);
            }
            for (int i = 0; i < tchanceGo.Length; i++)
            {
                tchanceGo[i].SetActive(true);
            }
            SaveManager.Instance.state.coins = LevelManager.instance.coins;
            SaveManager.Instance.UpdateState();
            extraLife.SetActive(true);
            PauseManager.instance.pauseBtn.SetActive(false);
            extraLifeTimeout = ExtraLifeTimeOut();
            StartCoroutine(extraLifeTimeout);
            extraLifeFillBar.fillAmount = 1;
        }
        else
        {
            ShowGameOver();
        }
    }

    IEnumerator ExtraLifeTimeOut()
    {
        // Counts five real seconds down and mirrors the remainder in the fill bar, so 2.5 seconds
        // left gives 0.5; reaching zero shows the final screen.
        float timer = 5.0f;
        while (timer > 0)
        {
            timer -= Time.unscaledDeltaTime;
            extraLifeFillBar.fillAmount = timer / 5.0f;
            yield return null;
        }
        ShowGameOver();
    }

    public void OnClickNoThanks()
    {
        AudioManager.instance.PlayButtonClickSound();
        StopCoroutine(extraLifeTimeout);
        ShowGameOver();
    }

    public void OnClickWatchAd()
    {
        AudioManager.instance.PlayButtonClickSound();
        StopCoroutine(extraLifeTimeout);
        AdManager.instance.ChanceAd();
    }

    public void OnClickUseCoins()
    {
        AudioManager.instance.PlayButtonClickSound();
        StopCoroutine(extraLifeTimeout);
        // The price depends on which offer is showing: 500 coins for the first and 750 for the
        // second. On success, the level's coin count and label are synced to the new saved total.
        // With too few coins only a popup appears, and the countdown stays stopped.
        if (SaveManager.Instance.state.coins >= 500 && chanceCount == 1)
        {
            SaveManager.Instance.state.coins -= 500;
            SaveManager.Instance.UpdateState();
            LevelManager.instance.coins = SaveManager.Instance.state.coins;
            LevelManager.instance.coinsText.text = SaveManager.Instance.state.coins.ToString();
            OneMoreChance();
        }
        else if (SaveManager.Instance.state.coins >= 750 && chanceCount == 2)
        {
            SaveManager.Instance.state.coins -= 750;
            SaveManager.Instance.UpdateState();
            LevelManager.instance.coins = SaveManager.Instance.state.coins;
            LevelManager.instance.coinsText.text = SaveManager.Instance.state.coins.ToString();
            OneMoreChance();
        }
        else
        {
            PopupManager.instance.ShowCoinsPopup();
        }
    }

    /// <summary>
    /// Reached from the countdown or from No Thanks; the career high score is only raised, never
    /// lowered.
    /// </summary>
    void ShowGameOver()
    {
        extraLife.SetActive(false);
        PauseManager.instance.pauseBtn.SetActive(false);
        if (LevelManager.instance.score > SaveManager.Instance.state.careerHighScore)
        {
            SaveManager.Instance.state.careerHighScore = LevelManager.instance.score;
        }
        SaveManager.Instance.state.coins = LevelManager.instance.coins;
        SaveManager.Instance.state.playerLevel = LevelManager.instance.level;
        SaveManager.Instance.UpdateState();
        Time.timeScale = 1;
        inGameGo.SetActive(true);
        gameOverGo.SetActive(true);
        SetStatus();
        // saveTournament limits the submission to one per enable even if this method runs again;
        // SubmissionInfo later replaces the loading message.
        if (!saveTournament)
        {
            saveTournament = true;
            TournamentScreen.instance.TournamentSave();
            submissionText.text = LocalizationManager.submittingScoreToTournament;
            submissionLoadingGo.SetActive(true);
        }
    }

    public void SubmissionInfo(string msg)
    {
        // Without a connection, the message passed in is ignored in favor of the connect prompt.
        if (!CheckNetConn.instance.isConnected)
        {
            submissionText.text = LocalizationManager.connectToInternetToEnterTournament;
        } else
        {
            submissionText.text = msg;
        }
        submissionLoadingGo.SetActive(false);
    }

    void SetStatus () {
		statusImage.color = statusColors[0];
		statusText.text = LocalizationManager.tryAgain;
		hiScoreText.text = LocalizationManager.highscore + " " + SaveManager.Instance.state.careerHighScore;
		Leaderboard.instance.ReportScore (SaveManager.Instance.state.careerHighScore);
	}
	#region BUTTON_CLICK_METHODS
	public void OnClickHome () {
		UIManager.instance.Menu();
		AudioManager.instance.PlayButtonClickSound();
        // playCount is raised on each LevelManager enable, so the interstitial shows when that
        // count is a multiple of three.
        if (SaveManager.Instance.state.playCount % 3 == 0)
        {
            AdManager.instance.ShowInterstitialAd();
        }
    }

	public void OnClickRestart () {
        UIManager.instance.RestartNext();
        AudioManager.instance.PlayButtonClickSound();
    }

	public void OnClickShare () {
		ShareManager.instance.Share (SaveManager.Instance.state.careerHighScore);
		AudioManager.instance.PlayButtonClickSound();

		Analytics.instance.UpdateEvent ("Share");
	}

	public void OnClickLeaderboard () {
		Leaderboard.instance.ShowLeaderboard ();
		AudioManager.instance.PlayButtonClickSound();

		Analytics.instance.UpdateEvent ("Leaderboard");
	}

    public void OneMoreChance()
    {
        StartCoroutine(OnOneMoreChanceCo());
    }
    IEnumerator OnOneMoreChanceCo()
    {
        PopupManager.instance.ShowInfoPopup(LocalizationManager.oneMoreChanceTitle, LocalizationManager.oneMoreChanceDescription);
        // Time is stopped, but yield null still resumes each frame, so the respawn waits only
        // until the info popup is closed.
        while (PopupManager.instance.infoPopup.activeInHierarchy)
        {
            yield return null;
        }
        extraLife.SetActive(false);
        PauseManager.instance.pauseBtn.SetActive(true);
        // Raising chanceCount moves the next death to the second offer, or past both offers after
        // the second continue.
        chanceCount++;
        Player.instance.DestroyGo();
        PlatformGenerator.instance.Init();
        // The player respawns at z = 20 on a reset platform chain.
        PlayerManager.instance.SpawnPlayer(new Vector3(0,0,20));
        BGScroller.instance.Initialize();
        gameOverGo.SetActive(false);
        if (SaveManager.Instance.state.soundOn)
        {
            AudioManager.instance.music.volume = 1;
        }
        else
        {
            AudioManager.instance.music.volume = 0;
        }
        // Resumes at the speed LevelManager had reached rather than at 1.
        Time.timeScale = LevelManager.instance.timeScale;
    }
    #endregion

}
