using System.Collections;
using UnityEngine;

/// <summary>
/// Switches between the menu and the game screen. Each switch fades the music in.
/// </summary>
public class UIManager : MonoBehaviour
{
    #region Public Fields
    public static UIManager instance;

    public GameObject menu;
    public GameObject game;
    #endregion Public Fields

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    public void Menu()
    {
        game.SetActive(false);
        menu.SetActive(true);
        AudioManager.instance.FadeInMusic();
    }

    public void Game()
    {
        menu.SetActive(false);
        game.SetActive(true);
        AudioManager.instance.FadeInMusic();
    }

    /// <summary>
    /// Turns the game screen off, and on again the next frame, so the pooled objects of the last
    /// run see it off and free themselves, and every run script starts afresh.
    /// </summary>
    public void RestartNext()
    {
        game.SetActive(false);
        StartCoroutine(RestartCo());
    }

    IEnumerator RestartCo()
    {
        yield return null;
        game.SetActive(true);
        AudioManager.instance.FadeInMusic();
    }
    #endregion Private Methods
}
