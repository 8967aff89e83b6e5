using UnityEngine;

/// <summary>
/// Signs in to the platform's leaderboard service, reports the high score and shows the board.
/// </summary>
public class Leaderboard : MonoBehaviour
{
    public static Leaderboard instance;

    public string leaderboardId = "highscore";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Social.localUser.Authenticate((bool success) => { });
    }

    /// <summary>
    /// Reports only when signed in.
    /// </summary>
    public void ReportScore(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardId, (bool success) => { });
        }
    }

    /// <summary>
    /// Signs in first if needed.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }
}
