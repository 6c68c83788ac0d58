/*
 * Starts a linear iTween scale animation on this GameObject from inspector values, in Start and
 * again each time OnEnable runs. ScaleByFlag wins over ScaleToOnceFlag, and with neither set the
 * default loops ScaleTo.
 */
using UnityEngine;

public class ScaleUpDown : MonoBehaviour {

	public float xScale;

	public float yScale;

	public float time;

	public bool ScaleToFlag;

	public bool ScaleByFlag;

	public bool ScaleToOnceFlag;

	// Use this for initialization
	void Start () {

		// ScaleBy multiplies the current scale by xScale and yScale, and pingPong swings back and
		// forth without end.
		if (ScaleByFlag) {
			iTween.ScaleBy (this.gameObject, iTween.Hash ("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
		} else if (ScaleToOnceFlag) {

			// Plays once: scales to the given x and y over time seconds, then stops.
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));

		} else {
			// Default case: loops between the current scale and the target, pingPong style.
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

		}
	}
	void OnEnable(){
		if (ScaleByFlag) {
			iTween.ScaleBy (this.gameObject, iTween.Hash ("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
		} else if (ScaleToOnceFlag) {

			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear));

		} else {
			iTween.ScaleTo (this.gameObject, iTween.Hash ("x", xScale, "y", yScale, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

		}
	}
}
