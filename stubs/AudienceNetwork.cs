// Stand-in for Facebook's Audience Network SDK: the banner, the interstitial and the rewarded
// video load by the rule of AdNetwork and call their delegates at once; showing a loaded ad calls
// (for the rewarded video, complete and) close, and leaves it unloaded.
using System;

namespace AudienceNetwork
{
    public enum AdPosition { TOP, BOTTOM }

    public enum AdSize { BANNER_HEIGHT_50 }

    public static class AudienceNetworkAds
    {
        public static void Initialize() { }
    }

    public sealed class AdView : IDisposable
    {
        readonly string placementId;
        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;

        public AdView(string placementId, AdSize size) { this.placementId = placementId; }

        public void LoadAd()
        {
            if (AdNetwork.Loads(placementId))
                AdViewDidLoad?.Invoke();
            else
                AdViewDidFailWithError?.Invoke(AdNetwork.NoFill);
        }

        public bool Show(AdPosition position) => true;
        public void Dispose() { }
    }

    public sealed class InterstitialAd : IDisposable
    {
        readonly string placementId;
        bool loaded;
        public Action InterstitialAdDidLoad, InterstitialAdDidClose;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) { this.placementId = placementId; }

        public void LoadAd()
        {
            loaded = AdNetwork.Loads(placementId);
            if (loaded)
                InterstitialAdDidLoad?.Invoke();
            else
                InterstitialAdDidFailWithError?.Invoke(AdNetwork.NoFill);
        }

        public bool IsValid() => loaded;

        public bool Show()
        {
            if (!loaded)
                return false;
            loaded = false;
            InterstitialAdDidClose?.Invoke();
            return true;
        }

        public void Dispose() => loaded = false;
    }

    public sealed class RewardedVideoAd : IDisposable
    {
        readonly string placementId;
        bool loaded;
        public Action RewardedVideoAdDidLoad, RewardedVideoAdComplete, RewardedVideoAdDidClose;
        public Action<string> RewardedVideoAdDidFailWithError;

        public RewardedVideoAd(string placementId) { this.placementId = placementId; }

        public void LoadAd()
        {
            loaded = AdNetwork.Loads(placementId);
            if (loaded)
                RewardedVideoAdDidLoad?.Invoke();
            else
                RewardedVideoAdDidFailWithError?.Invoke(AdNetwork.NoFill);
        }

        public bool IsValid() => loaded;

        public bool Show()
        {
            if (!loaded)
                return false;
            loaded = false;
            RewardedVideoAdComplete?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
            return true;
        }

        public void Dispose() => loaded = false;
    }
}
