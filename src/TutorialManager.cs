/*
 * Shows either the normal set or the tutorial set of objects, based on the saved tutorialScreen
 * flag that it checks one frame after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class is responsible for managing and switching nonTutorial and tutorial game objects.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    #region Public Fields
    public GameObject[] nonTutorialGos;
    public GameObject[] tutorialGos;
    #endregion Public Fields

    #region Private Methods
    void OnEnable()
    {
        StartCoroutine(CheckTutorialGo());
    }

    /// <summary>
    /// An object listed in both arrays ends in the state the tutorialGos loop gives it, because
    /// that loop runs second.
    /// </summary>
    IEnumerator CheckTutorialGo()
    {
        yield return null;
        // True shows the normal objects; Skip sets this flag, and a replay from settings clears
        // it.
        if (SaveManager.Instance.state.tutorialScreen == true)
        {
            for (int i = 0; i < nonTutorialGos.Length; i++)
            {
                nonTutorialGos[i].SetActive(true);
            }

            for (int i = 0; i < tutorialGos.Length; i++)
            {
                tutorialGos[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < nonTutorialGos.Length; i++)
            {
                nonTutorialGos[i].SetActive(false);
            }

            for (int i = 0; i < tutorialGos.Length; i++)
            {
                tutorialGos[i].SetActive(true);
            }
        }
    }
    #endregion Private Methods
}
