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

    /// <summary>What the interstitial and the rewarded video share: loading, and showing a loaded ad once.</summary>
    public abstract class FullScreenAd : IDisposable
    {
        readonly string placementId;
        bool loaded;

        protected FullScreenAd(string placementId) { this.placementId = placementId; }

        public void LoadAd()
        {
            loaded = AdNetwork.Loads(placementId);
            if (loaded)
                DidLoad();
            else
                DidFail(AdNetwork.NoFill);
        }

        public bool IsValid() => loaded;

        public bool Show()
        {
            if (!loaded)
                return false;
            loaded = false;
            Play();
            return true;
        }

        public void Dispose() => loaded = false;

        protected abstract void DidLoad();
        protected abstract void DidFail(string error);
        protected abstract void Play();
    }

    public sealed class InterstitialAd : FullScreenAd
    {
        public Action InterstitialAdDidLoad, InterstitialAdDidClose;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) : base(placementId) { }

        protected override void DidLoad() => InterstitialAdDidLoad?.Invoke();
        protected override void DidFail(string error) => InterstitialAdDidFailWithError?.Invoke(error);
        protected override void Play() => InterstitialAdDidClose?.Invoke();
    }

    public sealed class RewardedVideoAd : FullScreenAd
    {
        public Action RewardedVideoAdDidLoad, RewardedVideoAdComplete, RewardedVideoAdDidClose;
        public Action<string> RewardedVideoAdDidFailWithError;

        public RewardedVideoAd(string placementId) : base(placementId) { }

        protected override void DidLoad() => RewardedVideoAdDidLoad?.Invoke();
        protected override void DidFail(string error) => RewardedVideoAdDidFailWithError?.Invoke(error);

        protected override void Play()
        {
            RewardedVideoAdComplete?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
        }
    }
}
