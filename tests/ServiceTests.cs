/*
 * Tests the ad, analytics and Facebook calls reached through DMAD.Instance: banners, the
 * interstitial and rewarded waterfalls, scene and button events, the rate-us frequency and the
 * Facebook SDK. Each test restarts the host through Play. Switch turns remote network flags on or
 * off by name so that later steps of a waterfall can be reached. Results are read from printed
 * event lines and from DMAD's flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ServiceTests
{
    static readonly (string, int) PackTaken = ("FirstTimeRew", 1);

    /// <summary>
    /// Sets the remote flag of each named network through EngineHost.SetRemote.
    /// </summary>
    static void Switch(bool on, params string[] networks)
    {
        foreach (string network in networks)
            EngineHost.SetRemote(network, on);
    }

    [Fact]
    public void BannerTriesFacebookThenAdmobAfterTenSeconds()
    {
        // Online, the IronSource banner loads at start, so no AdMob fallback is logged after 10
        // seconds. Offline, nothing loads until the host is back online and the AdMob attempt at
        // 10 seconds succeeds. With HideAds saved, no network loads a banner.
        Start();
        Assert.True(DMAD.Instance.isBannerLoaded && Printed("event: ironsource_banner"));
        EngineHost.Run(10.1f);
        Assert.False(Printed("event: admob_banner"));

        Start(false);
        Assert.False(DMAD.Instance.isBannerLoaded);
        EngineHost.Online = true;
        EngineHost.Run(10.1f);
        Assert.True(Printed("event: admob_banner") && DMAD.Instance.isBannerLoaded);

        Start(("HideAds", 1));
        EngineHost.Run(10.1f);
        Assert.False(Printed("event: ironsource_banner") || Printed("event: admob_banner") || DMAD.Instance.isBannerLoaded);
    }

    [Fact]
    public void BannerHidesShowsAndLoadsEveryAdmobType()
    {
        Start();
        // While the banner is hidden, a Facebook LoadBanner leaves it unloaded; ShowBanner clears
        // the hidden flag and loads it again.
        DMAD.Instance.HideBanner();
        Assert.True(DMAD.Instance.isHideBanner && !DMAD.Instance.isBannerLoaded);
        DMAD.Instance.transform.Find("facebook").GetComponent<Ads_Facebook_Script>().LoadBanner();
        Assert.False(DMAD.Instance.isBannerLoaded);
        DMAD.Instance.ShowBanner();
        Assert.True(DMAD.Instance.isBannerLoaded && !DMAD.Instance.isHideBanner);
        foreach (BannerType type in System.Enum.GetValues<BannerType>())
        {
            // The flag is cleared before each type, so each assertion shows that AdMob loaded a
            // banner of that BannerType.
            DMAD.Instance.isBannerLoaded = false;
            DMAD.Instance.BannerType = type;
            DMAD.Instance.transform.Find("admob").GetComponent<Ads_Admob_Script>().LoadBanner();
            Assert.True(DMAD.Instance.isBannerLoaded, type.ToString());
        }
    }

    [Fact]
    public void InterstitialWaterfallShowsTheFirstEnabledLoadedAdUnderTheOverlay()
    {
        Menu(PackTaken);
        // The Overlay appears with the request and goes away once the IronSource interstitial
        // shows after 0.5 seconds. With IronSource, UnityAds and Applovin switched off, the next
        // request falls through to Chartboost.
        DMAD.Instance.ShowInterstitial();
        Assert.True(Shown("Overlay") && Printed("event: AdRequested"));
        EngineHost.Run(0.5f);
        Assert.True(Printed("event: ironsource_inter"));
        Assert.False(Shown("Overlay"));
        Switch(false, "IronSource", "UnityAds", "Applovin");
        DMAD.Instance.ShowInterstitial();
        EngineHost.Run(0.5f);
        Assert.True(Printed("event: chartboost_inter"));

        // Offline, no network has an ad. The overlay is still up after 0.5 seconds and gone by 3
        // seconds, and no interstitial is logged.
        Start(false, PackTaken);
        EngineHost.Run(5.1f);
        DMAD.Instance.ShowInterstitial();
        EngineHost.Run(0.5f);
        Assert.True(Shown("Overlay"));
        EngineHost.Run(2.5f);
        Assert.False(Shown("Overlay"));
        Assert.DoesNotContain(EngineHost.Printed, line => line.EndsWith("_inter"));
    }

    [Fact]
    public void RewardedWaterfallWithNoVideoShowsTheMessageAndClearsTheFlags()
    {
        Start(false, PackTaken);
        EngineHost.Run(5.1f);
        // With no video ready, the call shows NoVideo and clears both reward flags; Vidclose hides
        // the message.
        Assert.False(DMAD.Instance.isRewardedVideoReady());
        GameManager.Instance.isGemsRew = GameManager.Instance.isFromGamePlay = true;
        DMAD.Instance.ShowRewardBasedVideo();
        Assert.True(Canvas<MainMenu>().NoVideo.activeSelf);
        Assert.False(GameManager.Instance.isGemsRew || GameManager.Instance.isFromGamePlay);
        Do("tap Canvas Vidclose");
        Assert.False(Canvas<MainMenu>().NoVideo.activeSelf);

        Menu(PackTaken);
        Assert.True(DMAD.Instance.isRewardedVideoReady());
        GameManager.Instance.isGemsRew = GameManager.Instance.isFromGamePlay = true;
        // With both flags set, the reward pays no gems and clears isFromGamePlay.
        DMAD.Instance.giveRewardToUser();
        Assert.Equal(0, Gems);
        Assert.False(GameManager.Instance.isFromGamePlay);
    }

    [Fact]
    public void AppLovinAndAdmobEachLoadShowPayOnceAndReload()
    {
        Menu(PackTaken);
        // With IronSource and UnityAds off, the video comes from AppLovin, pays 50 and leaves
        // AppLovin ready again. Turning off Applovin, Chartboost and FaceBook as well moves both
        // the video and the interstitial to AdMob, which pays the second 50.
        Switch(false, "IronSource", "UnityAds");
        Do("tap Canvas RewardVid");
        Assert.True(Printed("event: applovin_rew"));
        Assert.Equal(50, Gems);
        Assert.True(DMAD.Instance.transform.Find("applovin").GetComponent<Ads_Applovin_Script>().isRewardedVideoReady());
        DMAD.Instance.ShowInterstitial();
        EngineHost.Run(0.5f);
        Assert.True(Printed("event: applovin_inter"));

        Switch(false, "Applovin", "Chartboost", "FaceBook");
        Do("tap Canvas RewardVid");
        Assert.True(Printed("event: admob_rew"));
        Assert.Equal(100, Gems);
        Assert.True(DMAD.Instance.transform.Find("admob").GetComponent<Ads_Admob_Script>().isRewardedVideoReady());
        DMAD.Instance.ShowInterstitial();
        EngineHost.Run(0.5f);
        Assert.True(Printed("event: admob_inter"));
    }

    [Fact]
    public void AnalyticsLogsScenesAndButtonsAndTheRateUsFrequency()
    {
        Game(false, PackTaken);
        Do("tap Canvas onHomeClick", "wait 0.1", "tap Canvas MoreFun");
        // Banner, ad-request and interstitial events are filtered out. What remains are the scene
        // events for menu, round and menu again, plus the two events a MoreFun tap logs.
        string[] events = EngineHost.Printed.Where(line => line.StartsWith("event: ")).ToArray();
        Assert.Equal(new[] { "Scene_1", "Scene_2", "Scene_1", "MoreFunButtonClicked", "MoreFunBtnPressed" },
            events.Select(e => e.Substring(7)).Where(e => !e.Contains("banner") && !e.Contains("Ad") && !e.Contains("_inter")));
        // The rate-us frequency is 4 until the remote value ShowRateUsAfterTimes is set, which
        // then replaces it.
        Assert.Equal(4, DMAD.Instance.getRateUsFrequency());
        EngineHost.SetRemote("ShowRateUsAfterTimes", 6);
        Assert.Equal(6, DMAD.Instance.getRateUsFrequency());
    }

    [Fact]
    public void FacebookInitialisesLogsInOnceAndShares()
    {
        Start();
        Assert.True(Printed("fb log: OnInitCompleteCalled IsLoggedIn='False' IsInitialized='True'"));
        // Two shares log in only once but share the FB_URLToShare link each time, so the login
        // carries over from one share to the next.
        DMAD.Instance.ShareOnFacebook();
        DMAD.Instance.ShareOnFacebook();
        Assert.Single(EngineHost.Printed, line => line.StartsWith("fb log: logged in"));
        Assert.Equal(2, EngineHost.Printed.Count(line => line.StartsWith("fb share: " + DMAD.Instance.FB_URLToShare)));
    }

    [Fact]
    public void FacebookExampleMenusAnswerTheirButtons()
    {
        Start();
        // Each label is clicked, and then one frame is run to print the answers. The deferred app
        // link prints nothing until EngineHost.Mobile is set.
        foreach (string label in new[] { "Refresh Access Token", "Log FB App Event", "Get App Link", "Fetch Deferred App Link" })
            EngineHost.Click(label);
        EngineHost.Frame();
        Assert.True(Printed("fb log: Success Response: error: no user is logged in"));
        Assert.True(Printed("fb event: fb_mobile_achievement_unlocked fb_description=Clicked 'Log AppEvent' button"));
        Assert.True(Printed("fb log: You may see results showing up at https://www.facebook.com/analytics/facebook-app-placeholder"));
        Assert.True(Printed("fb log: Success Response: no app link: the app was not opened from one"));
        Assert.DoesNotContain(EngineHost.Printed, line => line.Contains("deferred"));
        EngineHost.Mobile = true;
        EngineHost.Click("Fetch Deferred App Link");
        EngineHost.Frame();
        Assert.Contains(EngineHost.Printed, line => line.Contains("deferred"));
    }
}
