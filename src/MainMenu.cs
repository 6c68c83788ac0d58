/*
 * Runs the main menu scene: on load it wires scene UI into the HourlyReward and CountTimer
 * objects, applies the stored sound and music settings, and may show first-launch, rating and
 * advert panels. Persistent state lives in PlayerPrefs (gems, name, one-time reward flags, play
 * counters) and in the GameManager singleton (mute, music, rate counter, advert flag), and the
 * other reward scripts read and write the same keys. Most public methods are button handlers that
 * open or close panels, pay one-time gem rewards or load the gameplay scene. Each gem payout plays
 * the CoinsAnim panel, and an Invoke of DestroyTrophies two seconds later hides it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public GameObject ExitMenu, MusicButton, MusicOnBtn, MusicOffBtn, Setting, NoInterNet, NoVideo, randRew, firstRew, BgSound, SoundOffButton, StorPanel, YT, FB, FirstLounch, RatePopUp, Achieve, RedDot, CoinsAnim, AchievementBar, Loading;
    public Text Gems, Entered_Name, PlaceHolderTxt;
    public bool ResetPlayerPrefs;
    private HourlyReward HR_Obj;
    private CountTimer CTimer;
    public Text RewTimer_Text, trophypartictext;
    public GameObject DailyReward_Ready, DailyReward_NotReady, TrophyPar;


    void Awake()
    {
        // The scene must contain objects tagged "HourReward" and "CTimer". Awake runs before any
        // Start, so the HourlyReward and CountTimer components already hold these UI references
        // when their own Start runs.
        HR_Obj = GameObject.FindGameObjectWithTag("HourReward").GetComponent<HourlyReward>();
        CTimer = GameObject.FindGameObjectWithTag("CTimer").GetComponent<CountTimer>();
        HR_Obj.HourlyRewardTimerText = RewTimer_Text;
        HR_Obj.claimRewardBtn = DailyReward_Ready;
        HR_Obj.DailyReward_NotReady = DailyReward_NotReady;
        HR_Obj.TrophiesParticles_Parent = TrophyPar;
        HR_Obj.CoinsAnim = CoinsAnim;
        HR_Obj.Gems = Gems;
        HR_Obj.TrophiesParticle_Text = trophypartictext;
        CTimer.AchievementBar = AchievementBar;
    }
    // Use this for initialization
    void Start()
    {
        // Wiping every key before anything is read makes the FirstTimeRew check below see 0, so
        // the first-launch flow runs again.
        if (ResetPlayerPrefs)
            PlayerPrefs.DeleteAll();

        DMAD.Instance.LogEvent("Scene_1");
        // While FirstTimeRew is 0, Gems is set to 200 rather than added to. FpackCloseclose sets
        // the flag to 1 when the panel is closed, and after that this branch is skipped.
        if (PlayerPrefs.GetInt("FirstTimeRew") == 0)
        {
            PlayerPrefs.SetString("Name", "You");
            PlayerPrefs.SetInt("Gems", 200);
            FirstLounch.SetActive(true);
            firstRew.SetActive(true);
        }
        Gems.text = PlayerPrefs.GetInt("Gems").ToString();
        // BgSound is looked up by name here and replaces any inspector value. It must be assigned
        // before MusicOn or MusicOff below, because both of them read its AudioSource.
        BgSound = GameObject.Find("Music").gameObject;
        if (GameManager.Instance.isMute)
        {
            Soundoff();
        }
        else
        {
            SoundOn();
        }
        // isMusic being true is treated as music muted, so this calls MusicOff. MusicOff and
        // MusicOn store the flag back with that same meaning.
        if (GameManager.Instance.isMusic)
        {
            MusicOff();
        }
        else
        {
            MusicOn();
        }
        if (PlayerPrefs.GetInt("fbGem") == 1)
        {
            FB.SetActive(false);
        }
        if (PlayerPrefs.GetInt("ytGem") == 1)
        {
            YT.SetActive(false);
        }
        // RateCount goes up once per menu load. On the 3rd load the first-launch panel opens with
        // randRew. On the 5th the rating popup opens and the count returns to 0, so the cycle
        // repeats every five loads.
        GameManager.Instance.RateCount += 1;
        if (GameManager.Instance.RateCount == 5)
        {
            RatePopUp.SetActive(true);
            GameManager.Instance.RateCount = 0;
        }
        else if (GameManager.Instance.RateCount == 3)
        {
            FirstLounch.SetActive(true);
            randRew.SetActive(true);
        }
        // "You" is the default name stored on first launch, so it stands for "no name entered
        // yet".
        if (PlayerPrefs.GetString("Name") == "You")
        {
            Entered_Name.text = "Enter Your Name....";
        }
        else
        {
            Debug.Log("EnterName");
            Entered_Name.text = PlayerPrefs.GetString("Name");
            PlaceHolderTxt.text = PlayerPrefs.GetString("Name");

        }
        // When showAd is false the advert is skipped this time and the flag is armed, so the next
        // menu load shows one. The 1 s delay lets the Loading panel appear first.
        if (GameManager.Instance.showAd)
        {
            Loading.SetActive(true);
            Invoke("ShowAd", 1f);
        }
        else
        {
            GameManager.Instance.showAd = true;
        }
        GiveReward();


    }
    public void ShowAd()
    {
        DMAD.Instance.ShowInterstitial();
        // HideLoading runs 2 s after the interstitial is requested, so Loading is visible for
        // about 3 s after Start in total.
        Invoke("HideLoading", 2f);
    }
    public void HideLoading()
    {
        // The first child is deactivated as well as the panel itself, so it stays hidden when
        // Loading is next activated.
        Loading.transform.GetChild(0).gameObject.SetActive(false);
        Loading.SetActive(false);
    }

    /// <summary>
    /// Checks three achievements, each with its own threshold and its own once-only flag: 4 or more
    /// ConWins with "Taken" pays 300, 49 or more Enemyeat with "MyFirstTime" pays 400, and a
    /// GlaxiIndex of 15 or more with "FirstTime" pays 1500. A flag is set to 1 after its payment,
    /// so each achievement pays only once. PlayReward reads the same "Taken" and "FirstTime" flags.
    /// </summary>
    public void GiveReward()
    {
        if(PlayerPrefs.GetInt("ConWins") >= 4)
        {
            if (PlayerPrefs.GetInt("Taken") == 0)
            {
                // Turning the bar off and then on re-enables it even if it is already active, so
                // anything it runs on enable restarts for each unlock.
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ACHIEVEMENT UNLOCKED";
                CoinsAnim.SetActive(true);
                // This depends on the CoinsAnim hierarchy: child 0, then its child 1, then that
                // child's child 0 must hold the Text. Reordering the children breaks every payout
                // that uses this path.
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+300";
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 300);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("Taken", 1);
            }
        }
        if(PlayerPrefs.GetInt("Enemyeat") >= 49)
        {
            if (PlayerPrefs.GetInt("MyFirstTime") == 0)
            {
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ACHIEVEMENT UNLOCKED";
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+400";
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 400);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("MyFirstTime", 1);
            }
        }
        if(PlayerPrefs.GetInt("GlaxiIndex") >= 15)
        {
            if (PlayerPrefs.GetInt("FirstTime") == 0)
            {
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ACHIEVEMENT UNLOCKED";
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+1500";
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1500);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("FirstTime", 1);
            }
        }
    }




    /// <summary>
    /// The "Played" counter goes up on each match start. When it reads exactly 4 on entry (the
    /// fifth start from 0), the next galaxy item is unlocked, and the scene load waits 1.5 s so the
    /// unlock bar can be seen. GoToNextScene then raises the counter to 5. In either branch scene
    /// index 3 is loaded. TeamAttack below is the same apart from setting isTeam.
    /// </summary>
    public void TimeAttack()
    {
        Loading.SetActive(true);
        GameManager.Instance.isTeam = false;
        if (PlayerPrefs.GetInt("Played") == 4)
        {
            AchievementBar.SetActive(false);
            AchievementBar.SetActive(true);
            AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
            // For example, with GlaxiIndex 2 the key "GlaxiOpened2" is written as 0 and GlaxiIndex
            // becomes 3.
            PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), 0);
            PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
            Invoke("GoToNextScene", 1.5f);
        }
        else
        {
            PlayerPrefs.SetInt("Played", PlayerPrefs.GetInt("Played") + 1);
            SceneManager.LoadScene(3);
        }

    }
    public void TeamAttack()
    {
        Loading.SetActive(true);
        GameManager.Instance.isTeam = true;
        if (PlayerPrefs.GetInt("Played") == 4)
        {
            AchievementBar.SetActive(false);
            AchievementBar.SetActive(true);
            AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
            PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), 0);
            PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
            Invoke("GoToNextScene", 1.5f);
        }
        else
        {
            PlayerPrefs.SetInt("Played", PlayerPrefs.GetInt("Played") + 1);
            SceneManager.LoadScene(3);
        }
    }
    public void GoToNextScene()
    {
        // This increment belongs to the delayed unlock path, so Played still goes up by one per
        // start.
        PlayerPrefs.SetInt("Played", PlayerPrefs.GetInt("Played") + 1);
        SceneManager.LoadScene(3);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles the exit menu only while none of these five panels is open, so pressing
        // back inside one of them does not also open the exit menu.
        if (!StorPanel.activeSelf && !Setting.activeSelf && !RatePopUp.activeSelf && !FirstLounch.activeSelf && !Achieve.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!ExitMenu.activeSelf)
                {
                    ExitMenu.SetActive(true);
                }
                else
                {
                    ExitMenu.SetActive(false);
                }
            }
        }
    }

    public void ExitPanel()
    {
        GameManager.Instance.isStop = false;
        ExitMenu.SetActive(false);
    }
    public void ShowAchievement()
    {
        RedDot.SetActive(false);
        Achieve.SetActive(true);
    }
    public void HideAchievement()
    {
        Achieve.SetActive(false);
    }
    public void Exit()
    {
        DMAD.Instance.LogEvent("ExitButtonClicked");
        Application.Quit();
    }

    public void RateUs()
    {
        Debug.Log("RateUs");
        DMAD.Instance.LogEvent("RateUsButtonClicked");
        // The URL to open comes from DMAD.ShowRateUs.
        Application.OpenURL(DMAD.Instance.ShowRateUs());
        GameManager.Instance.isStop = false;
    }
    public void MoreFun()
    {
        Debug.Log("More Fun");
        DMAD.Instance.LogEvent("MoreFunButtonClicked");
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }
    public void OpenFB(GameObject btn)
    {
        // The button's object name picks the action: "0" opens the page and may pay a reward, and
        // any other name calls ShareOnFacebook instead.
        if (btn.name == "0")
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                NoInterNet.SetActive(true);
                Debug.Log("Error. Check internet connection!");
            }
            else
            {
                // The 50-gem bonus is paid once, guarded by "fbGem". Start also hides the FB
                // button when that flag is 1. "ytGem" in OpenYouTube works the same way.
                if (PlayerPrefs.GetInt("fbGem") == 0)
                {
                    CoinsAnim.SetActive(true);
                    CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+50";
                    Invoke("DestroyTrophies", 2f);
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 50);
                    Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                    FB.SetActive(false);
                    PlayerPrefs.SetInt("fbGem", 1);
                }
                Application.OpenURL("https://www.facebook.com/examplestudio");
            }
        }
        else
            DMAD.Instance.ShareOnFacebook();

    }
    public void OpenYouTube(GameObject btn)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInterNet.SetActive(true);
            Debug.Log("Error. Check internet connection!");
        }
        else
        {
            if (PlayerPrefs.GetInt("ytGem") == 0)
            {
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+50";
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 50);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                YT.SetActive(false);
                PlayerPrefs.SetInt("ytGem", 1);
            }
            Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
        }
    }
    public void ShowSetting()
    {
        Setting.SetActive(true);
    }
    public void HideSetting()
    {
        Setting.SetActive(false);
    }
    public void Store()
    {
        StorPanel.SetActive(true);
    }
    public void Soundoff()
    {
        // AudioListener.pause stops all audio in the scene, not just effects. Music is controlled
        // separately through the AudioSource's mute.
        GameManager.Instance.isMute = true;
        SoundOffButton.SetActive(true);
        MusicButton.SetActive(false);
        AudioListener.pause = true;
    }
    public void SoundOn()
    {
        GameManager.Instance.isMute = false;
        SoundOffButton.SetActive(false);
        MusicButton.SetActive(true);
        AudioListener.pause = false;
    }
    public void MusicOn()
    {
        GameManager.Instance.isMusic = false;
        MusicOffBtn.SetActive(false);
        MusicOnBtn.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = false;
    }
    public void MusicOff()
    {
        GameManager.Instance.isMusic = true;
        MusicOnBtn.SetActive(false);
        MusicOffBtn.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = true;
    }
    public void RemoveAds()
    {
        // The "HideAds" key keeps the choice across sessions, and the DMAD calls apply it right
        // away.
        PlayerPrefs.SetInt("HideAds", 1);
        DMAD.Instance.isHideAds = true;
        DMAD.Instance.HideBanner();

    }
    public void RewardVid()
    {
        // The video is requested only when the device reports some network reachability.
        // GameManager's isFromGamePlay is set to false and isGemsRew to true before the request.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInterNet.SetActive(true);
        }
        else
        {

            GameManager.Instance.isFromGamePlay = false;
            GameManager.Instance.isGemsRew = true;
            DMAD.Instance.ShowRewardBasedVideo();
        }
    }
    public void HideNoInter()
    {
        NoInterNet.SetActive(false);
    }
    public void Vidclose()
    {
        NoVideo.SetActive(false);
    }
    public void Rateclose()
    {
        RatePopUp.SetActive(false);
    }
    public void FpackCloseclose()
    {
        // This only plays the "+200" animation and sets the flag. The 200 gems themselves were
        // written in Start.
        if (PlayerPrefs.GetInt("FirstTimeRew") == 0)
        {
            CoinsAnim.SetActive(true);
            CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+200";
            Invoke("DestroyTrophies", 2f);
            PlayerPrefs.SetInt("FirstTimeRew", 1);
        }
        FirstLounch.SetActive(false);



    }
    void DestroyTrophies()
    {
        // DestroyTrophies only hides CoinsAnim; nothing is destroyed, so the panel can be shown
        // again.
        CoinsAnim.SetActive(false);
    }

    public void EditName()
    {
        // An empty entry is ignored, so the stored name is never overwritten with an empty string.
        if (Entered_Name.text.Length > 0)
        {
            PlayerPrefs.SetString("Name", Entered_Name.text);
            Debug.Log(PlayerPrefs.GetString("Name"));
        }
    }
    public void GiveGems()
    {
        // This plays the "+50" animation only and does not change the stored gem count.
        CoinsAnim.SetActive(true);
        CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+50";
        Invoke("DestroyTrophies", 2f);
    }
    public void claimReward()
    {
        HR_Obj.claimReward();
    }

}
