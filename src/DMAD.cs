using UnityEngine;
using GoogleMobileAds.Api;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using System;

#pragma warning disable CS0067 // The event is never used

/// <summary>
/// Provides Ads Functionalities 
/// </summary>
public class DMAD : MonoBehaviour
{
    //This class should have only 1 instance or only 1 gameObject attached in 1 scene
    static DMAD instance;

    /// <summary>
    /// Hides all ads
    /// </summary>
    [Header ("Desi Mediation 1.0")]
    public bool isHideAds;
    /// <summary>
    /// Show test ads
    /// </summary>
    public bool isTestAds;
    /// <summary>
    /// Show logs in console 
    /// </summary>
    public bool isLog;
    /// <summary>
    /// Banner Ads position, Top or bottom
    /// </summary>
    public GoogleMobileAds.Api.AdPosition bannerPosition;
    /// <summary>
    /// Set which account is in Google Play store
    /// </summary>
    public GameAccount gameAccount;
    [Space(10)]
    [HideInInspector]
    public bool isRV_Loaded = false; // Checks if Reward Video is laoded 
    [HideInInspector]
    public bool isBannerLoaded = false;
    public bool isHideBanner;
    //Ads Script Components
    [HideInInspector]
    private Ads_IronSource_Script Iron_Source;
    private Ads_Unity_Script Unity_Ads;
    /// <summary>
    /// Gain access to this script for sending Chartboost Ads requests
    /// </summary>
    private Ads_Chartboost_Script Chartboost_Ads;
    /// <summary>
    /// Gain access to this script for sending Admob Ads requests
    /// </summary>
    private Ads_Admob_Script Admob_Ads;
    /// <summary>
    /// Gain access to this script for sending Applovin Ads requests
    /// </summary>
    private Ads_Applovin_Script App_Lovin;
    /// <summary>
    /// Gain access to this script for sending Facebook Ads requests
    /// </summary>
    private Ads_Facebook_Script FB_Ads;
    [Header("IGNORE THESE")]
    //INFO TEXT COMPONENTS
    public Text AM_Status;
    public Text IS_Status;
    public Text UA_Status;
    public Text AL_Status;
    public Text CB_Status;
    public Text FB_Status;

    //ENTER ADMOB IDs HERE FROM WEBSITE(ANDORID IOS)
    [Header("Android Admob IDs")]
    // Enter AppID and ad unit IDs
    public string GP_AppId = string.Empty;
    public string gPBannerID = string.Empty;
    public string gPInterstitialID = string.Empty;
    public string gPCrossPromoID = string.Empty;
    public string gPRewardedID = string.Empty;

    [Space(10)]
    [Header("iOS Admob IDs")]
    // Enter AppID and ad unit IDs
    public string iOSAppId = string.Empty;
    public string iOSBannerID = string.Empty;
    public string iOSInterstitialID = string.Empty;
    public string iOSCrossPromoID = string.Empty;
    public string iOSRewardedID = string.Empty;

    [Space(10)]
    [Header("Facebook IDs")]
    //For Facebook ads, add your Facebook's Banner and interstitial IDS here
    public string FB_BannerID = string.Empty;
    public string FB_InterstitialID = string.Empty;
    public string FB_RewardedID = string.Empty; //get this from https://developers.facebook.com/quickstarts/?platform=web
   
    [Space(10)]

    //For Unity Ads, get adUnitID here from https://unityads.unity3d.com/
    public string Unity_GameID = string.Empty;
    //For Iron Source, get App keys from https://dashboard.supersonic.com/#load/integrationSetup
    public string IronSource_AppKey = string.Empty;
    //For Applovin Ads, get  Interstitial and RewardedAd adUnit ID HERE (for Applovin ads no need to add from Admob, admob has separate gameAds script)
    //from https://dash.applovin.com/documentation/mediation/unity/getting-started/integration
    [HideInInspector]
    public string Applovin_InterID = "YOUR_APPLOVIN_INTERSTITIAL_ID";
    [HideInInspector]
    public string Applovin_RewID = "YOUR_APPLOVIN_REWARDED_ID";

    [Space(10)]
    public string bundleIdentifier = string.Empty;
    public string FB_URLToShare = string.Empty;
    public string iOSGameURL = string.Empty;
    [Space(10)]
    /// <summary>
    /// Set to true, if you want banner ads to appear right after Start() method is called
    /// </summary>
    public bool showBannerOnStart = true;
    /// <summary>
    /// Read about banner types here 
    /// https://developers.facebook.com/docs/audience-network/overview
    /// </summary>
    public BannerType BannerType = BannerType.SMART_BANNER;
    public AudienceNetwork.AdPosition FBbannerPosition = AudienceNetwork.AdPosition.TOP;

