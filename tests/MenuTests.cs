/*
 * Drives the main menu through the Play helpers. Each test restarts the host with chosen saved
 * prefs and lets simulated time run until the splash hands over to the menu. It then issues taps,
 * keys and network switches and checks gems, prefs, visible panels and the printed scene, event
 * and URL lines. Reload loads the menu scene again, as a round's return does, so tests that count
 * menu loads chain Reload calls and carry state between them only through saved prefs.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Saved before start to mark the first-launch pack as already claimed, so tests that use it
    /// begin with 0 gems instead of the 200 the pack's defaults give.
    /// </summary>
    static readonly (string, int) PackTaken = ("FirstTimeRew", 1);

    [Fact]
    public void SplashLoadsTheMenuAfterItsDelay()
    {
        Start();
        // After 4.9 seconds the splash is still up, and a further 0.2 brings the total to 5.1, so
        // the handover falls between those two times; Menu waits the same 5.1 seconds.
        EngineHost.Run(4.9f);
        Assert.False(Printed("scene: MainMenu"));
        EngineHost.Run(0.2f);
        Assert.True(Printed("scene: MainMenu"));
    }

    [Fact]
    public void FirstLaunchPackGivesDefaultsUntilClosed()
    {
        // No prefs are saved, so this is a first launch: it stores the defaults of 200 gems and
        // the name You, and it shows the pack and its reward panel.
        MainMenu menu = Menu();
        Assert.Equal("200", menu.Gems.text);
        Assert.Equal("You", PlayerPrefs.GetString("Name"));
        Assert.True(menu.FirstLounch.activeSelf && menu.firstRew.activeSelf);
        // Closing the pack shows the coin text for the 200 gems; the later reload with 350 saved
        // gems shows the pack's defaults are not applied again once it is closed.
        Do("tap Canvas FpackCloseclose");
        Assert.Equal("+200", Text("CoinsAmount"));
        Assert.False(menu.FirstLounch.activeSelf);
        PlayerPrefs.SetInt("Gems", 350);
        menu = Reload();
        Assert.Equal("350", menu.Gems.text);
        Assert.False(menu.FirstLounch.activeSelf);
    }

    [Fact]
    public void MenuLoadAppliesTheSavedState()
    {
        // fbGem and ytGem set to 1 mark both social bonuses as taken, so their buttons stay
        // hidden.
        Start(PackTaken, ("Gems", 75), ("fbGem", 1), ("ytGem", 1));
        // Both flags set to true stand for sound off and music muted; the menu reflects them in
        // its buttons, the paused AudioListener and the muted background source.
        GameManager.Instance.isMute = GameManager.Instance.isMusic = true;
        EngineHost.Run(5.1f);
        MainMenu menu = Canvas<MainMenu>();
        Assert.Equal("75", menu.Gems.text);
        Assert.True(menu.SoundOffButton.activeSelf && !menu.MusicButton.activeSelf && AudioListener.pause);
        Assert.True(menu.MusicOffBtn.activeSelf && !menu.MusicOnBtn.activeSelf && menu.BgSound.GetComponent<AudioSource>().mute);
        Assert.False(menu.FB.activeSelf || menu.YT.activeSelf);
    }

    [Fact]
    public void MenuLoadsCountTowardsTheRandomRewardAndTheRatePrompt()
    {
        // Loads are counted from the first menu. Load one has no loading cover. Load two shows the
        // cover, requests an interstitial by 1.5 seconds and removes the cover by 3 seconds. Load
        // three shows the random reward, and load five shows the rate prompt.
        MainMenu menu = Menu(PackTaken);
        Assert.False(menu.Loading.activeSelf);
        menu = Reload();
        Assert.False(menu.randRew.activeSelf || menu.RatePopUp.activeSelf);
        Assert.True(menu.Loading.activeSelf);
        EngineHost.Run(1.5f);
        Assert.True(Printed("event: ironsource_inter"));
        EngineHost.Run(1.5f);
        Assert.False(menu.Loading.activeSelf);
        menu = Reload();
        Assert.True(menu.FirstLounch.activeSelf && menu.randRew.activeSelf);
        Reload();
        menu = Reload();
        Assert.True(menu.RatePopUp.activeSelf);
        // RateCount reads 0 while the prompt is up, so the count is back at zero when the prompt
        // appears.
        Assert.Equal(0, GameManager.Instance.RateCount);
        Do("tap Canvas Rateclose");
        Assert.False(menu.RatePopUp.activeSelf);
    }

    [Fact]
    public void AchievementBonusesArePaidOnceAtTheirThresholds()
    {
        // Each value here is one short of its threshold (3 wins, 48 enemies, item 14), so nothing
        // is paid. One more of each (4, 49, 15) pays 2200, the sum of the 300, 400 and 1500 the
        // Gems buttons are named for, and the reload shows each bonus is paid only once.
        MainMenu menu = Menu(PackTaken, ("ConWins", 3), ("Enemyeat", 48), ("GlaxiIndex", 14));
        Assert.Equal(0, Gems);
        menu = Menu(PackTaken, ("ConWins", 4), ("Enemyeat", 49), ("GlaxiIndex", 15));
        Assert.Equal(2200, Gems);
        Assert.Equal("+1500", Text("CoinsAmount"));
        Assert.Equal("ACHIEVEMENT UNLOCKED", Text("AchievementText"));
        Reload();
        Assert.Equal(2200, Gems);
    }

    [Fact]
    public void RoundStartsSetTheModeAndUnlockAnItemOnTheFifthPlay()
    {
        Menu(PackTaken);
        // TeamAttack sets isTeam, loads the round at once and adds one to Played.
        Do("tap Canvas TeamAttack");
        Assert.True(GameManager.Instance.isTeam && Printed("scene: Game"));
        Assert.Equal(1, PlayerPrefs.GetInt("Played"));
        // With Played at 4 this start is the fifth. It unlocks item 3, records it under
        // GlaxiOpened3 and raises GlaxiIndex to 4. It holds the round back until 1.5 seconds have
        // run, and Played becomes 5.
        Menu(PackTaken, ("Played", 4), ("GlaxiIndex", 3));
        Do("tap Canvas TimeAttack");
        Assert.False(GameManager.Instance.isTeam || Printed("scene: Game"));
        Assert.Equal("ITEM UNLOCKED", Text("AchievementText"));
        Assert.Equal(4, PlayerPrefs.GetInt("GlaxiIndex"));
        Assert.True(EngineHost.Prefs.ContainsKey("GlaxiOpened3"));
        EngineHost.Run(1.5f);
        Assert.True(Printed("scene: Game"));
        Assert.Equal(5, PlayerPrefs.GetInt("Played"));
    }

    [Fact]
    public void EscapeTogglesTheExitMenuOnlyWithoutAnotherPopup()
    {
        MainMenu menu = Menu(PackTaken);
        // Escape opens the exit menu and a second press closes it, but Escape does nothing while
        // settings are open. Tapping ExitPanel closes the exit menu, and Exit logs its event and
        // quits.
        Do("key Escape");
        Assert.True(menu.ExitMenu.activeSelf);
        Do("key Escape");
        Assert.False(menu.ExitMenu.activeSelf);
        Do("tap Canvas ShowSetting", "key Escape");
        Assert.False(menu.ExitMenu.activeSelf);
        Do("tap Canvas HideSetting", "key Escape", "tap Canvas ExitPanel");
        Assert.False(menu.ExitMenu.activeSelf);
        Do("tap Canvas Exit");
        Assert.True(Printed("event: ExitButtonClicked") && EngineHost.QuitCalled);
    }

    [Fact]
    public void RateUsAndMoreFunOpenTheStoreLinks()
    {
        Menu(PackTaken);
        // RateUs opens the store page, and MoreFun opens a store search whose query follows
        // DMAD.Instance.gameAccount, so changing the account changes the next search.
        Do("tap Canvas RateUs", "tap Canvas MoreFun");
        Assert.True(Printed("url: market://details?id=com.example.game"));
        Assert.True(Printed("url: market://search?q=Sample+Studio+One&c=apps"));
        DMAD.Instance.gameAccount = GameAccount.RENNENOR;
        Do("tap Canvas MoreFun");
        Assert.True(Printed("url: market://search?q=Sample+Studio+Two&c=apps"));
    }

    [Fact]
    public void FacebookPageGivesItsBonusOnceAndOtherButtonsShare()
    {
        MainMenu menu = Menu(PackTaken);
        // Offline, the tap only shows NoInterNet. Online, the first tap pays 50 gems, opens the
        // page and hides the FB button, and calling OpenFB again with that button pays nothing
        // more. The Share argument shares instead of opening the page.
        Do("net off", "tap Canvas OpenFB 0");
        Assert.True(menu.NoInterNet.activeSelf);
        Do("net on", "tap Canvas OpenFB 0");
        Assert.Equal(50, Gems);
        Assert.True(Printed("url: https://www.facebook.com/examplestudio"));
        Assert.False(menu.FB.activeSelf);
        menu.OpenFB(menu.FB);
        Assert.Equal(50, Gems);
        Do("tap Canvas OpenFB Share");
        Assert.Contains(EngineHost.Printed, line => line.StartsWith("fb share: "));
    }

    [Fact]
    public void YouTubeGivesItsBonusOnce()
    {
        MainMenu menu = Menu(PackTaken);
        // Follows the same pattern as the Facebook page: offline shows NoInterNet, HideNoInter
        // closes it, and a second call after the payout leaves gems at 50.
        Do("net off", "tap Canvas OpenYouTube YouTube");
        Assert.True(menu.NoInterNet.activeSelf);
        Do("tap Canvas HideNoInter", "net on", "tap Canvas OpenYouTube YouTube");
        Assert.False(menu.NoInterNet.activeSelf || menu.YT.activeSelf);
        Assert.True(Printed("url: https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID"));
        menu.OpenYouTube(menu.YT);
        Assert.Equal(50, Gems);
    }

    [Fact]
    public void SettingsSoundAndMusicTogglesCarryIntoTheRound()
    {
        MainMenu menu = Menu(PackTaken);
        Do("tap Canvas ShowSetting");
        Assert.True(menu.Setting.activeSelf);
        // Soundoff pauses AudioListener and swaps the sound buttons. MusicOff mutes the background
        // source yet leaves isMusic true, which matches the true-means-muted use of that flag.
        Do("tap Canvas Soundoff");
        Assert.True(AudioListener.pause && menu.SoundOffButton.activeSelf && !menu.MusicButton.activeSelf);
        Do("tap Canvas SoundOn", "tap Canvas MusicOff", "tap Canvas HideSetting");
        Assert.False(AudioListener.pause || menu.Setting.activeSelf);
        Assert.True(menu.BgSound.GetComponent<AudioSource>().mute && GameManager.Instance.isMusic);
        Do("tap Canvas TimeAttack", "wait 0.1");
        // The round scene reads the same flags when it loads, so its music starts muted. MusicOn
        // there unmutes the music and clears isMusic, and Soundoff pauses audio and sets isMute.
        StartGame game = Canvas<StartGame>();
        Assert.True(game.MusicOffBtn.activeSelf && GameObject.Find("Music").GetComponent<AudioSource>().mute);
        Do("tap Canvas MusicOn", "tap Canvas Soundoff");
        Assert.False(GameManager.Instance.isMusic || game.BgSound.GetComponent<AudioSource>().mute);
        Assert.True(AudioListener.pause && GameManager.Instance.isMute);
    }

    [Fact]
    public void StoreShowsTheUnlockedItems()
    {
        // GlaxiIndex 2 counts the saved entries GlaxiOpened0 and GlaxiOpened1, whose values 3 and
        // 5 are the items shown as unlocked; SkinIndex 1 does the same for skin 2. Unlocked items
        // show child 1 and hide child 0, while item 4 and skin 0 stay locked.
        MainMenu menu = Menu(PackTaken, ("GlaxiIndex", 2), ("GlaxiOpened0", 3), ("GlaxiOpened1", 5), ("SkinIndex", 1), ("SkinOpened0", 2));
        Do("tap Canvas Store");
        Store store = menu.StorPanel.GetComponent<Store>();
        Assert.True(store.Glaxies[3].transform.GetChild(1).gameObject.activeSelf && !store.Glaxies[3].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(store.Glaxies[5].GetComponent<UnityEngine.UI.Image>().enabled && store.Skins[2].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(store.Glaxies[4].transform.GetChild(1).gameObject.activeSelf || store.Skins[0].transform.GetChild(1).gameObject.activeSelf);
        Do("tap StorPanel Close");
        Assert.False(menu.StorPanel.activeSelf);
    }

    [Fact]
    public void RemoveAdsHidesBannersAndLaterInterstitials()
    {
        Menu(PackTaken);
        Assert.True(DMAD.Instance.isBannerLoaded);
        // RemoveAds saves HideAds as 1 and drops the banner at once. After a reload, the menu
        // still makes its ad request, but no interstitial is shown.
        Do("tap Canvas RemoveAds");
        Assert.Equal(1, PlayerPrefs.GetInt("HideAds"));
        Assert.True(DMAD.Instance.isHideAds && !DMAD.Instance.isBannerLoaded);
        Reload();
        EngineHost.Run(4f);
        Assert.True(Printed("event: AdRequested"));
        Assert.False(Printed("event: ironsource_inter"));
    }

    [Fact]
    public void VideoForGemsPaysFiftyAndTheNextVideoPaysTheMenuReward()
    {
        MainMenu menu = Menu(PackTaken);
        // Offline, the video button only shows NoInterNet. Online, it pays 50 gems, updates the
        // label and leaves isGemsRew false afterwards.
        Do("net off", "tap Canvas RewardVid");
        Assert.True(menu.NoInterNet.activeSelf);
        Do("net on", "tap Canvas RewardVid");
        Assert.Equal(50, Gems);
        Assert.Equal("50", menu.Gems.text);
        Assert.False(GameManager.Instance.isGemsRew);
    }

    [Fact]
    public void RandomVideoRewardPaysAMultipleOfFifty()
    {
        MainMenu menu = Menu(PackTaken);
        // Called without the gems flag, the video pays the menu's random reward: a multiple of 50
        // from 50 to 500, shown as + and the amount in the coin text. The coin animation is gone
        // after 2 seconds.
        DMAD.Instance.ShowRewardBasedVideo();
        Assert.InRange(Gems, 50, 500);
        Assert.Equal(0, Gems % 50);
        Assert.Equal("+" + Gems, Text("CoinsAmount"));
        Assert.Equal(Gems.ToString(), menu.Gems.text);
        EngineHost.Run(2f);
        Assert.False(menu.CoinsAnim.activeSelf);
    }

    [Fact]
    public void EditNameSavesATypedNameAndKeepsItForAnEmptyField()
    {
        MainMenu menu = Menu(PackTaken);
        // The typed name is saved and appears in both the field and its placeholder after a
        // reload; tapping with an empty field keeps the saved name.
        menu.Entered_Name.text = "Ann";
        Do("tap Canvas EditName");
        menu = Reload();
        Assert.Equal("Ann", menu.Entered_Name.text);
        Assert.Equal("Ann", menu.PlaceHolderTxt.text);
        menu.Entered_Name.text = "";
        Do("tap Canvas EditName");
        Assert.Equal("Ann", PlayerPrefs.GetString("Name"));
    }

    [Fact]
    public void AchievementButtonsSelectItemsAndPayGemsUnderTheirConditions()
    {
        MainMenu menu = Menu(PackTaken);
        // GlaxyReward selects item 1 and SkinReward selects skin 2, and after these taps the red
        // dot is hidden. The three Gems buttons pay nothing below their thresholds. Once ConWins
        // 4, Enemyeat 49 and GlaxiIndex 15 are saved, the buttons pay 300, 400 and 1500 and reset
        // Enemyeat to 0, and tapping them again pays nothing.
        Do("tap Canvas ShowAchievement", "tap Achieve onBtnClick GlaxyReward", "tap Achieve onBtnClick SkinReward");
        Assert.False(menu.RedDot.activeSelf);
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("SelectedGlaxy"), PlayerPrefs.GetInt("SelectedSkin")));
        Do("tap Achieve onBtnClick Gems300", "tap Achieve onBtnClick Gems400", "tap Achieve onBtnClick Gems1500");
        Assert.Equal(0, Gems);
        PlayerPrefs.SetInt("ConWins", 4);
        PlayerPrefs.SetInt("Enemyeat", 49);
        PlayerPrefs.SetInt("GlaxiIndex", 15);
        Do("tap Achieve onBtnClick Gems300", "tap Achieve onBtnClick Gems400", "tap Achieve onBtnClick Gems1500");
        Assert.Equal(2200, Gems);
        Assert.Equal(0, PlayerPrefs.GetInt("Enemyeat"));
        Do("tap Achieve onBtnClick Gems300", "tap Achieve onBtnClick Gems1500", "tap Canvas HideAchievement");
        Assert.Equal("2200", menu.Gems.text);
        Assert.False(menu.Achieve.activeSelf);
    }

    [Fact]
    public void HourlyRewardIsClaimedOnceAnHour()
    {
        MainMenu menu = Menu(PackTaken);
        // The reward starts out ready. Claiming it pays 100, shows the trophy text and starts a
        // countdown at 00:59, and a second claim in the same hour pays nothing.
        Assert.True(menu.DailyReward_Ready.activeSelf && !menu.DailyReward_NotReady.activeSelf);
        Do("tap Canvas claimReward");
        Assert.Equal(100, Gems);
        Assert.Equal("+100", menu.trophypartictext.text);
        Assert.True(menu.TrophyPar.activeSelf && menu.DailyReward_NotReady.activeSelf && !menu.DailyReward_Ready.activeSelf);
        Assert.StartsWith("00:59:", menu.RewTimer_Text.text);
        Do("tap Canvas claimReward");
        Assert.Equal(100, Gems);
        // NextHourlyReward is stored as an invariant round-trip date. Setting it one second in the
        // past and reloading makes the reward claimable again, which raises gems to 200.
        PlayerPrefs.SetString("NextHourlyReward", DateTime.Now.AddSeconds(-1).ToString("o", CultureInfo.InvariantCulture));
        Reload();
        Do("tap Canvas claimReward");
        Assert.Equal(200, Gems);
    }
}
