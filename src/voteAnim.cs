/*
 * Shakes the object each frame by adding sine offsets to its local x and y, and fixes z at -1.
 */
using UnityEngine;

public class voteAnim : MonoBehaviour
{
	float counter = 0.0f;
	public float strength = 1.0f;
	
	void Update() {
		counter += Time.deltaTime;
		transform.localPosition = new Vector3(
			transform.localPosition.x + Mathf.Sin(counter * 31.0f)/15.0f * strength, 
			transform.localPosition.y + Mathf.Sin(counter * 30.0f)/15.0f * strength, 
			-1.0f
		);
	}
}
