using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tournament's lists. TournamentSave sends the career high score to the tournament server and
/// keeps the global ranking it answers with.
/// </summary>
public class TournamentScreen : MonoBehaviour
{
    public static TournamentScreen instance;

    public GameObject globalLeaderboard;
    public GameObject countryLeaderboard;
    public List<string> globalPlayers = new List<string>();
    public List<string> countryPlayers = new List<string>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A player without an id gets a new one, saved. The server answers on a later frame, and the
    /// result goes to GameOver.SubmissionInfo.
    /// </summary>
    public void TournamentSave()
    {
        StartCoroutine(TournamentSaveCo());
    }

    IEnumerator TournamentSaveCo()
    {
        yield return null;
        if (!CheckNetConn.instance.isConnected)
        {
            GameOver.instance.SubmissionInfo(LocalizationManager.errorSubmittingScore);
            yield break;
        }
        if (string.IsNullOrEmpty(SaveManager.Instance.state.playerID))
        {
            SaveManager.Instance.state.playerID = System.Guid.NewGuid().ToString("N");
            SaveManager.Instance.UpdateState();
        }
        List<string> ranking = TournamentServer.Submit(SaveManager.Instance.state.playerID, SaveManager.Instance.state.careerHighScore);
        if (ranking == null)
        {
            GameOver.instance.SubmissionInfo(LocalizationManager.errorSubmittingScore);
            yield break;
        }
        globalPlayers = ranking;
        GameOver.instance.SubmissionInfo(LocalizationManager.scoreSubmittedTrackYourRankingOnMainMenu);
    }
}
