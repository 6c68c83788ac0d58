/*
 * Runs AppLovin interstitial and rewarded ads for the zone IDs stored on DMAD.Instance. Awake
 * initializes the SDK, registers the listener under the name "applovin" and preloads both ads.
 * Each Show method displays a preloaded ad or else starts a load and returns false.
 * onAppLovinEventReceived matches event strings by substring to reload after an ad is hidden, log
 * status, mark rewarded video as loaded and grant rewards.
 */
using UnityEngine;

public class Ads_Applovin_Script : MonoBehaviour
{

    void Awake()
    {
        initializeAds();
    }

    #region AppLovin

    private void initializeAds()
    {
        AppLovin.InitializeSdk ();
        RegisterCallBacks();

        LoadInterstitial();
        LoadRewardBasedVideo();
    }

    void RegisterCallBacks()
    {
        AppLovin.SetUnityAdListener ("applovin");
    }

    private void LoadInterstitial()
    {
        AppLovin.PreloadInterstitial(DMAD.Instance.Applovin_InterID);
    }

    private void LoadRewardBasedVideo()
    {
        AppLovin.LoadRewardedInterstitial(DMAD.Instance.Applovin_RewID);
    }

    // return true is Inter had been shown successfully
    public bool ShowInterstitial()
    {
        // A missing preload starts a new one and returns false, so the caller can retry later.
        if (AppLovin.HasPreloadedInterstitial(DMAD.Instance.Applovin_InterID))
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.AL_Status.text = "AppLovin ShowInterstitial";
            AppLovin.ShowInterstitialForZoneId(DMAD.Instance.Applovin_InterID);
            return true;
        }
        else
        {
            LoadInterstitial();
            return false;
        }
    }

    public bool isRewardedVideoReady()
    {
        return AppLovin.HasPreloadedInterstitial(DMAD.Instance.Applovin_RewID);
    }

    public bool ShowRewardBasedVideo()
    {
        if (AppLovin.HasPreloadedInterstitial(DMAD.Instance.Applovin_RewID))
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.AL_Status.text = "AppLovin ShowInterstitial";
            AppLovin.ShowRewardedInterstitialForZoneId(DMAD.Instance.Applovin_RewID);
            return true;
        }
        else {
            LoadRewardBasedVideo();
            return false;
        }
    }

    /// <summary>
    /// Events are matched by substring, so one string may match any branch whose text it contains.
    /// </summary>
    private void onAppLovinEventReceived( string ev )
    { 
        if ( ev.Contains("DISPLAYEDINTER") ) {

        }
        else if ( ev.Contains("HIDDENINTER") ) {
            LoadInterstitial();
        }
        else if ( ev.Contains("LOADEDINTER") )
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.AL_Status.text = "AL" + ev;
        }
        else if ( ev.Equals("LOADINTERFAILED") )
        {

        }

        // This chain is separate from the interstitial chain above, so every event is checked
        // against both groups.
        if ( ev.Contains( "REWARDAPPROVEDINFO" ) ) {
            if (DMAD.Instance.isLog)
                DMAD.Instance.AL_Status.text = ev;
            DMAD.Instance.giveRewardToUser();
        }else
        if ( ev.Contains("LOADEDREWARDED") ) { 
            if (DMAD.Instance.isLog)
                DMAD.Instance.AL_Status.text = "AL" + ev;
            DMAD.Instance.isRV_Loaded = true;
        }
        else
        if ( ev.Contains("LOADREWARDEDFAILED") ) {

        }
        else
        if ( ev.Contains("HIDDENREWARDED") ) {
            // Requests the next rewarded ad once the shown one is hidden.
            LoadRewardBasedVideo();
        }

    }
    #endregion
}
