/*
 * Scrolls a leaderboard ScrollRect vertically from drag input on a touch field, starting at the
 * top.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldUIScroll : MonoBehaviour
{
    public ScrollRect scrollRect;
    public TouchField touchField;
    public float sensitivity = 100f;
    // Start is called before the first frame update
    void Start()
    {
        scrollRect.verticalNormalizedPosition = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        // Sensitivity scales with the shown list: 50 players gives 2000, so a drag of 100 moves
        // the normalized position by 0.05.
        if(TournamentScreen.instance.globalLeaderboard.activeInHierarchy)
        {
            sensitivity = TournamentScreen.instance.globalPlayers.Count * 40;
        }
        else if (TournamentScreen.instance.countryLeaderboard.activeInHierarchy)
        {
            sensitivity = TournamentScreen.instance.countryPlayers.Count * 40;
        }
         

        // The positive check skips scrolling when the list is empty, which avoids division by
        // zero.
        if (touchField.Pressed && sensitivity > 0)
        {
            scrollRect.verticalNormalizedPosition += -touchField.TouchDist.y / sensitivity;
        }
    }
}
