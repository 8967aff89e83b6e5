/*
 * Wraps Unity Ads: it initializes with the Android game ID, shows video or banner placements, and
 * reports whether a placement is ready. A video is shown only if its placement is ready; otherwise
 * nothing happens and no callback fires. Only a finished video is passed on, to
 * AdManager.OnAdCompleted.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
	public static UnityAds instance;
	private string googleID = "YOUR_ANDROID_GAME_ID";
	private string iosID = "YOUR_IOS_GAME_ID";
	private string adUnitID =  string.Empty;

	[HideInInspector] public string rewardPlacementId = "rewardedVideo";
	[HideInInspector] public string interstitialPlacementId = "video";
	[HideInInspector] public string bannerPlacementId = "banner";

	void Awake()
	{
		instance = this;
	}

	void Start ()
	{
		adUnitID = googleID;

		// The second argument turns on test mode.
		Advertisement.Initialize(adUnitID, true);
	}
	
	public void ShowAd(string placementID)
	{
		ShowAdWhenReady(placementID);
	}

	public void ShowAdWhenReady(string placementID)
	{
		// An empty ID becomes null, which Unity Ads treats as the default placement.
		if(string.Equals(placementID, string.Empty))
		{
			placementID = null;
		}

		ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;
		
		if (Advertisement.IsReady(placementID)) 
		{
			Advertisement.Show(placementID, options);
		}
	}

	public void ShowBanner()
	{
		Advertisement.Banner.Show(bannerPlacementId);
	}

	public void HideBanner()
	{
		Advertisement.Banner.Hide();
	}

	public bool IsRewardAdLoaded()
    {
        if(Advertisement.IsReady(rewardPlacementId))
        {
            return true;
        }
        return false;
    }

    public bool IsInterstitialAdLoaded()
    {
        if(Advertisement.IsReady(interstitialPlacementId))
        {
            return true;
        }
        return false;
    }
	
	#region Callback Handler

	void AdCallbackHandler(ShowResult result)
    {
        switch(result)        
        {                            
            // Only a fully watched ad is reported. Skipped and failed results are ignored.
            case ShowResult.Finished:
            	AdManager.instance.OnAdCompleted();
                break;
                
            case ShowResult.Skipped:
            	break;
                
            case ShowResult.Failed:
                break;
        }
    }
    
	#endregion
}
