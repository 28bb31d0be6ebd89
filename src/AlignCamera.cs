/*
 * On start, shifts the camera along x by how far the screen's aspect ratio is wider than 4:3,
 * keeping its y and z.
 */
using UnityEngine;

[ExecuteInEditMode]

public class AlignCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int height = Screen.height;                       // get the height of the screen
		int width = Screen.width;
		float aspectRatio = (float) width / height;
		Debug.Log ("Aspect ratio: " + aspectRatio);
		// At 4:3 the offset is 1.3333 × 10 − 13.333333 ≈ 0; at 16:9 it is 17.778 − 13.333 ≈ 4.44,
		// which becomes the camera's x.
		float extraSpace = aspectRatio * 10.0f - 13.333333f;
		Debug.Log ("Extra space through different aspect ratio: " + extraSpace);
		transform.position = new Vector3(extraSpace, transform.position.y, transform.position.z);
	}
}