    /// <summary>
    /// Lazily finds a DMAD already in the scene and keeps it across scene loads. Returns null if
    /// the scene has none.
    /// </summary>
    public static DMAD Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DMAD>();
                if (instance && instance.gameObject)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }
    private void Awake()
    {
        // The first DMAD to wake claims the singleton, starts the Facebook SDK and survives scene
        // changes. Later copies destroy their own gameObject.
        if (instance == null)
        {
            instance = this;
            initializeFB();
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Debug.Log("DMAD: != instance");
            Destroy(gameObject);
        }
        else
        {
            // Reached when the Instance getter already picked this object before its Awake ran, so
            // the Facebook SDK still gets initialised once.
            instance = this;
            initializeFB();
            DontDestroyOnLoad(this);
        }
        //Load banner
        StartCoroutine(LoadBanner());
    }

    /// <summary>
    /// Child objects must be named exactly "ironsource", "unity", "applovin", "CB", "facebook" and
    /// "admob". If one is missing, Find returns null and the lookup throws. The ad methods below
    /// use these fields, so they need Start to have run first.
    /// </summary>
    private void Start()
    {
        //Get the scripts
        Iron_Source = transform.Find("ironsource").GetComponent<Ads_IronSource_Script>();
        Unity_Ads = transform.Find("unity").gameObject.GetComponent<Ads_Unity_Script>();
        App_Lovin = transform.Find("applovin").gameObject.GetComponent<Ads_Applovin_Script>();
        Chartboost_Ads = transform.Find("CB").gameObject.GetComponent<Ads_Chartboost_Script>();
        FB_Ads = transform.Find("facebook").gameObject.GetComponent<Ads_Facebook_Script>();
        Admob_Ads = transform.Find("admob").gameObject.GetComponent<Ads_Admob_Script>();



    }

    //Banner Methods
    /// <summary>
    /// To destroy banner ad
    /// </summary>
    public void HideBanner()
    {
        // Clearing isBannerLoaded lets a later LoadBanner try the networks again.
        isBannerLoaded = false;
        isHideBanner = true;
        transform.Find("facebook").GetComponent<Ads_Facebook_Script>().HideBanner();
        transform.Find("admob").GetComponent<Ads_Admob_Script>().HideBanner();
    }

    /// <summary>
    /// To show banner ad
    /// </summary>
    public void ShowBanner()
    {
        isHideBanner = false;
        StartCoroutine(LoadBanner());
    }

    /// <summary>
    /// Banner fallback: Facebook is tried first. After 10 seconds, if no banner has been flagged as
    /// loaded, the Facebook banner is hidden and Admob is tried. A "HideAds" value of 1 skips both.
    /// A missing key reads as 0, so banners show.
    /// </summary>
    IEnumerator LoadBanner()
    {
        if (!showBannerOnStart || PlayerPrefs.GetInt("HideAds") == 1) // Checks if should show banners on start 
            yield break;
        else if (RemoteSettings.GetBool("facebook",true) && !isBannerLoaded)
        {
            LogEvent("ironsource_banner");
            transform.Find("admob").GetComponent<Ads_Admob_Script>().HideBanner();
            transform.Find("facebook").GetComponent<Ads_Facebook_Script>().LoadBanner();
        }
        // The 10 second wait also runs when the Facebook remote flag is off.
        yield return new WaitForSeconds(10);
        if (RemoteSettings.GetBool("Admob", true) && !isBannerLoaded)
        {
            LogEvent("admob_banner");
            transform.Find("facebook").GetComponent<Ads_Facebook_Script>().HideBanner();
            transform.Find("admob").GetComponent<Ads_Admob_Script>().LoadBanner();
        }


    }

    public bool isInternetAvailable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void initializeFB()
    {
        FB.Init(this.OnInitComplete, this.OnHideUnity);
    }

    /// <summary>
    /// Displays all interstitial ads
    /// </summary>
    public void ShowInterstitial()
    {
        // The event is logged even when the ad is suppressed by the "HideAds" purchase.
        if (PlayerPrefs.GetInt("HideAds") != 1) // Check if theres no remove ads purchase, then let ads go
            StartCoroutine(showAd(1));       
        LogEvent("AdRequested");

    }
    /// <summary>
    /// Displays all reward based video ads
    /// </summary>
    public void ShowRewardBasedVideo()
    {
       
        // Waterfall order: IronSource, Unity, Applovin, Chartboost, Facebook, Admob. A missing
        // remote key counts as enabled. Because of &&, a disabled network's Show is never called.
        // The first network that returns true wins. If none does, the no video message shows.
        if (RemoteSettings.GetBool("IronSource", true) && Iron_Source.ShowRewardBasedVideo())
        {
            LogEvent("ironsource_rew");
        }
        else if (RemoteSettings.GetBool("UnityAds", true) && Unity_Ads.ShowRewardBasedVideo())
        {
            LogEvent("unity_rew");
        }
        else if (RemoteSettings.GetBool("Applovin", true) && App_Lovin.ShowRewardBasedVideo())
        {
            LogEvent("applovin_rew");
        }
        else if (RemoteSettings.GetBool("Chartboost", true) && Chartboost_Ads.ShowRewardBasedVideo())
        {
            LogEvent("chartboost_rew");
        }
        else if (RemoteSettings.GetBool("FaceBook", true) && FB_Ads.ShowRewardBasedVideo())
        {
            LogEvent("facebook_rew");
        }
        else if (RemoteSettings.GetBool("Admob", true) && Admob_Ads.ShowRewardBasedVideo())
        {
            LogEvent("admob_rew");
        }
        else
        {
            noVideoAvailable();
        }

    }

    /// <summary>
    /// Returns true if any reward based video is available/loaded
    /// </summary>
    public bool isRewardedVideoReady()
    {
        // Checks every network whether or not its remote flag is enabled.
        if ( Iron_Source.isRewardedVideoReady() 
            || Unity_Ads.isRewardedVideoReady() || App_Lovin.isRewardedVideoReady() 
            || Chartboost_Ads.isRewardedVideoReady() 
            || FB_Ads.isRewardedVideoReady() || Admob_Ads.isRewardedVideoReady())
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Needs an object tagged "Loading" whose first child is the overlay. The overlay is shown and
    /// given 0.5 s before any network is asked. It is hidden once a network shows an ad. If no
    /// network does, it stays 2.5 s more, 3 s in total. Only adType 1 is handled.
    /// </summary>
    IEnumerator showAd(int adType)
    {
        GameObject loading = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
        loading.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        if (adType == 1)
        {
            if (RemoteSettings.GetBool("IronSource", true) && Iron_Source.ShowInterstitial()) // Iron source Interstitatial
            {
                LogEvent("ironsource_inter");
                GameObject staticAnim = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
                staticAnim.SetActive(false);
            }
            else if (RemoteSettings.GetBool("UnityAds", true) && Unity_Ads.ShowInterstitial()) // Unity Interstitial
            {
                LogEvent("unity_inter");
                GameObject staticAnim = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
                staticAnim.SetActive(false);
            }
            else if (RemoteSettings.GetBool("Applovin", true) && App_Lovin.ShowInterstitial()) // Applovin Interstitial
            {
                LogEvent("applovin_inter");
                GameObject staticAnim = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
                staticAnim.SetActive(false);
            }
            else if (RemoteSettings.GetBool("Chartboost", true) && Chartboost_Ads.ShowInterstitial()) // Chartboost Interstitial
            {
                LogEvent("chartboost_inter");
                GameObject staticAnim = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
                staticAnim.SetActive(false);
            }
            else if (RemoteSettings.GetBool("FaceBook", true) && FB_Ads.ShowInterstitial()) // Facebook Interstitial
            {
                LogEvent("facebook_inter");
                GameObject staticAnim = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
                staticAnim.SetActive(false);
            }
            else if (RemoteSettings.GetBool("Admob", true) && Admob_Ads.ShowInterstitial()) // Admob Interstitial
            {
                LogEvent("admob_inter");
                GameObject staticAnim = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
                staticAnim.SetActive(false);
            }
            else
            {
                // Keeps the overlay up briefly so the tap visibly did something even though no ad
                // appeared.
                yield return new WaitForSeconds(2.5f);
                GameObject staticAnim = GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject;
                staticAnim.SetActive(false);
            }
        }
    }

    //Firebase SDK - Log event for REQUEST, SEEN and CLICK
    public void LogEvent(string eventString)
    {
        // Event names go straight to Firebase Analytics, so renaming one splits the analytics
        // history.
        FirebaseAnalytics.LogEvent(eventString);
    }

    //Reward for Admob and Unity
    public void giveRewardToUser()
    {
        // The flag pair picks the reward. Neither flag set means a video reward in the menu.
        // isFromGamePlay set means an in-game reward. isGemsRew set means gems. With both flags
        // true, no reward is given, but the state is still reset below.
        if (!GameManager.Instance.isFromGamePlay && !GameManager.Instance.isGemsRew)
        {
            GameObject.Find("VidRew").GetComponent<WatchVidReward>().GiveReward();
        }
        else if (GameManager.Instance.isFromGamePlay && !GameManager.Instance.isGemsRew)
        {
            GameObject.Find("Canvas").GetComponent<StartGame>().GiveReward();
        }
        else if (!GameManager.Instance.isFromGamePlay && GameManager.Instance.isGemsRew)
        {
            GameObject.Find("Canvas").GetComponent<MainMenu>().GiveGems();
            //Increase 50 gems
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 50);
            GameObject.Find("Gems").transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        }

        // Reset so the next rewarded video defaults to the menu path.
        GameManager.Instance.isFromGamePlay = false;
        GameManager.Instance.isGemsRew = false;
        isRV_Loaded = false;
    }

    //Shows the no video message to the user
    public void noVideoAvailable()
    {
        // Needs an object tagged "NoVideo" whose first child is the message. Both reward flags are
        // cleared so a later video is not treated as the abandoned request.
        GameObject noVid = GameObject.FindGameObjectWithTag("NoVideo").transform.gameObject;
        noVid.transform.GetChild(0).gameObject.SetActive(true);
        GameManager.Instance.isGemsRew = false;
        GameManager.Instance.isFromGamePlay = false;
    }

    //Rate us frequency
    public int getRateUsFrequency()
    {
        // Falls back to 4 when the remote key is absent.
        int frequency = RemoteSettings.GetInt("ShowRateUsAfterTimes", 4);
        return frequency;
    }
    //More Fun Button
    public string ShowMoreFun()
    {
        string MoreFunLink = string.Empty;
        // Any other account leaves the link empty, and the event is still logged.
        if (gameAccount == GameAccount.HONEYBEE)
        {
            MoreFunLink = "market://search?q=Sample+Studio+One&c=apps";
        }
        else if (gameAccount == GameAccount.RENNENOR)
        {
            MoreFunLink = "market://search?q=Sample+Studio+Two&c=apps";
        }
        LogEvent("MoreFunBtnPressed");
        return MoreFunLink;
    }

    //Rate us Button
    public string ShowRateUs()
    {
        string rateUsLink = string.Empty;
        rateUsLink = "market://details?id=" + bundleIdentifier;

        LogEvent("RateUsBtnPressed");
        return rateUsLink;
    }

    //Facebook link Sharing
    //FACEBOOK initialize SDK delegate once it is inited
    private void OnInitComplete()
    {
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
        LogView.AddLog(logMessage);
        // CurrentAccessToken is null until a user has logged in.
        if (AccessToken.CurrentAccessToken != null)
        {
            LogView.AddLog(AccessToken.CurrentAccessToken.ToString());
        }
    }

    //Facebook delegate called when game is OnHideUnity
    private void OnHideUnity(bool isGameShown)
    {
        LogView.AddLog("Is game shown: " + isGameShown);
    }

    //Shares the below URL to facebook	
    public void ShareOnFacebook()
    {
        string descriptionWriteUpOne = "You can't become Clock Master. Download Now ";

        // When not logged in, login runs first. HandleResult calls back into this method once
        // login succeeds, so the share resumes. A failed or cancelled login ends there.
        if (FB.IsLoggedIn)
        {
            //Add your Facebook URL to share
            FB.ShareLink(contentURL: new Uri(FB_URLToShare),
                contentTitle: "Download Now ",
                contentDescription: descriptionWriteUpOne,
                photoURL: new Uri(FB_URLToShare),
                callback: null);
        }
        else
        {
            CallFBLogin();
        }
    }

    void CallFBLogin()
    {
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        permissions.Add("user_friends");

        // The result arrives asynchronously in HandleResult.
        FB.LogInWithReadPermissions(permissions, HandleResult);
    }

    //FACEBOOK delegate function
    protected void HandleResult(IResult result)
    {
        LogView.AddLog(result.ToString());
        // The login state is checked rather than the result, because this also runs on cancelled
        // or failed logins.
        if (FB.IsLoggedIn)
        {
            ShareOnFacebook();

        }
    }
}
