using UnityEngine;

/// <summary>
/// The revive popup's five-second countdown, running while the popup shows. A free revive just
/// hides the popup; a video revive not taken in time ends the round.
/// </summary>
public class ReviveTimer : MonoBehaviour
{
    public bool isVid;
    private float timeLeft;

    public void StartTimer()
    {
        timeLeft = 5f;
    }

    void Update()
    {
        if (timeLeft <= 0)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0)
            return;
        if (isVid)
        {
            StartGame game = GameObject.Find("Canvas").GetComponent<StartGame>();
            game.ShowEndPopUp();
            game.Dead();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
