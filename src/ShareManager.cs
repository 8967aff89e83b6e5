using UnityEngine;
using EasyMobile;

/// <summary>
/// Shares the high score with a link to the game's store page.
/// </summary>
public class ShareManager : MonoBehaviour
{
    public static ShareManager instance;

    public string storeLink = "https://play.google.com/store/apps/details?id=com.example.ridegame";

    void Awake()
    {
        instance = this;
    }

    public void Share(int score)
    {
        Sharing.ShareText(LocalizationManager.highscore + " " + score + " " + storeLink);
    }
}
