using UnityEngine;

/// <summary>
/// Currently has no behaviour; both methods are empty.
/// </summary>
public class ScaleBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {

      

    }


    // Update is called once per frame
    void Update () {
	}
    
}
