/*
 * Drives the main menu screen. On each enable it fills the coin and career high score texts from
 * the saved state a frame later and asks the scene colour to refresh. Its button handlers hand off
 * to the game, purchase and share singletons and play the click sound. While the menu is active it
 * holds the time scale at normal speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Controls the core menu screen and its UI functionality.
/// Handles local and in-app currency display, high score visualization, 
/// play, IAP (in-app purchase) buttons functionality
/// </summary>
public class MenuManager : MonoBehaviour
{

    #region Public Fields
    public static MenuManager instance;

    public Text coinsText;
    public Text iapCoinsText;
    public Text highscoreText;
    #endregion Public Fields

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    void OnEnable()
    {
        SetValues();
        if (SceneColor.instance != null)
        {
            SceneColor.instance.SetScene();
        }
    }

    public void SetValues()
    {
        // Unity will not start a coroutine on an inactive object, so a call made while the menu is
        // hidden does nothing.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(SetValuesCo());
        }
    }

    IEnumerator SetValuesCo()
    {
        // Waits one frame, so the texts are filled after the other objects in the scene have run
        // Start.
        yield return null;
        coinsText.text = SaveManager.Instance.state.coins.ToString();
        iapCoinsText.text = SaveManager.Instance.state.coins.ToString();

        highscoreText.text = SaveManager.Instance.state.careerHighScore.ToString();

    }

    /// <summary>
    /// Resetting the time scale every frame undoes the zero left by the pause screen once the menu
    /// is showing.
    /// </summary>
    void Update()
    {
        Time.timeScale = 1;
    }

    public void OnClickPlay()
    {
        UIManager.instance.Game();
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickBuyCoins()
    {
        IapManager.instance.OnOpen();
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickShare()
    {
        ShareManager.instance.Share(SaveManager.Instance.state.careerHighScore);
        AudioManager.instance.PlayButtonClickSound();

        Analytics.instance.UpdateEvent("Share");
    }
    #endregion Private Methods
}
