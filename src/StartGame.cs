/*
 * Sets up one round of play, deals with deaths, revives and the end of the round, and routes the
 * pause, audio and exit buttons. Start skins the player and galaxy from saved choices and spawns
 * enemies, either as two teams plus allies or as a free-for-all. DestroyObj splits on the dying
 * object: the player goes through Resurrection, and enemies are respawned by EnemyCreat and then
 * ResetEnemy. Shared GameManager flags, mainly isStop and isShield, pause play and protect the
 * player, while PlayerPrefs keep gems, wins and revive counts between rounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class StartGame : MonoBehaviour
{
    public GameObject Star;
    public GameObject PStar;
    /// <summary>
    /// Prefab cloned once per enemy slot in Start; the clones are kept and reused when enemies
    /// respawn.
    /// </summary>
    public GameObject Enemy;
    public GameObject Penemy;
    public GameObject Timer;
    public GameObject PieChart;
    public GameObject LeaderBoard;
    public GameObject Extra;
    public GameObject pausePopUp;
    public GameObject MyPlayer;
    public GameObject Glaxy;
    public GameObject NoVideo;
    public GameObject RevivePopUp;
    public GameObject EndPopUp;
    public GameObject Split;
    public GameObject Effect;
    public GameObject NoInterNet;
    /// <summary>
    /// Score of the last enemy destroyed in free mode; in team mode it keeps whatever value it last
    /// held.
    /// </summary>
    private float score;
    /// <summary>
    /// Number of revives used in this round, raised by StartShield and compared in Resurrection.
    /// </summary>
    int count;
    public GameObject ScorePopUp;
    public GameObject TeamColor;
    /// <summary>
    /// Number of enemies spawned; Start forces it to 11 in team mode.
    /// </summary>
    public int Ecount;
    public int Scount;
    public int NovaCount;
    /// <summary>
    /// Spawn area edges: x comes from elements 0 and 1, y from elements 2 and 3.
    /// </summary>
    public GameObject[] Bounds;
    public Sprite[] PlayerSprite;
    public Sprite[] GlaxySprite;
    /// <summary>
    /// Pie colours indexed like PlayerSprite, so a skin index also selects its team colour.
    /// </summary>
    public Color[] PieCharCol;
    /// <summary>
    /// Random skin indices for the two enemy teams, chosen in Start.
    /// </summary>
    int Team1ID;
    int Team2ID;
    /// <summary>
    /// Revive limit used in team mode while the saved Revive count is under 50.
    /// </summary>
    public int VideoRespawanTime;
    public GameObject MusicButton, MusicOnBtn, MusicOffBtn;
    public GameObject SoundOffButton;
    /// <summary>
    /// Candidate spawn points for a revived player, picked at random.
    /// </summary>
    public GameObject[] playerpos;
    public GameObject BgSound;
    public GameObject Loading;
    public GameObject CoinsAnim;
    public GameObject AchievementBar;
    CountTimer CTimer;
    private float r;
    private float g;
    private float b;

    private void Awake()
    {
        // Needs an object tagged CTimer that carries a CountTimer, or this throws before Start
        // runs.
        CTimer = GameObject.FindGameObjectWithTag("CTimer").GetComponent<CountTimer>();
        CTimer.AchievementBar = AchievementBar;
    }

    void Start()
    {
        // 7/12.1 is about 0.58, which rounds to 1, and 4/12.1 is about 0.33, which rounds to 0;
        // the two values are only logged.
        float vel1 = Mathf.RoundToInt(7f / 12.1f);
        float vel2 = Mathf.RoundToInt(4f / 12.1f);
        Debug.Log("Vel1: " + vel1);
        Debug.Log("Vel2: " + vel2);

        // Background music source that MusicOn and MusicOff mute and unmute.
        BgSound = GameObject.Find("Music").gameObject;
        DMAD.Instance.LogEvent("Scene_2");

        if (GameManager.Instance.isMute)
        {
            Soundoff();
        }
        else
        {
            SoundOn();
        }

        // A true isMusic means music is off, since MusicOff is the method that sets it to true.
        if (GameManager.Instance.isMusic)
        {
            MusicOff();
        }
        else
        {
            MusicOn();
        }
        // Clears the scores carried over from a previous round before any enemy spawns.
        GameManager.Instance.PlayerScore = 0;
        GameManager.Instance.Team1Score = 0;
        GameManager.Instance.Team2Score = 0;
        GameManager.Instance.MyPlayerScore = 0;
        GameManager.Instance.isSucssesful = false;
        // The saved skin index is used directly as an array index, so it must be below
        // PlayerSprite.Length.
        MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[PlayerPrefs.GetInt("SelectedSkin")];
        for (int i = 0; i < MyPlayer.transform.GetChild(1).transform.childCount; i++)
        {
            MyPlayer.transform.GetChild(1).transform.GetChild(i).GetComponent<Image>().sprite = PlayerSprite[PlayerPrefs.GetInt("SelectedSkin")];
        }
        for (int i = 0; i < Glaxy.transform.childCount; i++)
        {
            Glaxy.transform.GetChild(i).GetComponent<Image>().sprite = GlaxySprite[PlayerPrefs.GetInt("SelectedGlaxy")];
        }
        // Only the effect child at the galaxy index is switched on; the others keep their scene
        // state.
        Effect.transform.GetChild(PlayerPrefs.GetInt("SelectedGlaxy")).gameObject.SetActive(true);

        if (GameManager.Instance.isTeam)
        {
            Timer.SetActive(false);
            PieChart.SetActive(true);
            LeaderBoard.SetActive(false);
            TeamColor.SetActive(true);
            Ecount = 11;
        }
        else
        {
            Timer.SetActive(true);
            PieChart.SetActive(false);
            LeaderBoard.SetActive(true);
        }
        if (GameManager.Instance.isTeam)
        {
            Team1ID = Random.Range(0, PlayerSprite.Length);
            Team2ID = Random.Range(0, PlayerSprite.Length);
            // Both team IDs are redrawn until they differ from each other and from the player's
            // skin, so PlayerSprite needs at least three entries for the loop to end.
            while (Team1ID == PlayerPrefs.GetInt("SelectedSkin") || Team1ID == Team2ID || Team2ID == PlayerPrefs.GetInt("SelectedSkin"))
            {
                Team1ID = Random.Range(0, PlayerSprite.Length);
                Team2ID = Random.Range(0, PlayerSprite.Length);
            }
        }
        // Spawn position is uniform inside the Bounds box, and every clone goes under Penemy at
        // unit scale.
        for (int i = 0; i < Ecount; i++)
        {
            float xPos = Random.Range(Bounds[0].transform.position.x, Bounds[1].transform.position.x);
            float yPos = Random.Range(Bounds[2].transform.position.y, Bounds[3].transform.position.y);
            GameObject go = Instantiate(Enemy, new Vector3(xPos, yPos, 0), Quaternion.identity);
            go.name = "Enemy";
            go.transform.SetParent(Penemy.transform);
            go.transform.localScale = new Vector3(1, 1, 1);
            if (GameManager.Instance.isTeam)
            {
                // With 11 slots, indices 0–3 form Team1, 4–7 form Team2 and 8–10 become "Player"
                // allies that wear the player's sprite.
                if (i < 4)
                {
                    go.name = "Team1";
                    go.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[Team1ID];
                    // Each team member rewrites the same pie slice colour; slot 1 belongs to
                    // Team1, slot 2 to Team2 and slot 0 to the player's side.
                    PieChart.transform.GetChild(1).GetComponent<Image>().color = PieCharCol[Team1ID];
                    for (int j = 0; j < go.transform.GetChild(1).transform.childCount; j++)
                    {
                        go.transform.GetChild(1).transform.GetChild(j).GetComponent<Image>().sprite = PlayerSprite[Team1ID];
                    }
                    go.transform.localScale = new Vector3(go.transform.localScale.x + 0.1f, go.transform.localScale.y + 0.1f, 1);
                }
                else if (i < 8 && i > 3)
                {
                    go.name = "Team2";
                    go.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[Team2ID];
                    PieChart.transform.GetChild(2).GetComponent<Image>().color = PieCharCol[Team2ID];
                    for (int j = 0; j < go.transform.GetChild(1).transform.childCount; j++)
                    {
                        go.transform.GetChild(1).transform.GetChild(j).GetComponent<Image>().sprite = PlayerSprite[Team2ID];
                    }
                    go.transform.localScale = new Vector3(go.transform.localScale.x + 0.1f, go.transform.localScale.y + 0.1f, 1);
                }
                else
                {
                    go.transform.GetChild(0).GetComponent<Image>().sprite = MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite;
                    PieChart.transform.GetChild(0).GetComponent<Image>().color = PieCharCol[PlayerPrefs.GetInt("SelectedSkin")];
                    TeamColor.transform.GetChild(0).GetComponent<Image>().color = PieCharCol[PlayerPrefs.GetInt("SelectedSkin")];
                    for (int j = 0; j < go.transform.GetChild(1).transform.childCount; j++)
                    {
                        go.transform.GetChild(1).transform.GetChild(j).GetComponent<Image>().sprite = MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite;
                    }
                    go.name = "Player";
                }

            }
            else
            {
                // Free mode indexes PlayerSprite by slot, so Ecount must not exceed
                // PlayerSprite.Length.
                go.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[i];
                if (go.transform.GetChild(0).GetComponent<Image>().sprite == MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite)
                {
                    // An enemy that would share the player's sprite is given the last sprite
                    // instead, or the second-to-last when the selected skin index is 26.
                    if (PlayerPrefs.GetInt("SelectedSkin") == 26)
                        go.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[PlayerSprite.Length - 2];
                    else
                        go.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[PlayerSprite.Length - 1];
                }
            }
        }

        // With seven or more consecutive wins the round opens with a shield that SetShield removes
        // after 5 seconds.
        if (PlayerPrefs.GetInt("ConWins") >= 7)
        {
            MyPlayer.transform.GetChild(3).gameObject.SetActive(true);
            GameManager.Instance.isShield = true;
            Invoke("SetShield", 5f);
        }
    }

    public void HideLoading()
    {
        // Behind the end popup the round stays stopped.
        GameManager.Instance.isStop = EndPopUp.activeSelf;
        Loading.SetActive(false);
        // Invoked 1 second after ShowEndPopUp shows the loading overlay.
        Timer.transform.GetChild(0).GetComponent<Timer>().StartTimer();
    }
    public void PlayGame()
    {
        GameManager.Instance.isStop = false;
    }
    public void SetShield()
    {
        MyPlayer.transform.GetChild(3).gameObject.SetActive(false);
        GameManager.Instance.isShield = false;
    }
    /// <summary>
    /// Called when an object is eaten; the player's own object is recognised by its name together
    /// with a Move component.
    /// </summary>
    public void DestroyObj(GameObject Obj)
    {

        if (Obj.name == "Player" && Obj.GetComponent<Move>() != null)
        {
            // Protects the hidden player and stops dragging until StartShield restores it.
            GameManager.Instance.isShield = true;
            Obj.GetComponent<SphereCollider>().enabled = false;
            Obj.transform.GetChild(0).GetComponent<Image>().enabled = false;
            Obj.transform.GetChild(1).gameObject.SetActive(false);
            Obj.GetComponent<Move>().IsStopDrag = true;
            Obj.GetComponent<Move>().enabled = false;
            // Unpauses through the pause button logic so the Resurrection coroutine and the revive
            // timer can run.
            onResumeClick();
            StartCoroutine(Resurrection(Obj));
        }
        else
        {
            // The enemy is hidden instead of destroyed so that EnemyCreat can reuse the same
            // object.
            Obj.GetComponent<Enemy>().canDestroy = false;
            Obj.SetActive(false);
            if (!GameManager.Instance.isTeam)
            {
                score = Obj.GetComponent<Enemy>().Score;
            }
            StartCoroutine(EnemyCreat(Obj, score));
        }
    }
    /// <summary>
    /// The ad result is expected to come back through GiveReward; without a network only the
    /// no-internet popup opens.
    /// </summary>
    public void  WatchVid()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInterNet.SetActive(true);
        }
        else
        {
            GameManager.Instance.isFromGamePlay = true;
            GameManager.Instance.isGemsRew = false;

            DMAD.Instance.ShowRewardBasedVideo();
        }
    }
    public void HideNoInter()
    {
        NoInterNet.SetActive(false);
    }
    /// <summary>
    /// Reward from a watched video. On the end popup it adds the score once more, since
    /// ShowEndPopUp already added it once: a score of 12.4 rounds to 12, the popup shows +24 and
    /// Gems gains another 12. Before the end popup it acts as a revive.
    /// </summary>
    public void GiveReward()
    {
        if (GameManager.Instance.isTeam)
        {
            if (EndPopUp.activeSelf)
            {
                // Setting isSucssesful makes onContinueClick skip its own coin animation and go
                // straight home.
                GameManager.Instance.isSucssesful = true;
                EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
                int i = Mathf.RoundToInt(GameManager.Instance.MyPlayerScore);
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = ("+" + (i + i).ToString());
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + i);
                EndPopUp.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
            }
            else
            {
                RevivePopUp.SetActive(false);
                GameManager.Instance.isStop = false;
                StartShield(MyPlayer);
            }
        }
        else
        {
            GameManager.Instance.isSucssesful = true;
            ScorePopUp.transform.GetChild(9).gameObject.SetActive(false);
            int i = Mathf.RoundToInt(GameManager.Instance.PlayerScore);
            CoinsAnim.SetActive(true);
            CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = ("+" + (i + i).ToString());
            Invoke("DestroyTrophies", 2f);
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + i);
            ScorePopUp.transform.GetChild(7).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        }
    }
    /// <summary>
    /// Picks free, video or no revive. In team mode with fewer than 50 saved revives, video revives
    /// are offered while count is below VideoRespawanTime; from 50 on, the first three are free,
    /// the next two need a video and the rest end the round. Free mode always revives for free
    /// after 5 seconds.
    /// </summary>
    IEnumerator Resurrection(GameObject Obj)
    {
        if (GameManager.Instance.isTeam)
        {
            if (PlayerPrefs.GetInt("Revive") < 50)
            {
                if (count < VideoRespawanTime)
                {
                    // With no network or no rewarded video ready, the round ends right away and
                    // the video button is swapped for its fallback.
                    if (Application.internetReachability == NetworkReachability.NotReachable || !DMAD.Instance.isRewardedVideoReady())
                    {
                        GameManager.Instance.isStop = true;
                        ShowEndPopUp();
                        EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
                        EndPopUp.transform.GetChild(6).gameObject.SetActive(true);
                        Dead();
                    }
                    else
                    {
                        RevivePopUp.SetActive(true);
                        RevivePopUp.GetComponent<ReviveTimer>().isVid = true;
                        // Video revives do not call StartShield here; GiveReward does it once the
                        // video finishes.
                        RevivePopUp.GetComponent<ReviveTimer>().StartTimer();
                    }
                }
                else
                {
                    ShowEndPopUp();
                    Dead();
                }
            }
            else
            {
                if (count < 3)
                {
                    RevivePopUp.SetActive(true);
                    RevivePopUp.GetComponent<ReviveTimer>().isVid = false;
                    RevivePopUp.GetComponent<ReviveTimer>().StartTimer();
                    // Waits out the 5-second revive popup before the player reappears.
                    yield return new WaitForSeconds(5f);
                    StartShield(Obj);
                }
                else if (count < 5 && count >= 3)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable || !DMAD.Instance.isRewardedVideoReady())
                    {
                        GameManager.Instance.isStop = true;
                        ShowEndPopUp();
                        EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
                        EndPopUp.transform.GetChild(6).gameObject.SetActive(true);
                        Dead();
                    }
                    else
                    {
                        RevivePopUp.SetActive(true);
                        RevivePopUp.GetComponent<ReviveTimer>().isVid = true;
                        RevivePopUp.GetComponent<ReviveTimer>().StartTimer();
                    }
                }
                else
                {
                    GameManager.Instance.isStop = true;
                    ShowEndPopUp();
                    Dead();
                }
            }
        }
        else
        {
            RevivePopUp.SetActive(true);
            RevivePopUp.GetComponent<ReviveTimer>().StartTimer();
            yield return new WaitForSeconds(5f);
            StartShield(Obj);
        }
    }
    /// <summary>
    /// Ends the round: it freezes play, copies the live pie chart into the end popup and adds the
    /// round score to the saved gems.
    /// </summary>
    public void ShowEndPopUp()
    {
        RevivePopUp.SetActive(false);
        PieChart.SetActive(false);
        DMAD.Instance.ShowInterstitial();
        GameManager.Instance.isStop = true;
        Loading.SetActive(true);
        Invoke("HideLoading", 1f);
        EndPopUp.SetActive(true);
        // Copies every pie slice except the last child, keeping colour, rotation and fill.
        for (int i = 0; i < PieChart.transform.childCount - 1; i++)
        {
            Color c = PieChart.transform.GetChild(i).GetComponent<Image>().color;
            EndPopUp.transform.GetChild(2).transform.GetChild(i).GetComponent<Image>().color = c;
            EndPopUp.transform.GetChild(2).transform.GetChild(i).GetComponent<Image>().transform.rotation = PieChart.transform.GetChild(i).GetComponent<Image>().transform.rotation;
            EndPopUp.transform.GetChild(2).transform.GetChild(i).GetComponent<Image>().fillAmount = PieChart.transform.GetChild(i).GetComponent<Image>().fillAmount;
        }
        if (PlayerPrefs.GetInt("Enemyeat") >= 100)
        {
            // Adds 10% once the saved Enemyeat count reaches 100, so a score of 50 becomes 55.
            GameManager.Instance.MyPlayerScore = GameManager.Instance.MyPlayerScore + (GameManager.Instance.MyPlayerScore * 10) / 100;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable || !DMAD.Instance.isRewardedVideoReady())
        {
            EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
            EndPopUp.transform.GetChild(6).gameObject.SetActive(true);
        }
        else
        {
            EndPopUp.transform.GetChild(4).gameObject.SetActive(true);
            EndPopUp.transform.GetChild(6).gameObject.SetActive(false);
        }

        int score = Mathf.RoundToInt(GameManager.Instance.MyPlayerScore);
        // The gems label shows the balance from before this round's score is added on the next
        // lines.
        EndPopUp.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        EndPopUp.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = score.ToString();
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + score);
        // The video offer shows double the score, which matches the total after GiveReward adds it
        // a second time: 55 shows 110.
        EndPopUp.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = (score * 2).ToString();
    }
    public void Dead()
    {
        // A win means the player's score is strictly above both team scores; a tie counts as a
        // loss and resets ConWins.
        if (GameManager.Instance.PlayerScore > GameManager.Instance.Team1Score && GameManager.Instance.PlayerScore > GameManager.Instance.Team2Score)
        {
            // The checks run before the counters rise, so the unlock happens on the third win and
            // on the third straight win.
            if (PlayerPrefs.GetInt("Wins") == 2)
            {
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
                // Appends an entry to the unlocked-skin list that Store reads: entry SkinIndex
                // gets a skin number, then SkinIndex grows by one.
                PlayerPrefs.SetInt("SkinOpened" + PlayerPrefs.GetInt("SkinIndex"), 0);
                PlayerPrefs.SetInt("SkinIndex", (PlayerPrefs.GetInt("SkinIndex") + 1));
            }
            if (PlayerPrefs.GetInt("ConWins") == 2)
            {
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
                PlayerPrefs.SetInt("SkinOpened" + PlayerPrefs.GetInt("SkinIndex"), 1);
                PlayerPrefs.SetInt("SkinIndex", (PlayerPrefs.GetInt("SkinIndex") + 1));
            }
            PlayerPrefs.SetInt("Wins", PlayerPrefs.GetInt("Wins") + 1);
            PlayerPrefs.SetInt("ConWins", PlayerPrefs.GetInt("ConWins") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("ConWins", 0);
        }
        GameManager.Instance.isStop = true;
    }

    /// <summary>
    /// Puts the player back at a random spawn point with a shield and a blink animation, re-enables
    /// movement and collision, and counts the revive both in the saved Revive total and in count.
    /// </summary>
    public void StartShield(GameObject Obj)
    {
        PlayerPrefs.SetInt("Revive", PlayerPrefs.GetInt("Revive") + 1);
        int Rdpos = Random.Range(0, playerpos.Length);
        Obj.transform.localPosition = playerpos[Rdpos].transform.localPosition;
        Obj.transform.GetChild(3).gameObject.SetActive(true);
        Obj.transform.GetChild(0).GetComponent<Animator>().Play("BlinkingAnimation", -1, 0f);
        if (GameManager.Instance.isGiant)
        {
            GameManager.Instance.isGiant = false;
        }
        count = count + 1;
        Obj.GetComponent<Move>().IsStopDrag = false;
        Obj.GetComponent<Move>().canDestroy = true;
        Obj.GetComponent<SphereCollider>().enabled = true;
        Obj.GetComponent<Move>().enabled = true;
        Obj.transform.GetChild(0).GetComponent<Image>().enabled = true;
        Obj.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        Obj.transform.GetChild(1).gameObject.SetActive(false);
        // Clears the split flag on MyPlayer even when a different object was passed in.
        MyPlayer.transform.GetChild(0).GetComponent<StarCollision>().isSplit = false;
        // The shield and the isShield protection set in DestroyObj last 3 seconds after the player
        // returns.
        Invoke("StopShield", 3f);
    }
    public void StopShield()
    {
        MyPlayer.transform.GetChild(0).GetComponent<Animator>().Play("RotateAnim", -1, 0f);
        MyPlayer.transform.GetChild(3).gameObject.SetActive(false);
        GameManager.Instance.isShield = false;
    }

    /// <summary>
    /// After 3 seconds, moves the hidden enemy to a random spot, clears its AI flags and shows it
    /// again. Non-bonus enemies come back with a shield and a blink and can only be eaten once
    /// ResetEnemy runs; bonus enemies can be eaten at once.
    /// </summary>
    IEnumerator EnemyCreat(GameObject Obj, float Score)
    {
        yield return new WaitForSeconds(3f);
        float xPos = Random.Range(Bounds[0].transform.position.x, Bounds[1].transform.position.x);
        float yPos = Random.Range(Bounds[2].transform.position.y, Bounds[3].transform.position.y);
        Obj.GetComponent<SphereCollider>().enabled = true;
        Obj.GetComponent<Enemy>().isFromGiant = false;
        Obj.GetComponent<Enemy>().isAttack = false;
        Obj.GetComponent<Enemy>().isEscape = false;
        Obj.GetComponent<Enemy>().isWait = false;
        Obj.GetComponent<Enemy>().count = 0;
        if (!Obj.GetComponent<Enemy>().isBonus)
        {
            // Position and flags are set before SetActive so the enemy does not appear at its old
            // spot.
            Obj.transform.position = new Vector3(xPos, yPos, 0);
            Obj.transform.GetChild(0).GetComponent<Image>().enabled = true;
            Obj.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            Obj.transform.GetChild(1).gameObject.SetActive(false);
            Obj.transform.GetChild(0).GetComponent<EnemyCollision>().isSplit = false;
            Obj.transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            Obj.transform.position = new Vector3(xPos, yPos, Bounds[0].transform.position.z);
            Obj.GetComponent<Enemy>().canDestroy = true;
        }
        Obj.SetActive(true);
        if (!Obj.GetComponent<Enemy>().isBonus)
        {
            Obj.transform.GetChild(0).GetComponent<Animator>().Play("BlinkingAnimation", -1, 0f);
        }
        StartCoroutine(ResetEnemy(Obj));
    }

    /// <summary>
    /// Ends the 1.5-second grace period of a respawned non-bonus enemy by hiding its shield and
    /// allowing it to be eaten.
    /// </summary>
    IEnumerator ResetEnemy(GameObject Obj)
    {
        yield return new WaitForSeconds(1.5f);
        if (!Obj.GetComponent<Enemy>().isBonus)
        {
            Obj.transform.GetChild(0).GetComponent<Animator>().Play("RotateAnim", -1, 0f);
            Obj.transform.GetChild(3).gameObject.SetActive(false);
            Obj.GetComponent<Enemy>().canDestroy = true;
        }
    }
    public void onpauseClick()
    {
        pausePopUp.SetActive(true);
        GameManager.Instance.isStop = true;
    }
    public void onResumeClick()
    {
        pausePopUp.SetActive(false);
        GameManager.Instance.isStop = false;
    }
    public void onHomeClick()
    {
        Debug.Log(GameManager.Instance.isStop);
        // isStop is cleared before the scene changes so the menu scene does not start paused.
        GameManager.Instance.isStop = false;
        Debug.Log(GameManager.Instance.isStop);
        GameManager.Instance.ResestAll();
        // Loads the scene at build index 2.
        SceneManager.LoadScene(2);
    }
    public void onContinueClick()
    {
        // Without a video reward, shows the rounded score as the coin gain and goes home 2 seconds
        // later; with one, GiveReward has already shown the coins.
        if (!GameManager.Instance.isSucssesful)
        {
            if (GameManager.Instance.isTeam)
            {
                int i = Mathf.RoundToInt(GameManager.Instance.MyPlayerScore);
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = ("+" + i.ToString());
                Invoke("GoToHome", 2f);
            }
            else
            {
                int i = Mathf.RoundToInt(GameManager.Instance.PlayerScore);
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = ("+" + i.ToString());
                Invoke("GoToHome", 2f);
            }
        }
        else
        {
            GameManager.Instance.isStop = false;
            Debug.Log(GameManager.Instance.isStop);
            GameManager.Instance.ResestAll();
            SceneManager.LoadScene(2);
        }
    }
    public void GoToHome()
    {
        CoinsAnim.SetActive(false);
        if (GameManager.Instance.isTeam)
        {
            EndPopUp.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        }
        else
        {
            ScorePopUp.transform.GetChild(7).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        }
        GameManager.Instance.isStop = false;
        Debug.Log(GameManager.Instance.isStop);
        GameManager.Instance.ResestAll();
        SceneManager.LoadScene(2);
    }
    public void Soundoff()
    {
        SoundOffButton.SetActive(true);
        GameManager.Instance.isMute = true;
        MusicButton.SetActive(false);
        // Pauses every audio source through the listener, unlike the music buttons, which mute
        // only BgSound.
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

    public void Vidclose()
    {
        NoVideo.SetActive(false);
    }

    void DestroyTrophies()
    {
        CoinsAnim.SetActive(false);
    }
}
