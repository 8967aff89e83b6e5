/*
 * Pauses and resumes play. Pausing swaps the pause button for the pause screen, fills in the
 * localised high score line and stops time by setting the time scale to zero. Resuming reverses
 * the swap and restores the level's own time scale rather than 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles pausing and unpausing of the game
/// by showing the pause menu and its properties
/// </summary>
public class PauseManager : MonoBehaviour
{

    #region Public Fields
    public static PauseManager instance;

    public GameObject pauseBtn;
    public GameObject pauseScreen;

    public Text highscoreText;
    #endregion Public Fields

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each enable starts in the unpaused layout, whatever state the screen was last left in.
    /// </summary>
    void OnEnable()
    {
        pauseBtn.SetActive(true);
        pauseScreen.SetActive(false);
    }

    IEnumerator ShowPauseButton()
    {
        yield return new WaitForSeconds(5f);
        pauseBtn.SetActive(true);
    }

    public void OnClickPause()
    {
        AudioManager.instance.PlayButtonClickSound();
        pauseBtn.SetActive(false);
        pauseScreen.SetActive(true);

        highscoreText.text = LocalizationManager.highscore + " " + SaveManager.Instance.state.careerHighScore;

        Time.timeScale = 0;
    }

    public void OnClickResume()
    {
        AudioManager.instance.PlayButtonClickSound();
        pauseBtn.SetActive(true);
        pauseScreen.SetActive(false);
        Time.timeScale = LevelManager.instance.timeScale;
    }
    #endregion Private Methods
}
