using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down the solo round while the game is not stopped and ends it at zero with the score
/// popup and the gem payout.
/// </summary>
public class Timer : MonoBehaviour
{
    public float Duration = 60;
    private float timeLeft;
    private bool isRunning;

    public void StartTimer()
    {
        timeLeft = Duration;
        isRunning = true;
    }

    void Update()
    {
        if (!isRunning || GameManager.Instance.isStop)
            return;
        timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
        int seconds = Mathf.CeilToInt(timeLeft);
        GetComponent<Text>().text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
        if (timeLeft == 0)
        {
            isRunning = false;
            EndRound();
        }
    }

    /// <summary>
    /// Shows the score and the gems from before the payout, credits the rounded score, offers the
    /// double-gems video only when one can play, then counts the win or loss.
    /// </summary>
    void EndRound()
    {
        GameManager.Instance.isStop = true;
        StartGame game = GameObject.Find("Canvas").GetComponent<StartGame>();
        int score = Mathf.RoundToInt(GameManager.Instance.PlayerScore);
        game.ScorePopUp.SetActive(true);
        game.ScorePopUp.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = score.ToString();
        game.ScorePopUp.transform.GetChild(7).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + score);
        game.ScorePopUp.transform.GetChild(9).gameObject.SetActive(DMAD.Instance.isInternetAvailable() && DMAD.Instance.isRewardedVideoReady());
        game.Dead();
    }
}
