/*
 * Runs the settings panel: it opens and closes the options and tutorial views, replays or shows
 * the tutorial, opens external links and toggles sound. The saved soundOn flag sets both the sound
 * button sprite and the music volume, and CheckSound applies them a frame after each enable or
 * toggle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    public GameObject optionsPanel;
    public GameObject tutorialPanel;

    public Image soundBtnImg;

    public Sprite[] soundBtnSprites;
    
    void OnEnable()
    {
        optionsPanel.SetActive(false);
        tutorialPanel.SetActive(false);

        StartCoroutine(CheckSound());
    }

    public void OnClickOptions()
    {
        optionsPanel.SetActive(true);
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickOptionsClose()
    {
        optionsPanel.SetActive(false);
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickTutorial()
    {
        PopupManager.instance.ShowTutorialPopup();
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnCloseTutorialPopup()
    {
        PopupManager.instance.ClosePopUp();
        AudioManager.instance.PlayButtonClickSound();
    }

    /// <summary>
    /// Clears the tutorial flag, marks the replay as coming from settings and saves, then reloads
    /// the current scene so the tutorial managers read the new flags when they are enabled; the
    /// in-game one shows its skip button because fromSettings is set.
    /// </summary>
    public void OnClickTutorialReplay()
    {
        SaveManager.Instance.state.tutorialScreen = false;
        SaveManager.Instance.state.fromSettings = true;
        SaveManager.Instance.UpdateState();
        AudioManager.instance.PlayButtonClickSound();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
    public void OnClickTutorialClose()
    {
        tutorialPanel.SetActive(false);
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ridegame");
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickContact()
    {
        Application.OpenURL("mailto:contact@studio.example");
        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickSound()
    {
        // The flag is flipped and saved before CheckSound runs, so the button and the volume
        // follow the saved value.
        SaveManager.Instance.state.soundOn = !SaveManager.Instance.state.soundOn;
        SaveManager.Instance.UpdateState();
        AudioManager.instance.PlayButtonClickSound();
        StartCoroutine(CheckSound());
    }

    IEnumerator CheckSound()
    {
        yield return null;
        if (SaveManager.Instance.state.soundOn)
        {
            // Index 1 is the sound-on sprite and index 0 the sound-off sprite, so soundBtnSprites
            // needs at least two entries.
            soundBtnImg.sprite = soundBtnSprites[1];
          
            AudioManager.instance.music.volume = 1f;     
        }
        else
        {
            soundBtnImg.sprite = soundBtnSprites[0];
          
            AudioManager.instance.music.volume = 0f;
        }
    }
}
