/*
 * Shows the end-of-game high score screen with Unity's immediate-mode GUI. Start copies the saved
 * list and the last score from HighScoreManager._instance, and OnGUI redraws every frame from
 * those fields. If the score ranks, OnGUI shows a name field and an Add Score button. That button
 * saves the score locally, reloads the list, posts named scores online, then sets score to -1 and
 * alreadyEnteredHighscore so the form is not drawn again. A click near this object in Update, or a
 * call to play, loads StartScreen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HighScoreMenuController : MonoBehaviour {
	/// <summary>
	/// Prefab cloned by makeText; it must carry a tk2dTextMesh component.
	/// </summary>
	public Transform HighScoreText;

	int score;
	int clearCount = 0;
	List<Scores> highscore;
	bool alreadyEnteredHighscore;
	string playerName = "Anonymous";

	void Start(){
		highscore = HighScoreManager._instance.GetHighScore();
		score = HighScoreManager._instance.currentScore;
		alreadyEnteredHighscore = false;
	}

	void ButtonClicked(GameObject _obj)
	{
		print("Clicked button:" + _obj.name);
	}

	void makeText(string text, float x, float y){
		// Spawns the prefab at world (x, y, 0); Commit is what makes the tk2d mesh show the new
		// text.
		Transform textObject = (Transform)Instantiate(HighScoreText, new Vector3(x, y, 0), Quaternion.identity);
		tk2dTextMesh sc = textObject.GetComponent<tk2dTextMesh>();
		sc.text = text;
		sc.Commit();
	}

	public void clear(){
		clearCount++;
		// Only the fifth call wipes the leaderboard. Calls one to four just count up, and the
		// counter returns to 0, so five more calls are needed for the next wipe.
		if(clearCount > 4){
			HighScoreManager._instance.ClearLeaderBoard();
			// Reload the list so the table drawn by OnGUI matches the cleared board.
			highscore = HighScoreManager._instance.GetHighScore();
			clearCount = 0;
		}
	}

	public void play(){
		Debug.Log("Play!");
		Application.LoadLevel("StartScreen");
	}

	void Update(){
		if (Input.GetMouseButtonDown(0)){
			Vector3 mousePos = Input.mousePosition;
			mousePos = Camera.main.ScreenToWorldPoint(mousePos);

			float mouseX = mousePos.x;
			float mouseY = mousePos.y;

			float distanceX = Mathf.Abs(mouseX - transform.position.x);
			float distanceY = Mathf.Abs(mouseY - transform.position.y);

			// The hit area is an open square of side 2 centred on this object, in world units on x
			// and y only.
			if(distanceX < 1){
				if(distanceY < 1){
					play();
				}
			}
		}
	}

	void OnGUI() {
		// width is half the screen by integer division, e.g. 1024 gives 512, so width / 12 is
		// about 42.7 pixels; scaleH maps a 768-pixel-high screen to 0.8, so a size of 30 becomes
		// 24.
		float width = Screen.width / 2;
		float scaleH = Screen.height/ 768.0f*0.8f;
		
		char c = Event.current.character;

		if (c >= 'a' && c <= 'z') //regular lowercase alphabet
		{ }
		else if (c >= 'A' && c <= 'Z') //regular uppercase alphabet
		{ }
		else if (c >= '0' && c <= '9') //regular number
		{ }
		else
		{
			// Blanking the character of this event keeps the TextField from receiving it, so typed
			// names hold only ASCII letters and digits.
			Event.current.character = '\0';
		}

		int rank =  HighScoreManager._instance.getRank(score);

		GUIStyle myStyle = new GUIStyle();
		myStyle.fontSize = (int)(30 * scaleH);
		myStyle.fontStyle = FontStyle.Bold;
	
		bool addSome = false;

		GUILayout.Space(Screen.height / 10);

		// A rank of -1 means the score misses the table; a zero score shows this message whatever
		// its rank.
		if((rank == -1 && !alreadyEnteredHighscore) || score == 0){
			GUILayout.Space(Screen.height / 6);
			GUILayout.BeginHorizontal();
			myStyle.alignment = TextAnchor.MiddleLeft;
			myStyle.fontSize = (int)(20 * scaleH);
			GUILayout.Label("", myStyle, GUILayout.Width(width / 12));
			GUILayout.Label("Your Score is " + score + ".\nUnfortunately that wasn't quite enough for the highscore.\nYou should try again!", myStyle, GUILayout.Width(width / 6));
			GUILayout.EndHorizontal();
			myStyle.alignment = TextAnchor.MiddleCenter;

			myStyle.fontSize = (int)(20 * scaleH);

			addSome = true;
		}
		if(rank != -1 && score > 0){
			GUILayout.Space(Screen.height / 6);
			GUILayout.BeginHorizontal();
			myStyle.alignment = TextAnchor.MiddleLeft;
			myStyle.fontSize = (int)(25*scaleH);
			GUILayout.Label("", myStyle, GUILayout.Width(width / 12));
			GUILayout.Label("Well done! You're in the top 10! Your Score is " + score, myStyle, GUILayout.Width(width / 6));
			GUILayout.EndHorizontal();
			myStyle.alignment = TextAnchor.MiddleCenter;
			myStyle.fontSize = (int)(30 * scaleH);
			GUILayout.BeginHorizontal();
			GUILayout.Label("", myStyle, GUILayout.Width(width / 12));
			
			// GUI.skin.textField returns the skin's own style object, so these size and alignment
			// changes also reach other text fields drawn with this skin.
			GUIStyle fieldstyle = GUI.skin.textField;
			fieldstyle.fontSize = (int)(20*scaleH);
			fieldstyle.alignment = TextAnchor.MiddleCenter;

			GUILayout.Label("Name :", myStyle, GUILayout.Width(width / 6), GUILayout.Height(width / 12));
			
			playerName = GUILayout.TextField(playerName, fieldstyle, GUILayout.Width(width / 3), GUILayout.Height(width / 12));

			GUIStyle buttonstyle = GUI.skin.box;
			buttonstyle.fontSize = (int)(20 * scaleH);
			buttonstyle.alignment = TextAnchor.MiddleCenter;
			if(GUILayout.Button("Add Score", buttonstyle, GUILayout.Width(width / 6), GUILayout.Height(width / 12))){
				// An emptied name field is saved as Anonymous, and Anonymous entries are kept only
				// locally.
				if(playerName.Length == 0){
					playerName="Anonymous";
				}
				HighScoreManager._instance.SaveHighScore(playerName, score);

				highscore = HighScoreManager._instance.GetHighScore();
			
				if(!playerName.Equals("Anonymous")){
					GameObject.Find("OnlineHighScoreControl").GetComponent<HSController>().addScore(playerName,score);
				}
			
				// With score at -1, neither block above passes its test on later frames.
				score = -1;
				alreadyEnteredHighscore = true;
			}
			GUILayout.EndHorizontal();
			addSome = true;
		}

		GUILayout.BeginHorizontal();
		GUILayout.Label("", myStyle, GUILayout.Width(width / 3));
		GUILayout.EndHorizontal();

		// Pads the top when neither block was drawn, such as after a score has been entered.
		if(!addSome)
			GUILayout.Space(Screen.height / 20);

		myStyle.alignment = TextAnchor.LowerRight;
		GUI.contentColor = Color.red;
		myStyle.fontSize = (int)(20 * scaleH);
		GUILayout.BeginHorizontal();
		GUILayout.Label("", myStyle, GUILayout.Width(width / 12));
		myStyle.alignment = TextAnchor.MiddleLeft;
		GUILayout.Label("", myStyle, GUILayout.Width(width / 6));
		GUILayout.Label("", myStyle, GUILayout.Width(width / 6));
		GUILayout.EndHorizontal();
		myStyle.fontSize = (int)(40 * scaleH);
		myStyle.alignment = TextAnchor.LowerRight;
		GUILayout.Space(Screen.height / 30);
		int place = 1;
		GUI.color = Color.red;
		// The font starts at 40 and shrinks by 5 for each of the first four places, giving 35, 30,
		// 25, then 20 for every later row (all times scaleH).
		foreach (Scores entry in highscore)
		{
			if(place <= 4)
				myStyle.fontSize -= (int)(5*scaleH);
			GUILayout.BeginHorizontal();
			GUILayout.Label("", myStyle, GUILayout.Width(width / 12));
			myStyle.alignment = TextAnchor.LowerRight;
			GUILayout.Label(" " + place + ".", myStyle, GUILayout.Width(width / 12));
			GUILayout.Label("" + entry.score, myStyle, GUILayout.Width(width / 6));
			myStyle.alignment = TextAnchor.MiddleLeft;
			GUILayout.Label("", myStyle, GUILayout.Width(width / 6));
			GUILayout.Label(entry.name, myStyle, GUILayout.Width(width / 3));
			GUILayout.Label("", myStyle, GUILayout.Width(width / 6));
			GUILayout.EndHorizontal();
			place++;
		}
	}
}

/// <summary>
/// One leaderboard entry: a score with the name it was saved under.
/// </summary>
public class Scores
{
	public int score;
	public string name;
}
