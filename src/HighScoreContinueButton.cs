/*
 * A button that loads StartScreen when a left click lands inside its renderer bounds.
 */
using UnityEngine;

public class HighScoreContinueButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void play() {
        Debug.Log("Play!");
        Application.LoadLevel("StartScreen");
    }
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButtonDown(0)){

			Vector3 mouse = Input.mousePosition;
			mouse = Camera.main.ScreenToWorldPoint(mouse);
			
			Bounds bounds = renderer.bounds;
			
			// Takes the bounds' own depth so that only x and y decide containment.
			mouse.z = bounds.center.z;
		
			if(bounds.Contains(mouse)){
					play();
			}
		}
	}
}
