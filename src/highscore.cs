/*
 * Shows the saved high score; each frame it saves and shows enemyDiedCouter × 100 when that is
 * larger.
 */
using UnityEngine;
using UnityEngine.UI;

public class highscore : MonoBehaviour
{	
	public Text score;
	
	private int total;
	
	private int sum;
	
	private void Start()
	{
		total = PlayerPrefs.GetInt("HighScore");
	score.text= total.ToString();
		
	}
	
	private void Update()
	{
		sum = Constants.enemyDiedCouter * 100;
		// total is read only in Start, so while sum stays above it the score is saved every frame;
		// for example 6 kills over a stored 500 saves 600.
		if (sum > total)
		{
			PlayerPrefs.SetInt("HighScore", sum);
			score.text = sum.ToString();
		}
	}
}
