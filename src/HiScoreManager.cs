/*
 * Places a high-score marker in the level one frame after enabling. It hides the marker when there
 * is no positive career high score or tutorialScreen is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HiScoreManager : MonoBehaviour
{
    public GameObject HiScoreGo;
    public Text hiscoreText;

    void OnEnable()
    {
        StartCoroutine(SetPosition());
    }
    IEnumerator SetPosition()
    {
        yield return null;
        if (SaveManager.Instance.state.careerHighScore <= 0 || !SaveManager.Instance.state.tutorialScreen)
        {
            HiScoreGo.SetActive(false);
        }
        else
        {
            HiScoreGo.SetActive(true);
            // Uses integer division on z: a high score of 250 gives 25*20 + 10 + 40*2 = 590.
            HiScoreGo.transform.localPosition = new Vector3(-2.5f, 0.55f, SaveManager.Instance.state.careerHighScore / 10 * 20 + 10 + 40 * (SaveManager.Instance.state.careerHighScore / 100));
            hiscoreText.text = SaveManager.Instance.state.careerHighScore.ToString();
        }
    }
}
