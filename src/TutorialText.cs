using UnityEngine;

/// <summary>
/// This class holds the number of a tutorial step (1 by default)
/// and shows or hides the text object that belongs to it.
/// </summary>
public class TutorialText : MonoBehaviour
{
    #region Public Fields
    /// <summary>
    /// tutorialNo defaults to 1 and is not read by this class.
    /// </summary>
    public GameObject textGo;
    public int tutorialNo = 1;
    #endregion Public Fields

    #region Private Methods
    /// <summary>
    /// The step text is hidden on every enable until ShowTutorial is called.
    /// </summary>
    void OnEnable()
    {
        textGo.SetActive(false);
    }

    public void ShowTutorial()
    {
        textGo.SetActive(true);
    }

    public void HideTutorial()
    {
        textGo.SetActive(false);
    }
    #endregion Private Methods
}
