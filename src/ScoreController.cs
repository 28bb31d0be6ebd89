/*
 * Keeps the running score and the best seen. addScore adds multiplier × sugarSize while alive is
 * true and spawns a floating label at the source, Update lifts highScore whenever the score passes
 * it, and each scene load resets the score and takes highScore from the manager's first stored
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreController : MonoBehaviour {

    public int currentScore;
    public int highScore;
    public GameObject textFloater;
    public bool alive = true;
	// Use this for initialization
	void Start () 
    {       
        currentScore = 0;
	}
    
    void OnLevelWasLoaded(int level) 
    {
        currentScore = 0;
		List<Scores> list = HighScoreManager._instance.GetHighScore();
		if (list.Count > 0)
            highScore = list[0].score;
        
    }

	

	public void addScore(PathogenController source, int multiplier, int sugarSize) 
    {
		if (alive) 
        {
			// For example, sugarSize 4 with multiplier 3 adds 12 and the label reads "4X3", while
			// multiplier 1 would show just "4".
			currentScore += multiplier*sugarSize;
			
			GameObject newText = Instantiate(textFloater) as GameObject;
			TextFloater floatText = newText.GetComponent<TextFloater>();
			floatText.animTime = 2;
			floatText.transform.position = source.transform.position;
			if (multiplier == 1)
				floatText.text = sugarSize.ToString();
			else
				floatText.text = sugarSize.ToString()+"X"+multiplier.ToString();
			floatText.scale = 5;
		}

	}
	
	// Update is called once per frame
	void Update () 
    {
		if (currentScore > highScore) 
        {
			highScore = currentScore;
		}
	}
}
