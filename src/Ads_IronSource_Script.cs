/*
 * Runs IronSource interstitial and rewarded video for DMAD. Awake initialises the SDK with DMAD's
 * app key, subscribes to the static IronSourceEvents and starts loading one ad of each kind. The
 * two Show methods play a ready ad and return true, or start a new load and return false, and the
 * close handlers load the next ad. Rewarded availability and completion reach DMAD.Instance
 * through isRV_Loaded and giveRewardToUser; status text goes to IS_Status while isLog is set.
 */
using UnityEngine;

/// <summary>
/// Uses IronSource for the same interstitial and rewarded ad tasks, with the app key taken from
/// DMAD.Instance.
/// </summary>
public class Ads_IronSource_Script : MonoBehaviour
{

    void Awake()
    {
        initializeAds();
    }

    #region IronSource

    private void initializeAds()
    {
        IronSource.Agent.init(DMAD.Instance.IronSource_AppKey);
        // Handlers are subscribed before the first loads are requested, so the events of those
        // loads reach them.
        RegisterCallBacks();

        IronSource.Agent.loadInterstitial();
        IronSource.Agent.loadRewardedVideo();
    }

    void RegisterCallBacks()
    {
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
    }

    // return true is Inter had been shown successfully
    public bool ShowInterstitial()
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.IS_Status.text = "IronSource ShowInterstitial";
            IronSource.Agent.showInterstitial();
            return true;
        }
        else
        {
            // Not ready: a load starts and false is returned, so a later call may find an ad.
            IronSource.Agent.loadInterstitial();
            return false;
        }
    }

    public bool isRewardedVideoReady()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    public bool ShowRewardBasedVideo()
    {
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.IS_Status.text = "IronSource ShowRewardedVideo";
            IronSource.Agent.showRewardedVideo();
            return true;
        }
        else
        {
            IronSource.Agent.loadRewardedVideo();
            return false;
        }
    }

    void InterstitialAdReadyEvent()
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.IS_Status.text = "IS InterstitialAdReady";
    }

    void InterstitialAdLoadFailedEvent(string error)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.IS_Status.text = "IS InterstitialAdLoadFailed " + error;
    }

    void InterstitialAdClosedEvent()
    {
        IronSource.Agent.loadInterstitial();
    }

    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.IS_Status.text = "IS RewardedVideoAvailable " + available;
        // Only availability turning on is recorded; an event with false leaves isRV_Loaded as it
        // was.
        if (available)
            DMAD.Instance.isRV_Loaded = true;
    }

    void RewardedVideoAdRewardedEvent()
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.IS_Status.text = "IS RewardedVideoAdRewarded";
        // The reward comes from this event, not from the close, so a video closed without the
        // rewarded event gives nothing through this script.
        DMAD.Instance.giveRewardToUser();
    }

    void RewardedVideoAdClosedEvent()
    {
        IronSource.Agent.loadRewardedVideo();
    }
    #endregion
}
