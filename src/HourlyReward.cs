using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives 100 gems once an hour. It is kept across scene loads, and MainMenu points its fields at
/// the menu's widgets; the next ready time is saved in PlayerPrefs, so the wait holds across loads.
/// </summary>
public class HourlyReward : MonoBehaviour
{
    public Text HourlyRewardTimerText, Gems, TrophiesParticle_Text;
    public GameObject claimRewardBtn, DailyReward_NotReady, TrophiesParticles_Parent, CoinsAnim;
    const int RewardGems = 100;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Outside the menu the widgets are destroyed and compare equal to null.
    void Update()
    {
        if (claimRewardBtn == null)
            return;
        TimeSpan left = NextRewardTime() - DateTime.Now;
        claimRewardBtn.SetActive(left <= TimeSpan.Zero);
        DailyReward_NotReady.SetActive(left > TimeSpan.Zero);
        if (left > TimeSpan.Zero)
        {
            HourlyRewardTimerText.text = left.ToString(@"hh\:mm\:ss");
        }
    }

    /// <summary>
    /// No saved time means the first reward, which is ready at once.
    /// </summary>
    DateTime NextRewardTime()
    {
        string saved = PlayerPrefs.GetString("NextHourlyReward");
        return saved == "" ? DateTime.MinValue : DateTime.Parse(saved, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    public void claimReward()
    {
        if (NextRewardTime() > DateTime.Now)
            return;
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + RewardGems);
        Gems.text = PlayerPrefs.GetInt("Gems").ToString();
        CoinsAnim.SetActive(true);
        TrophiesParticles_Parent.SetActive(true);
        TrophiesParticle_Text.text = "+" + RewardGems;
        Invoke("HideTrophies", 2f);
        PlayerPrefs.SetString("NextHourlyReward", DateTime.Now.AddHours(1).ToString("o", CultureInfo.InvariantCulture));
    }

    void HideTrophies()
    {
        CoinsAnim.SetActive(false);
        TrophiesParticles_Parent.SetActive(false);
    }
}
