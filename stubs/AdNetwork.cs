// The one rule all the ad-network stand-ins share (Google Mobile Ads, AppLovin, IronSource, Unity
// Ads, Chartboost, Audience Network): an ad loads at once when the app is online and its id, where
// it has one, is not empty; offline or without an id its load fails. No ad is ever fetched.
using UnityEngine;

internal static class AdNetwork
{
    internal const string NoFill = "no fill: offline or no ad unit id";

    internal static bool Loads(string id) =>
        Application.internetReachability != NetworkReachability.NotReachable && !string.IsNullOrEmpty(id);
}
