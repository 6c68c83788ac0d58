using UnityEngine;

/// <summary>
/// Kept across scene loads; MainMenu and StartGame hand it their scene's achievement bar in Awake.
/// </summary>
public class CountTimer : MonoBehaviour
{
    public GameObject AchievementBar;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
