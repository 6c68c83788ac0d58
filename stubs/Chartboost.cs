// Stand-in for the Chartboost SDK: the interstitial and the rewarded video cache by the rule of
// AdNetwork (no id: online is enough) and raise their delegates at once; showing a cached ad
// raises (for the rewarded video, completed and) dismissed, and leaves it uncached.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public enum CBImpressionError { InternetUnavailable }

    public static class Chartboost
    {
        public static Action<CBLocation> didCacheInterstitial, didDismissInterstitial, didCacheRewardedVideo, didDismissRewardedVideo;
        public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static Action<CBLocation, int> didCompleteRewardedVideo;
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), rewardedVideos = new HashSet<CBLocation>();

        public static void Create() { }

        public static void cacheInterstitial(CBLocation location) =>
            Cache(interstitials, location, didCacheInterstitial, didFailToLoadInterstitial);

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location))
                didDismissInterstitial?.Invoke(location);
        }

        public static void cacheRewardedVideo(CBLocation location) =>
            Cache(rewardedVideos, location, didCacheRewardedVideo, didFailToLoadRewardedVideo);

        public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (!rewardedVideos.Remove(location))
                return;
            didCompleteRewardedVideo?.Invoke(location, 1);
            didDismissRewardedVideo?.Invoke(location);
        }

        static void Cache(HashSet<CBLocation> cached, CBLocation location, Action<CBLocation> done, Action<CBLocation, CBImpressionError> failed)
        {
            if (AdNetwork.Loads("chartboost"))
            {
                cached.Add(location);
                done?.Invoke(location);
            }
            else
                failed?.Invoke(location, CBImpressionError.InternetUnavailable);
        }

        internal static void Reset()
        {
            interstitials.Clear();
            rewardedVideos.Clear();
            didCacheInterstitial = didDismissInterstitial = didCacheRewardedVideo = didDismissRewardedVideo = null;
            didFailToLoadInterstitial = didFailToLoadRewardedVideo = null;
            didCompleteRewardedVideo = null;
        }
    }
}
