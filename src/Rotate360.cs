/*
 * Spins the object about z in an endless linear iTween loop, clockwise with a negative value and
 * counter-clockwise with a positive one. Speed is the time of each loop pass.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Rotate360 : MonoBehaviour {

    public float Speed;
    public bool isRotat, isRev;
    int count;
	// Use this for initialization

	void Start () {
        // Rotation starts by itself only when isRotat is set. Otherwise callers start it through
        // StartRotation or StartRevRotation.
        if (isRotat)
        {
            if (isRev)
            {
                RevStartAnim();
            }
            else
            {
                StartAnim();
            }
        }

    }
    public void StartAnim()
    {
        // iTween's RotateBy treats the value as full turns, so -10 is ten clockwise turns every
        // Speed seconds.
        iTween.RotateBy(this.gameObject, iTween.Hash("z", -10f, "time", Speed, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
    }
    public void RevStartAnim()
    {
        iTween.RotateBy(this.gameObject, iTween.Hash("z", 10f, "time", Speed, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
    }

    /// <summary>
    /// count makes this start only once, so repeated calls do not stack tweens; StopRotation
    /// resets it.
    /// </summary>
    public void StartRotation()
    {
        if (count == 0)
        {
            StartAnim();
            count = 1;
        }
    }
    public void StartRevRotation()
    {
        RevStartAnim();
    }
    public void StopRotation()
    {
        // Only RotateBy tweens on this object are stopped. The angle is then reset to zero, so the
        // next start begins upright.
        iTween.Stop(this.gameObject, "RotateBy");
        count = 0;
        this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
