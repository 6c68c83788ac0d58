/*
 * Drives Chartboost's interstitial and rewarded video for DMAD. Awake creates the SDK, subscribes
 * the event handlers and starts caching one ad of each kind. The two Show methods play a cached ad
 * and return true, or ask for a new cache and return false, and each dismiss handler caches the
 * next ad. Results flow back through DMAD.Instance: a cached rewarded video sets isRV_Loaded, a
 * completed one calls giveRewardToUser, and status text goes to CB_Status only while isLog is set.
 */
using ChartboostSDK;
using UnityEngine;

/// <summary>
/// Uses Chartboost for the same interstitial and rewarded ad tasks at the default location.
/// </summary>
public class Ads_Chartboost_Script : MonoBehaviour
{

    void Awake()
    {
        initializeAds();
    }

    #region Chartboost

    private void initializeAds()
    {
        // Handlers are subscribed before the first cache requests, so the events those requests
        // raise find them.
        Chartboost.Create();
        RegisterCallBacks();

        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    void RegisterCallBacks()
    {
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        // Both ad kinds share one failure handler, so the status line shows the error but not
        // which kind of ad failed.
        Chartboost.didFailToLoadInterstitial += didFailToLoad;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoad;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
    }

    // return true is Inter had been shown successfully
    public bool ShowInterstitial()
    {
        // True means a show was requested, not that the ad was seen; on false a cache request has
        // started, so a later call can succeed.
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.CB_Status.text = "Chartboost ShowInterstitial";
            Chartboost.showInterstitial(CBLocation.Default);
            return true;
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
            return false;
        }
    }

    public bool isRewardedVideoReady()
    {
        return Chartboost.hasRewardedVideo(CBLocation.Default);
    }

    public bool ShowRewardBasedVideo()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.CB_Status.text = "Chartboost ShowRewardedVideo";
            Chartboost.showRewardedVideo(CBLocation.Default);
            return true;
        }
        else
        {
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            return false;
        }
    }

    void didCacheInterstitial(CBLocation location)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.CB_Status.text = "CB didCacheInterstitial";
    }

    void didFailToLoad(CBLocation location, CBImpressionError error)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.CB_Status.text = "CB didFailToLoad " + error;
    }

    void didDismissInterstitial(CBLocation location)
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    void didCacheRewardedVideo(CBLocation location)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.CB_Status.text = "CB didCacheRewardedVideo";
        // This script only ever sets the flag to true; nothing here clears it.
        DMAD.Instance.isRV_Loaded = true;
    }

    /// <summary>
    /// The reward count Chartboost passes in is not read; what the user gets is decided by
    /// giveRewardToUser.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.CB_Status.text = "CB didCompleteRewardedVideo";
        DMAD.Instance.giveRewardToUser();
    }

    void didDismissRewardedVideo(CBLocation location)
    {
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }
    #endregion
}
