/*
 * Runs Google Mobile Ads banner, interstitial and rewarded-video ads, reading IDs, banner settings
 * and flags from the DMAD.Instance singleton and writing load state back to it. Awake initializes
 * the SDK, attaches the rewarded-video handlers once and preloads both full-screen formats. The
 * banner is built on demand by LoadBanner or ShowBanner and torn down by HideBanner. Close
 * handlers request a new interstitial or rewarded video after each one is shown. The Show methods
 * return false and start a new load when nothing is ready.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class Ads_Admob_Script : MonoBehaviour
{
    /// <summary>
    /// Null whenever no banner exists; ShowBanner relies on that to decide whether to build one.
    /// </summary>
    private BannerView bannerView;

    private InterstitialAd interstitial;
    private InterstitialAd interstitialDirect;

    /// <summary>
    /// The SDK hands out a shared instance, so its handlers are attached once here and serve every
    /// later load.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;

    private bool isBannerShowed;

    private void Awake()
    {
        initializeAds();
    }

    private void initializeAds()
    {
        // Asks the SDK to pause the Unity app on iOS while a full-screen ad is on screen.
        MobileAds.SetiOSAppPauseOnBackground(true);

        MobileAds.Initialize(DMAD.Instance.GP_AppId);

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // Both full-screen formats are requested at startup so they can be ready before the first
        // Show call.
        LoadInterstitial();
        LoadRewardBasedVideo();
    }

    public void LoadBanner()
    {
        // Any existing banner is destroyed first, so repeated calls replace the banner instead of
        // stacking them.
        HideBanner();

        // With an empty banner ID or ads hidden, nothing is built and bannerView stays null after
        // the HideBanner call above.
        if (DMAD.Instance.gPBannerID != string.Empty && !DMAD.Instance.isHideAds)
        {
            // The configured BannerType only picks the AdSize; the ID and position are the same in
            // every case.
            switch (DMAD.Instance.BannerType)
            {
                case BannerType.BANNER:
                    bannerView = new BannerView(DMAD.Instance.gPBannerID, AdSize.Banner, DMAD.Instance.bannerPosition);
                    break;
                case BannerType.IAB_BANNER:
                    bannerView = new BannerView(DMAD.Instance.gPBannerID, AdSize.IABBanner, DMAD.Instance.bannerPosition);
                    break;
                case BannerType.LEADERBOARD:
                    bannerView = new BannerView(DMAD.Instance.gPBannerID, AdSize.Leaderboard, DMAD.Instance.bannerPosition);
                    break;
                case BannerType.MEDIUM_RECTANGLE:
                    bannerView = new BannerView(DMAD.Instance.gPBannerID, AdSize.MediumRectangle, DMAD.Instance.bannerPosition);
                    break;
                case BannerType.SMART_BANNER:
                    bannerView = new BannerView(DMAD.Instance.gPBannerID, AdSize.SmartBanner, DMAD.Instance.bannerPosition);
                    break;
            }

            // Handlers are attached to each newly built BannerView, since every load creates a new
            // object.
            bannerView.OnAdLoaded += HandleAdLoaded;
            bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
            bannerView.OnAdOpening += HandleAdOpened;
            bannerView.OnAdClosed += HandleAdClosed;
            bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

            // HandleAdLoaded or HandleAdFailedToLoad later sets DMAD.Instance.isBannerLoaded from
            // the result of this request.
            bannerView.LoadAd(createAdRequest());
        }
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            // Clearing the field lets ShowBanner treat the banner as absent and rebuild it.
            bannerView = null;
        }
    }

    public void ShowBanner()
    {
        // An existing banner, loaded or not, is left untouched; only a missing one is built.
        if (bannerView == null)
        {
            LoadBanner();
        }
    }

    private void LoadInterstitial()
    {
        // The previous interstitial is destroyed before a new one is built, so each call yields a
        // fresh object and request.
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;

            if (DMAD.Instance.isLog)
                DMAD.Instance.AM_Status.text = "interstitial.Destroy";
        }

        // With an empty ID the field stays null, and ShowInterstitial then returns false without
        // loading.
        if (DMAD.Instance.gPInterstitialID != string.Empty)
        {
            interstitial = new InterstitialAd(DMAD.Instance.gPInterstitialID);

            // Called when an ad request has successfully loaded.
            interstitial.OnAdLoaded += HandleInterstitialLoaded;
            // Called when an ad request failed to load.
            interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            // Called when an ad is shown.
            interstitial.OnAdOpening += HandleInterstitialOpened;
            // Called when the ad is closed.
            interstitial.OnAdClosed += HandleInterstitialClosed;
            // Called when the ad click caused the user to leave the application.
            interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

            interstitial.LoadAd(createAdRequest());
        }
    }

    private AdRequest createAdRequest()
    {
        // Every load builds a new request, marking the simulator as a test device.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)       // Simulator.
            .Build();
    }

    private void LoadRewardBasedVideo()
    {
        // With an empty rewarded ID no request is made, so ShowRewardBasedVideo keeps returning
        // false.
        if (DMAD.Instance.gPRewardedID != string.Empty)
        {
            rewardBasedVideo.LoadAd(createAdRequest(), DMAD.Instance.gPRewardedID);
        }
    }

    // Return true means Interstitial will show successfully
    public bool ShowInterstitial()
    {
        if (interstitial != null)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                return true;
            }
            else
            {
                // When the ad is not ready, the load is restarted and the caller gets false so it
                // can try again later.
                LoadInterstitial();
                return false;
            }
        }
        return false;
    }

    public bool isRewardedVideoReady()
    {
        // Reads the SDK state directly, not DMAD.Instance.isRV_Loaded.
        return rewardBasedVideo.IsLoaded();
    }

    public bool ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            return true;
        } else
        {
            LoadRewardBasedVideo();
            return false;
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("BannerLoaded");
        DMAD.Instance.isBannerLoaded = true;
        // If banners were hidden while this one loaded, it is destroyed at once and the loaded
        // flag is cleared again.
        if (DMAD.Instance.isHideBanner)
        {
            HideBanner();
            DMAD.Instance.isBannerLoaded = false;
        }
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        DMAD.Instance.isBannerLoaded = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        // Reapplies the configured position when the banner opens, then honours a hide request as
        // in HandleAdLoaded.
        bannerView.SetPosition(DMAD.Instance.bannerPosition);
        if (DMAD.Instance.isHideBanner)
        {
            HideBanner();
            DMAD.Instance.isBannerLoaded = false;
        }
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.AM_Status.text = "HandleInterstitialLoaded";
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // A new interstitial is requested after each close, so the next ShowInterstitial can
        // succeed.
        LoadInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.AM_Status.text = "HandleRewardBasedVideoLoaded";
        // This class sets the flag to true but never clears it.
        DMAD.Instance.isRV_Loaded = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // The next rewarded video is requested after each close.
        LoadRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.AM_Status.text = "HandleRewardBasedVideoRewarded";
        // The reward is granted from the rewarded callback, separately from the close event.
        DMAD.Instance.giveRewardToUser();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }

    #endregion
}
