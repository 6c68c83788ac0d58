/*
 * Marks the galaxies and skins that are unlocked according to PlayerPrefs. Each kind has a count
 * key and a numbered list of unlocked indices, and an item is shown as owned when any list entry
 * holds its position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public GameObject[] Glaxies;
    public GameObject[] Skins;

    private void Awake()
    {
        for (int i = 0; i < Glaxies.Length; i++)
        {
            // Checks entries 0 to GlaxiIndex−1; with GlaxiIndex 2 and entries 0 and 3, items 0 and
            // 3 are shown as unlocked.
            for (int opened = 0; opened < PlayerPrefs.GetInt("GlaxiIndex"); opened++)
            {
                if (i == PlayerPrefs.GetInt("GlaxiOpened" + opened))
                {
                    Glaxies[i].GetComponent<Image>().enabled = true;
                    Glaxies[i].transform.GetChild(0).gameObject.SetActive(false);
                    Glaxies[i].transform.GetChild(1).gameObject.SetActive(true);
                }
            }
        }
        for (int i = 0; i < Skins.Length; i++)
        {
            for (int opened = 0; opened < PlayerPrefs.GetInt("SkinIndex"); opened++)
            {
                if (i == PlayerPrefs.GetInt("SkinOpened" + opened))
                {
                    // Shows the item image and swaps the locked child for the unlocked one.
                    Skins[i].GetComponent<Image>().enabled = true;
                    Skins[i].transform.GetChild(0).gameObject.SetActive(false);
                    Skins[i].transform.GetChild(1).gameObject.SetActive(true);
                }
            }
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
