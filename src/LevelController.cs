/*
 * Raises the level number from play time and shows a floating LEVEL text on each rise. It also
 * steps a tutorial counter on timers and returns to StartScreen on Escape. GetInstance finds the
 * scene's LevelController once and caches it for other scripts.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	
	float tutTime = 0.0f;
	float gameTime = 0.0f;
	
	public int currentLevel = 1;
	public int tutorial = -1;
	public GameObject textFloater;
	
	void Start()
	{
		currentLevel = 1;
		tutorial = -1;
	}
	
	void Update()
	{
		gameTime += Time.deltaTime;
		// The divisor grows with the current level. Level 1 turns to 2 at 11.2 s; then, with
		// divisor 12.4, level 3 needs 24.8 s.
		int level = (int)(gameTime / (10 + currentLevel * 1.2) + 1);
		if (currentLevel < level) {
			currentLevel = level;
			GameObject floater = Instantiate(textFloater) as GameObject;
			floater.transform.position = new Vector3(3.5f, 3.0f, -0.5f);
			TextFloater textfloater = floater.GetComponent<TextFloater>();
			textfloater.text = "LEVEL " + currentLevel.ToString();
			textfloater.scale = 15.0f;
		}
		if (tutorial < 5) {
			tutTime += Time.deltaTime;
			// The first step, from -1 to 0, comes after 3 s; each later one comes after 7 s, up to
			// 5.
			if((tutTime > 7.0f) || ((tutorial == -1) && (tutTime > 3.0f))) {
				tutorial++;
				tutTime = 0.0f;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("StartScreen");
		}
	}
	
	public void advanceTutorialTo(int newt) {
		// Only moves the tutorial forward, and restarts its timer.
		if(tutorial < newt) {
			tutorial = newt;
			tutTime = 0;
		}
	}
	
	private static LevelController instance;
	public static LevelController GetInstance()
	{
		if (!instance)
		{
			instance = (LevelController)FindObjectOfType(typeof(LevelController));
			if (!instance)
				Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
		}
		return instance;
	}
	
}
