using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's random video reward: DMAD calls GiveReward after a rewarded video watched with
/// neither reward flag set.
/// </summary>
public class WatchVidReward : MonoBehaviour
{
    /// <summary>
    /// Adds a random multiple of 50 gems, from 50 to 500, and shows it on the menu.
    /// </summary>
    public void GiveReward()
    {
        int gems = Random.Range(1, 11) * 50;
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + gems);
        MainMenu menu = GameObject.Find("Canvas").GetComponent<MainMenu>();
        menu.CoinsAnim.SetActive(true);
        menu.CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+" + gems;
        menu.Invoke("DestroyTrophies", 2f);
        menu.Gems.text = PlayerPrefs.GetInt("Gems").ToString();
    }
}
