using UnityEngine;

/// <summary>
/// Holds the settings and round state shared by the menu and gameplay scenes; it lives on a
/// Splash scene object kept across scene loads.
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager instance;

    // isMusic is inverted: true means the music is muted.
    public bool isMute, isMusic, isTeam, isStop, isFromGamePlay, isGemsRew, showAd, isSucssesful, isShield, isGiant;
    public int RateCount;
    public float PlayerScore, Team1Score, Team2Score, MyPlayerScore;

    /// <summary>
    /// Lazily finds the GameManager in the scene and keeps it across scene loads.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
                if (instance)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Clears the round's scores and flags before the menu loads again.
    /// </summary>
    public void ResestAll()
    {
        PlayerScore = 0;
        Team1Score = 0;
        Team2Score = 0;
        MyPlayerScore = 0;
        isStop = false;
        isShield = false;
        isGiant = false;
        isSucssesful = false;
    }
}
