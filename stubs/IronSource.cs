// Stand-in for the IronSource SDK: the interstitial and the rewarded video load by the rule of
// AdNetwork (the app key is the id) and raise their callbacks at once; showing a loaded ad raises
// (for the rewarded video, rewarded and) closed, and leaves it unloaded.
using System;

public class IronSource
{
    public static IronSource Agent { get; private set; } = new IronSource();
    string appKey;
    bool interstitial, rewardedVideo;

    public void init(string appKey) => this.appKey = appKey;

    public void loadInterstitial()
    {
        interstitial = AdNetwork.Loads(appKey);
        if (interstitial)
            IronSourceEvents.onInterstitialAdReadyEvent?.Invoke();
        else
            IronSourceEvents.onInterstitialAdLoadFailedEvent?.Invoke(AdNetwork.NoFill);
    }

    public bool isInterstitialReady() => interstitial;

    public void showInterstitial()
    {
        if (!interstitial)
            return;
        interstitial = false;
        IronSourceEvents.onInterstitialAdClosedEvent?.Invoke();
    }

    public void loadRewardedVideo()
    {
        rewardedVideo = AdNetwork.Loads(appKey);
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent?.Invoke(rewardedVideo);
    }

    public bool isRewardedVideoAvailable() => rewardedVideo;

    public void showRewardedVideo()
    {
        if (!rewardedVideo)
            return;
        rewardedVideo = false;
        IronSourceEvents.onRewardedVideoAdRewardedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void Reset()
    {
        Agent = new IronSource();
        IronSourceEvents.onInterstitialAdReadyEvent = IronSourceEvents.onInterstitialAdClosedEvent = null;
        IronSourceEvents.onRewardedVideoAdRewardedEvent = IronSourceEvents.onRewardedVideoAdClosedEvent = null;
        IronSourceEvents.onInterstitialAdLoadFailedEvent = null;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent = null;
    }
}

public static class IronSourceEvents
{
    public static Action onInterstitialAdReadyEvent, onInterstitialAdClosedEvent, onRewardedVideoAdRewardedEvent, onRewardedVideoAdClosedEvent;
    public static Action<string> onInterstitialAdLoadFailedEvent;
    public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
}
