using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a three-wedge pie of player, team 1 and team 2 scores from radial-filled child Images.
/// </summary>
public class PieGraph : MonoBehaviour 
{
	private float[] scores;
	// Array that stores the score values to be displayed.
	// Array that stores the colors for each of the corresponding scores.
	public Color[] wedgeColor;
	public Image wedgePrefabe;
	// Use this for initialization
	void Start () 
	{
     scores = new float[3];
        scores.SetValue(GameManager.Instance.PlayerScore,0);
        scores.SetValue(GameManager.Instance.Team1Score, 1);
        scores.SetValue(GameManager.Instance.Team2Score, 2);
    }
	
	public void MakeGraph()
	{	
		// If all scores are 0, every wedge is left empty.
		float totalScore = 0f;
		// Increment the total score value by adding all the scores together.
		for(int i = 0; i < scores.Length; i++)
		{
			totalScore += scores[i];
		}
		
		float lastWedgeFillAmount = 0f;
		// The last child is left out, so children must number one more than the scores, 4 for 3
		// wedges.
		for(int i = 0; i < gameObject.transform.childCount - 1; i++)
		{		
			// Set the size (fill amount) of the graph wedge to the percentage of the total claimed by its score.
			gameObject.transform.GetChild(i).GetComponent<Image>().fillAmount = totalScore > 0 ? scores[i] / totalScore : 0;
			
			// Set the rotation of the current wedge to start at the location where the last ended.
			gameObject.transform.GetChild(i).GetComponent<Image>().transform.rotation = Quaternion.Euler(0, 0, lastWedgeFillAmount);
			
			// Decrease next rotation amount by the fill amount of the current wedge.
			lastWedgeFillAmount -= gameObject.transform.GetChild(i).GetComponent<Image>().fillAmount * 360;		
		}

	}

	void Update()
	{
        scores.SetValue(GameManager.Instance.PlayerScore, 0);
        scores.SetValue(GameManager.Instance.Team1Score, 1);
        scores.SetValue(GameManager.Instance.Team2Score, 2);
        MakeGraph();
	}
}
