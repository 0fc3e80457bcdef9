/*
 * Shows Unity Ads banners, interstitials and videos, and gives rewards through either Unity Ads or
 * an AdMob rewarded video. Awake keeps the first instance across scene loads, and Start starts
 * both ad services and subscribes to the AdMob reward event. showRewardedAd stores the caller's
 * reward number in whichReward. When a rewarded ad completes, either handler writes that number
 * into the PlayerPrefs key held in dist. manageAds uses a call count kept in PlayerPrefs to decide
 * which ad to show.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Advertisements;


public class AdManager : MonoBehaviour
{

	public static AdManager Instance{ get; set; }

	RewardBasedVideoAd rewardBasedVideo;

	bool isLoaded = false;

	string appID = "YOUR_ADMOB_APP_ID";
	/// <summary>
	/// PlayerPrefs key under which manageAds keeps its call count between sessions.
	/// </summary>
	string adcounter = "kabaal";


	/// <summary>
	/// 0 grants nothing; showRewardedAd sets 1 or 2, which the reward handlers copy into the dist
	/// key.
	/// </summary>
	int whichReward = 0;

	bool didClose = false;
    string bannerPlacement = "banner";
    string bannerPlacement2 = "banner2";



    string dist = "loda_lassun";


	void Awake()
	{
		// Only the first instance is kept across scene loads; later ones return here without being
		// destroyed.
		if (Instance == null) {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		} else
			return;
	}

	public void Start()
	{

        
        // This runs even when Awake found an earlier instance, so the most recently started
        // AdManager becomes Instance.
        Instance = this;

        Advertisement.Initialize("YOUR_UNITY_GAME_ID", false);

        MobileAds.Initialize(appID);

		rewardBasedVideo = RewardBasedVideoAd.Instance;


		// AdMob rewards arrive here, while Unity Ads rewards go through HandleResult.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

    public void hideBanner()
    {
        Advertisement.Banner.Hide(false);
    }

    public void showBanner()
    {
        try
        {
            Debug.Log("BBBanner loaded");
            Advertisement.Banner.Show(bannerPlacement);
        }
        catch (Exception)
        {
            try
            {
                ShowBannerWhenReady();
            }
            catch (Exception)
            {

            }
        }
    }
    void ShowBannerWhenReady()
    {
        // Tries "banner" first, then "banner2"; if neither is ready, no banner is shown.
        if (Advertisement.IsReady("banner"))
        {
            Debug.Log("Banner ready");
            Advertisement.Banner.Show(bannerPlacement);
        }
        else
        {
            if (Advertisement.IsReady("banner2"))
            {
                Debug.Log("Banner ready");
                Advertisement.Banner.Show(bannerPlacement2);
            }
        }
    }

    public void showBanner2()
    {

        try
        {

            Advertisement.Banner.Show(bannerPlacement2);
        }
        catch (Exception)
        {
            try
            {
                ShowBannerWhenReady2();
            }
            catch (Exception)
            {

            }
        }
    }
    void ShowBannerWhenReady2()
    {
        if (Advertisement.IsReady("banner2"))
        {
            Advertisement.Banner.Show(bannerPlacement2);
        }
    }

    public void showInterstitialAdmob()
    {
        // Uses the Unity Ads "inter" placement and falls back to showVideo only when "video" is
        // ready.
        if (Advertisement.IsReady("inter"))
        {
            Advertisement.Show("inter");
        }
        else
        {
            if (Advertisement.IsReady("video"))
            {
                showVideo();
            }
        }
}

	public void manageAds(){
		// GetInt returns 0 for a missing key, so the first call shows an interstitial. Counts 0, 6
		// and 12 show interstitials, 3, 9 and 15 show videos, and other counts show nothing.
		int counter = PlayerPrefs.GetInt (adcounter);

		if (counter % 6 == 0) {
            showInterstitialAdmob();
		} 
		else if(counter % 3 == 0){
            showVideo();
		}

		Debug.Log ("Ad counter - " + counter);

		counter = counter + 1;

		PlayerPrefs.SetInt (adcounter, counter);
	}


	private void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
	{
		if (whichReward == 1) {
            PlayerPrefs.SetInt(dist, 1);
		} 
		else if (whichReward == 2) {
			PlayerPrefs.SetInt(dist, 2);
		}
	}



	public void showVideo()
	{
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
        else
        {
            if (Advertisement.IsReady("inter"))
            {
                Advertisement.Show("inter");
            }
        }

	}

	public void showRewardedAd(int num)
	{
        // Prefers the Unity Ads rewarded placement and falls back to AdMob only if its video is
        // loaded; otherwise nothing is shown.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
            }
        }
		whichReward = num;
	}
    

	private void HandleResult(ShowResult result)
	{
        // Only a finished ad grants the reward, while skipped or failed ads leave dist unchanged.
        switch (result)
        {
            case ShowResult.Finished:
                if (whichReward == 1) {
                    PlayerPrefs.SetInt(dist, 1);
                } else if (whichReward == 2) {
                    PlayerPrefs.SetInt(dist, 2);
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
	}
}
