/*
 * Waits DelayInScene seconds, then loads the scene named "MainMenu".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashStory : MonoBehaviour
{

    public float DelayInScene = 5;
    // Use this for initialization
    void Start()
    {
        Invoke("NextScene", DelayInScene);
    }

    public void NextScene()
    {

        SceneManager.LoadScene("MainMenu");
    }
}
