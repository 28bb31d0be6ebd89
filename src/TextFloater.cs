/*
 * Shows a text label that rises from its start position over animTime seconds, plays its sound
 * once, then destroys itself.
 */
using UnityEngine;

public class TextFloater : MonoBehaviour {
	public float scale = 6.0f;
	public float animTime = 10.0f;
	public float currentTime = 0.0f;
	public float speed = 2.0f;
	public string text = "UNINITIALIZED";
	
	private bool hasPlayedSound = false;

	Vector3 direction = new Vector3(0,1,0);
	private Vector3 startPos;
	// Use this for initialization
	void Start () {
		startPos = gameObject.transform.position;
		
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		textMesh.text = text;
		textMesh.Commit();
		gameObject.transform.localScale = new Vector3(scale,scale,1);
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		// Progress runs from 0 to 1, so the label rises speed units in total; the sound starts
		// once progress passes 0.1, which is after 1 second with the defaults.
		float s = currentTime/animTime;
		
		if(s >= 1) {
			s = 1;
			Destroy(gameObject);
			Destroy(this);
		}
		if(!hasPlayedSound && s > 0.1f) {
			hasPlayedSound = true;
			
			AudioSource sound = GetComponent<AudioSource>();
			sound.Play();
		}
		
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		textMesh.Commit();
		
		Vector3 newPos = startPos + (direction * speed * s);
		gameObject.transform.position = newPos;
	}
}
