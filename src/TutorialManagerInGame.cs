/*
 * Sets up the in-game HUD for normal or tutorial play. Each enable hides the info labels and the
 * skip button and stops the pulse on the coin and score objects. A frame later it reads the saved
 * flags: a finished tutorial shows the normal objects, coins, pause and score. An unfinished one
 * hides all of them and shows skip only when the tutorial was replayed from settings. Skip marks
 * the tutorial finished, saves and reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This class is responsible for managing and switching nonTutorial
/// and tutorial game objects. Switching between pause,coins,score,and skip buttons. 
/// </summary>
public class TutorialManagerInGame : MonoBehaviour
{

    #region Public Fields
    public static TutorialManagerInGame instance;

    public GameObject[] nonTutorialGos;

    public GameObject coins;
    public GameObject coinsInfo;
    public GameObject pause;
    public GameObject score;
    public GameObject scoreInfo;
    public GameObject skip;
    #endregion Public Fields

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        coinsInfo.SetActive(false);
        scoreInfo.SetActive(false);

        // Both coins and score must carry a PulsateGameObj component, or GetComponent returns null
        // here.
        coins.GetComponent<PulsateGameObj>().enabled = false;
        score.GetComponent<PulsateGameObj>().enabled = false;

        skip.SetActive(false);

        StartCoroutine(CheckTutorialGo());
    }

    IEnumerator CheckTutorialGo()
    {
        yield return null;
        if (SaveManager.Instance.state.tutorialScreen == true)
        {
            for (int i = 0; i < nonTutorialGos.Length; i++)
            {
                nonTutorialGos[i].SetActive(true);
            }

            coins.SetActive(true);
            pause.SetActive(true);
            score.SetActive(true);
        }
        else
        {
            for (int i = 0; i < nonTutorialGos.Length; i++)
            {
                nonTutorialGos[i].SetActive(false);
            }

            coins.SetActive(false);
            pause.SetActive(false);
            score.SetActive(false);

            if (SaveManager.Instance.state.fromSettings == true)
            {
                skip.SetActive(true);
            }
        }
    }

    public void Skip()
    {
        SaveManager.Instance.state.tutorialScreen = true;
        SaveManager.Instance.UpdateState();
        AudioManager.instance.PlayButtonClickSound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    #endregion Private Methods
}
