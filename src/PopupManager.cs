/*
 * Opens the coin, info and tutorial popups on request and closes all three together. Every popup
 * starts hidden once Start runs, and only closing plays the click sound itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles the game popup windows and its functionalities 
/// it shows and closes the popup whenever interacted with buttons clicks 
/// </summary>
public class PopupManager : MonoBehaviour
{
    #region Public Fields
    public static PopupManager instance;

    public GameObject coinsPopup;
    public GameObject infoPopup;
    public Text infoTitleText;
    public Text infoDescriptionText;
    public GameObject tutorialPopup;
    #endregion Public Fields

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        coinsPopup.SetActive(false);
        infoPopup.SetActive(false);
        tutorialPopup.SetActive(false);
    }

    public void ShowCoinsPopup()
    {
        coinsPopup.SetActive(true);
    }

    /// <summary>
    /// One popup and its two text fields serve every message, so each call overwrites the previous
    /// title and body.
    /// </summary>
    public void ShowInfoPopup(string title, string info)
    {
        infoPopup.SetActive(true);
        infoTitleText.text = title;
        infoDescriptionText.text = info;
    }

    public void ShowTutorialPopup()
    {
        tutorialPopup.SetActive(true);
    }

    /// <summary>
    /// Hides all three popups regardless of which one is open, so one close button works for any of
    /// them.
    /// </summary>
    public void ClosePopUp()
    {
        coinsPopup.SetActive(false);
        infoPopup.SetActive(false);
        tutorialPopup.SetActive(false);

        AudioManager.instance.PlayButtonClickSound();
    }
    #endregion Private Methods
}
