// Stand-in for the AppLovin SDK: zones load by the rule of AdNetwork, and every event reaches the
// listener object as a string through SendMessage to onAppLovinEventReceived.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static readonly HashSet<string> loaded = new HashSet<string>();

    public static void InitializeSdk() { }

    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;

    public static void PreloadInterstitial(string zoneId) => Load(zoneId, "LOADEDINTER", "LOADINTERFAILED");

    public static void LoadRewardedInterstitial(string zoneId) => Load(zoneId, "LOADEDREWARDED", "LOADREWARDEDFAILED");

    public static bool HasPreloadedInterstitial(string zoneId) => loaded.Contains(zoneId);

    public static void ShowInterstitialForZoneId(string zoneId) => Show(zoneId, "DISPLAYEDINTER", "HIDDENINTER");

    public static void ShowRewardedInterstitialForZoneId(string zoneId) =>
        Show(zoneId, "DISPLAYEDREWARDED", "REWARDAPPROVEDINFO", "HIDDENREWARDED");

    static void Load(string zoneId, string loadedEvent, string failedEvent)
    {
        bool loads = AdNetwork.Loads(zoneId);
        if (loads)
            loaded.Add(zoneId);
        Send(loads ? loadedEvent : failedEvent);
    }

    static void Show(string zoneId, params string[] events)
    {
        if (loaded.Remove(zoneId))
            foreach (string ev in events)
                Send(ev);
    }

    static void Send(string ev) => GameObject.Find(listener ?? "")?.SendMessage("onAppLovinEventReceived", ev);

    internal static void Reset()
    {
        listener = null;
        loaded.Clear();
    }
}
