/*
 * Each frame, writes the level, score and high score into the attached tk2d text mesh. Score
 * values come from the GameController object's ScoreController and catch up only once per
 * secondsPrTick interval, never going down.
 */
using UnityEngine;

public class ShowScore : MonoBehaviour {
	private tk2dTextMesh textMesh;
	private ScoreController scoreController;
	
	public float secondsPrTick;
	private float delta;

	private int goalScore;
	private int goalHighScore;

	private float timeSinceStart;
	
	private int level = 1;
	
	void Start () {
		textMesh = GetComponent<tk2dTextMesh>();
		
		GameObject go = GameObject.Find("GameController");
		scoreController = go.GetComponent<ScoreController>();
		
		goalScore = 0;
		goalHighScore = scoreController.highScore; 
	}

	void Update () {
		delta = delta + Time.deltaTime;
		// Delta resets to zero, so any time past the interval is dropped rather than carried over.
		if(delta > secondsPrTick)
		{
			// Only raises the shown value; a lower currentScore leaves it unchanged.
			if(goalScore < scoreController.currentScore)
			{
				goalScore = scoreController.currentScore;
			}
			if(goalHighScore < scoreController.highScore)
			{
				goalHighScore = scoreController.highScore;
			}
			delta = 0;
		}
		
		timeSinceStart = timeSinceStart + Time.deltaTime;
		
		level = LevelController.GetInstance().currentLevel;
		
		string textToDisplay = "LEVEL: " + level.ToString() + "\n";
		textToDisplay = textToDisplay + "SCORE: " + goalScore.ToString() + "\n";
		textToDisplay = textToDisplay + "HIGH SCORE: " + goalHighScore.ToString();
		textMesh.text = textToDisplay;
		textMesh.Commit();
	}
}
