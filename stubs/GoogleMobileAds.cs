// Stand-in for the Google Mobile Ads (AdMob) SDK: banners, interstitials and the rewarded video
// load by the rule of AdNetwork and raise their callbacks at once; showing a loaded ad raises
// opening, (for the rewarded video started and rewarded,) closed, and leaves it unloaded.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public sealed class AdSize
    {
        public static readonly AdSize Banner = new AdSize(), IABBanner = new AdSize(), Leaderboard = new AdSize(),
            MediumRectangle = new AdSize(), SmartBanner = new AdSize();
    }

    public sealed class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public sealed class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public sealed class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public sealed class Reward : EventArgs
    {
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) { }
        public static void SetiOSAppPauseOnBackground(bool pause) { }
    }

    public class BannerView
    {
        readonly string adUnitId;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (AdNetwork.Loads(adUnitId))
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = AdNetwork.NoFill });
        }

        public void SetPosition(AdPosition position) { }
        public void Destroy() { }
    }

    /// <summary>What the interstitial and the rewarded video share: loading, and showing a loaded ad once.</summary>
    public abstract class FullScreenAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load(string adUnitId)
        {
            loaded = AdNetwork.Loads(adUnitId);
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = AdNetwork.NoFill });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Play();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Play() { }

        public void Destroy() => loaded = false;
    }

    public class InterstitialAd : FullScreenAd
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Load(adUnitId);
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        internal static RewardBasedVideoAd instance;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        protected override void Play()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
