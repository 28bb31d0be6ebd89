/*
 * Animates an array of text meshes: each active entry fades in, holds, then fades out while
 * sliding right every frame, then snaps back and turns off. Setting megaSwitch starts every entry
 * at once on the next frame.
 */
using UnityEngine;


public class SugarTypeText : MonoBehaviour {

	private bool[] isTextOn;
	private float[] textTimer;
	private Vector3[] textOrigPos;
	public tk2dTextMesh[] text;
	public bool megaSwitch;
	Color orange = new Color(0.88f, 0.34f, 0.12f, 1.0f);

	public float textShowTime = 2.5f;
	public float easeTimer = 1.0f;

	void Start () {
		Debug.Log(text.Length);
		// Reading index 4 needs at least five text entries.
		Debug.Log (text[4].color);
		isTextOn = new bool[text.Length];
		textTimer = new float[text.Length];
		textOrigPos = new Vector3[text.Length];
		for(int i=0;i<text.Length;i++){
			isTextOn[i] = false;
			textTimer[i] = 0f;
			// Start positions are saved here so the per-frame drift can be undone once the cycle
			// ends.
			textOrigPos[i] = text[i].transform.localPosition;
			text[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			text[i].Commit();
		}
	}

	void Update () {
		// Entry 0 is forced transparent each frame and skipped by the loop, so it never shows.
		text[0].color = new Color(0f,0f,0f,0f);
		for(int i=1; i<text.Length;i++){
			if(isTextOn[i]){
				textTimer[i] += Time.deltaTime;
				// With easeTimer 1 and textShowTime 2.5, alpha rises with elapsed time until 1 s,
				// stays 1 until 1.5 s, then falls as 2.5 − elapsed to zero at 2.5 s.
				if(textTimer[i] < easeTimer){
					text[i].color = new Color(0.53f, 0.82f, 0.816f, textTimer[i]);
					text[i].transform.Translate(0.01f,0,0);
				}else if(textTimer[i] < textShowTime - easeTimer){
					text[i].color = new Color(0.53f, 0.82f, 0.816f, 1.0f);
					text[i].transform.Translate(0.01f,0,0);
				}else if(textTimer[i] <= textShowTime){
					text[i].color = new Color(0.53f, 0.82f, 0.816f, textShowTime-textTimer[i]);
					text[i].transform.Translate(0.01f,0,0);
				}else{
					text[i].color = new Color(0.53f, 0.82f, 0.816f, 0.0f);
					textTimer[i] = 0f;
					text[i].transform.localPosition = textOrigPos[i];
					isTextOn[i] = false;
				}
				
				text[i].Commit();
			}
		}

		if(megaSwitch){
			SwitchAll();
		}
	}

	void SwitchAll(){
		for(int i=0; i< text.Length;i++){
			isTextOn[i] = true;
			megaSwitch = false;
		}
	}

	void SwitchTextOn(int index){
		isTextOn[index] = true;
	}
}
