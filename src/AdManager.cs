/*
 * Shows reward and interstitial ads through the UnityAds component and grants the reward when an
 * ad finishes. A reward button stores its reward kind in adID before showing, and OnAdCompleted
 * reads it when called, so a later request overwriting adID changes what is granted. Interstitials
 * and banners are skipped once the saved removeAds flag is set; reward ads are not.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public UnityAds unityAdsScript;
    public GoogleAd googleAdScript;
    int adID;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    public void CoinsAd()
    {
        AudioManager.instance.PlayButtonClickSound();
        adID = 1;
        SelectAndShowRewardAd();
    }

    public void ChanceAd()
    {
        AudioManager.instance.PlayButtonClickSound();
        adID = 2;
        SelectAndShowRewardAd();
    }

    public void ShowInterstitialAd()
    {
        // Zero matches no case in OnAdCompleted, so a finished interstitial grants nothing.
        adID = 0;
        SelectAndShowInterstitialAd();
    }

    void SelectAndShowRewardAd()
    {
        // With no reward ad loaded, an info popup appears instead and adID keeps its new value.
        if (unityAdsScript.IsRewardAdLoaded()) unityAdsScript.ShowAd(unityAdsScript.rewardPlacementId);
        else PopupManager.instance.ShowInfoPopup(LocalizationManager.noAd, LocalizationManager.noAdInfo);
    }

    void SelectAndShowInterstitialAd()
    {
        if (SaveManager.Instance.state.removeAds) return;
        if (unityAdsScript.IsInterstitialAdLoaded()) unityAdsScript.ShowAd(unityAdsScript.interstitialPlacementId);
    }

    public void ShowBannerAd()
    {
        // As with interstitials, no banner after the no-ads purchase.
        if (SaveManager.Instance.state.removeAds) return;
        unityAdsScript.ShowBanner();
    }

    public void HideBannerAd()
    {
        unityAdsScript.HideBanner();
    }

    public void OnAdCompleted()
    {
        switch (adID)
        {
            case 1:
                Coins();
                break;
            case 2:
                Chance();
                break;
            default:
                break;
        }
    }

    void Coins()
    {
        AudioManager.instance.PlayCoolSound();
        // Popup text and coin increase both use 50, so changing the reward means editing both
        // lines.
        PopupManager.instance.ShowInfoPopup(LocalizationManager.reward, "50 " + LocalizationManager.coinsRewarded);
        SaveManager.Instance.state.coins += 50;
        SaveManager.Instance.UpdateState();
    }

    void Chance()
    {
        AudioManager.instance.PlayCoolSound();
        GameOver.instance.OneMoreChance();
    }

}
