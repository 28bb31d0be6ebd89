/*
 * Shows one tutorial at a time from the level's current tutorial index, destroying the previously
 * shown one when the index changes.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {
	
	public Transform[] tutorials;

	private int lastTutorial = -1;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (LevelController.GetInstance () == null)
			return;
		
		var tutorial = LevelController.GetInstance ().tutorial;
		
		// An index equal to the array length is accepted, so the last tutorial is destroyed
		// without showing another.
		if (tutorial <= tutorials.Length && tutorial != lastTutorial) {
			print("Tutorial: " + tutorial);
			if (lastTutorial >= 0)
				Destroy(tutorials[lastTutorial].gameObject);

			if(tutorial < tutorials.Length) {
				// Moving the child "container" to local origin brings it into view.
				tutorials[tutorial].Find("container").transform.localPosition = new Vector3(0, 0, 0);
			}
			lastTutorial = tutorial;
		}
	}
}
