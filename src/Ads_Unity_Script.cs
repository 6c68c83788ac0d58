/*
 * Runs Unity Ads interstitial and rewarded video for DMAD through two placements. Awake registers
 * this object as listener, initialises with DMAD's game ID and test flag, and loads both
 * placements. The two Show methods play a ready placement and return true, or load it and return
 * false. Listener callbacks report back: readiness of the rewarded placement sets
 * DMAD.Instance.isRV_Loaded, and a finish reloads the placement and, for a rewarded video watched
 * through, calls giveRewardToUser.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Uses Unity Ads for the same interstitial and rewarded ad tasks, with the game ID taken from
/// DMAD.Instance.
/// </summary>
public class Ads_Unity_Script : MonoBehaviour, IUnityAdsListener
{
    /// <summary>
    /// The callbacks compare placement IDs against rewardedPlacement to tell the two ad kinds
    /// apart.
    /// </summary>
    private const string interstitialPlacement = "video";
    private const string rewardedPlacement = "rewardedVideo";

    void Awake()
    {
        initializeAds();
    }

    #region UnityAds

    private void initializeAds()
    {
        // The listener is added before Initialize and the loads, so their ready and error
        // callbacks reach it.
        Advertisement.AddListener(this);
        // The second argument is Unity Ads' test-mode flag, taken from DMAD.isTestAds.
        Advertisement.Initialize(DMAD.Instance.Unity_GameID, DMAD.Instance.isTestAds);

        Advertisement.Load(interstitialPlacement);
        Advertisement.Load(rewardedPlacement);
    }

    // return true is Inter had been shown successfully
    public bool ShowInterstitial()
    {
        if (Advertisement.IsReady(interstitialPlacement))
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.UA_Status.text = "UnityAds ShowInterstitial";
            Advertisement.Show(interstitialPlacement);
            return true;
        }
        else
        {
            Advertisement.Load(interstitialPlacement);
            return false;
        }
    }

    public bool isRewardedVideoReady()
    {
        return Advertisement.IsReady(rewardedPlacement);
    }

    public bool ShowRewardBasedVideo()
    {
        if (Advertisement.IsReady(rewardedPlacement))
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.UA_Status.text = "UnityAds ShowRewardedVideo";
            Advertisement.Show(rewardedPlacement);
            return true;
        }
        else
        {
            Advertisement.Load(rewardedPlacement);
            return false;
        }
    }

    public void OnUnityAdsReady(string placementId)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.UA_Status.text = "UA Ready " + placementId;
        if (placementId == rewardedPlacement)
            DMAD.Instance.isRV_Loaded = true;
    }

    public void OnUnityAdsDidError(string message)
    {
        if (DMAD.Instance.isLog)
            DMAD.Instance.UA_Status.text = "UA Error " + message;
    }

    public void OnUnityAdsDidStart(string placementId)
    {
    }

    /// <summary>
    /// Only a rewarded video watched to the end gives the reward; the closed ad is loaded again.
    /// </summary>
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        if (placementId == rewardedPlacement && showResult == ShowResult.Finished)
        {
            if (DMAD.Instance.isLog)
                DMAD.Instance.UA_Status.text = "UA Rewarded";
            DMAD.Instance.giveRewardToUser();
        }
        // Runs for either placement and whatever the result, so a skipped rewarded video gives no
        // reward yet is still loaded again.
        Advertisement.Load(placementId);
    }
    #endregion
}
