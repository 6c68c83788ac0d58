/*
 * Handles a click on a reward button by showing its image enlarged in the Tumb preview and hiding
 * the other controls. Depending on the button's PlayRevClick.Reward value, it saves a selected
 * galaxy or skin Id, or pays a gem reward under conditions matching MainMenu.GiveReward. Gem
 * totals are kept in the shared "Gems" PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayReward : MonoBehaviour
{
    public Image Tumb, Bonusbtn, selectbtn;
    public GameObject[] GemsReward;
    public GameObject buttn;
    public Text Gems;
    public void onBtnClick(GameObject btn)
	{
        Tumb.gameObject.SetActive(true);
        Bonusbtn.gameObject.SetActive(false);
        selectbtn.gameObject.SetActive(false);
        buttn.SetActive(false);
        // An active first child means the preview comes from that child's own child image, shown
        // at double size. Otherwise child 1 supplies the sprite.
        if (btn.transform.GetChild(0).gameObject.activeSelf)
        {
            Tumb.sprite = btn.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().sprite;
            Tumb.SetNativeSize();
            Tumb.transform.localScale = new Vector3(2f, 2f, 2f);
        }
        else
        {
            Tumb.sprite = btn.transform.GetChild(1).GetComponent<Image>().sprite;
            Tumb.SetNativeSize();  
                // "Glaxy" and "Skin" store the button's Id as the current selection. Each kind
                // gets its own preview scale because the sprites differ in native size.
                if (btn.GetComponent<PlayRevClick>().Reward == "Glaxy")
                {
                    Tumb.transform.localScale = new Vector3(1f, 1f, 1f);
                    PlayerPrefs.SetInt("SelectedGlaxy", btn.GetComponent<PlayRevClick>().Id);
                }
                else if (btn.GetComponent<PlayRevClick>().Reward == "Skin")
                {
                    Tumb.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    PlayerPrefs.SetInt("SelectedSkin", btn.GetComponent<PlayRevClick>().Id);
                }
                else
            {
                    Tumb.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                    btn.transform.GetChild(1).gameObject.SetActive(true);
            }
            // "300" and "1500" use the same "Taken" and "FirstTime" flags as MainMenu.GiveReward,
            // so whichever script pays first blocks the other.
            if (btn.GetComponent<PlayRevClick>().Reward == "300")
            {
                    if (PlayerPrefs.GetInt("ConWins") >= 4)
                    {
                        if (PlayerPrefs.GetInt("Taken") == 0)
                        {
                            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 300); 
                            Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                            PlayerPrefs.SetInt("Taken", 1);
                        }
                        else
                        {
                            Debug.Log("Already Taken");
                        }
                    }
            }
            else if (btn.GetComponent<PlayRevClick>().Reward == "400")
            {
                    if (PlayerPrefs.GetInt("Enemyeat") >= 49)
                    {
                    
                        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 400);
                        Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                        // Rather than setting a flag, the "400" reward resets Enemyeat to 0, so
                        // the 49-enemy threshold must be reached again before it pays again.
                        PlayerPrefs.SetInt("Enemyeat", 0);
                    }
            }
            else if (btn.GetComponent<PlayRevClick>().Reward == "1500")
            {
                    if (PlayerPrefs.GetInt("GlaxiIndex") >= 15)
                    {
                    if (PlayerPrefs.GetInt("FirstTime") == 0)
                    {
                        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1500);
                        Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                        PlayerPrefs.SetInt("FirstTime", 1);
                    }
                }
            }

        }
    }
}
