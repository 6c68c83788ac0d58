/*
 * Runs Audience Network's banner, interstitial and rewarded video for DMAD. Awake initialises the
 * SDK and loads one interstitial and one rewarded video; the banner loads only when LoadBanner is
 * called. Each load disposes the previous ad object before making a new one, and each close
 * callback is the load method itself, so closing an ad requests the next. Outcomes reach
 * DMAD.Instance through isBannerLoaded, isRV_Loaded and giveRewardToUser, with status text in
 * FB_Status while isLog is set.
 */
using AudienceNetwork;
using UnityEngine;

/// <summary>
/// Uses Facebook's Audience Network for the banner and the same interstitial and rewarded ad tasks,
/// with the placement IDs taken from DMAD.Instance.
/// </summary>
public class Ads_Facebook_Script : MonoBehaviour
{
    private AdView adView;
    private InterstitialAd interstitialAd;
    private RewardedVideoAd rewardedVideoAd;

    void Awake()
    {
        initializeAds();
    }

    #region AudienceNetwork

    private void initializeAds()
    {
        AudienceNetworkAds.Initialize();

        LoadInterstitial();
        LoadRewardBasedVideo();
    }

    /// <summary>
    /// Any banner there is goes first; a banner whose load finishes after hiding was requested is
    /// destroyed at once, as the Admob script does.
    /// </summary>
    public void LoadBanner()
    {
        HideBanner();
        // A 50-point-high banner for the placement ID held in DMAD.
        adView = new AdView(DMAD.Instance.FB_BannerID, AdSize.BANNER_HEIGHT_50);
        adView.AdViewDidLoad = HandleBannerLoaded;
        adView.AdViewDidFailWithError = delegate (string error)
        {
            DMAD.Instance.isBannerLoaded = false;
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB Banner failed " + error;
        };
        adView.LoadAd();
    }

    void HandleBannerLoaded()
    {
        // The flag goes true and straight back to false if hiding was asked for, so it stays true
        // only for a banner that is shown; with isHideBanner set when the load finishes, the new
        // banner is disposed and the flag ends false.
        DMAD.Instance.isBannerLoaded = true;
        if (DMAD.Instance.isHideBanner)
        {
            HideBanner();
            DMAD.Instance.isBannerLoaded = false;
        }
        else
        {
            adView.Show(DMAD.Instance.FBbannerPosition);
        }
    }

    public void HideBanner()
    {
        // With no banner it does nothing, which lets LoadBanner call it first every time.
        if (adView != null)
        {
            adView.Dispose();
            adView = null;
        }
    }

    private void LoadInterstitial()
    {
        // The old ad object is disposed before the field is replaced.
        if (interstitialAd != null)
            interstitialAd.Dispose();
        interstitialAd = new InterstitialAd(DMAD.Instance.FB_InterstitialID);
        interstitialAd.InterstitialAdDidLoad = delegate
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB InterstitialAdDidLoad";
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB Interstitial failed " + error;
        };
        // Every new interstitial gets this method as its close callback, so each close starts the
        // next load.
        interstitialAd.InterstitialAdDidClose = LoadInterstitial;
        interstitialAd.LoadAd();
    }

    private void LoadRewardBasedVideo()
    {
        if (rewardedVideoAd != null)
            rewardedVideoAd.Dispose();
        rewardedVideoAd = new RewardedVideoAd(DMAD.Instance.FB_RewardedID);
        rewardedVideoAd.RewardedVideoAdDidLoad = delegate
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB RewardedVideoAdDidLoad";
            DMAD.Instance.isRV_Loaded = true;
        };
        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB RewardedVideo failed " + error;
        };
        rewardedVideoAd.RewardedVideoAdComplete = delegate
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB RewardedVideoAdComplete";
            // The reward is given on completion, before the close callback loads the next video.
            DMAD.Instance.giveRewardToUser();
        };
        rewardedVideoAd.RewardedVideoAdDidClose = LoadRewardBasedVideo;
        rewardedVideoAd.LoadAd();
    }

    // return true is Inter had been shown successfully
    public bool ShowInterstitial()
    {
        // An ad that is not ready is not shown; a fresh load starts instead and false is returned.
        if (interstitialAd.IsValid())
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB ShowInterstitial";
            interstitialAd.Show();
            return true;
        }
        else
        {
            LoadInterstitial();
            return false;
        }
    }

    public bool isRewardedVideoReady()
    {
        return rewardedVideoAd.IsValid();
    }

    public bool ShowRewardBasedVideo()
    {
        if (rewardedVideoAd.IsValid())
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.FB_Status.text = "FB ShowRewardedVideo";
            rewardedVideoAd.Show();
            return true;
        }
        else
        {
            LoadRewardBasedVideo();
            return false;
        }
    }
    #endregion
}
