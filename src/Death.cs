/*
 * Fades and shrinks a dying sprite along with its MaskOverlay and SugarMolecule children, then
 * destroys them after three times maxSteps frames.
 */
using UnityEngine;

public class Death : MonoBehaviour {
	
	tk2dSprite sprite;
	tk2dSprite maskSprite;
	tk2dSprite sugarSprite;
	int steps;
	float scalingSpeed = 0.025f;
	float alphaChange;
	float speed = 0.025f;
	int maxSteps = 80;
	
	Vector3 origScale;
	
	float finalAlpha = 1f;
    
    void Start(){
    
    	sprite = GetComponent<tk2dSprite>();
    	maskSprite = transform.Find("MaskOverlay").GetComponent<tk2dSprite>();
    	sugarSprite = transform.Find("SugarMolecule").GetComponent<tk2dSprite>();
    	origScale = sprite.transform.localScale;
    	steps = 0;
    	
    }
    
    void Update(){
    	steps++;
    	// alphaChange rises by 1/maxSteps per frame and reaches exactly 1 at step 80, then stops
    	// changing while the faded object lingers until step 240.
    	if(alphaChange < 1)
    		alphaChange = (float)steps/maxSteps;
    	sprite.color = new Color(1,1,1,1-alphaChange*finalAlpha);
    	// The mask fades quadratically: at alphaChange 0.5 its alpha is 0.75, while the main
    	// sprite's is 0.5.
    	maskSprite.color = new Color(1,1,1,1-alphaChange*finalAlpha*(alphaChange*finalAlpha));
    	sugarSprite.color = new Color(1,1,1,1-alphaChange);
    	sprite.transform.localScale = new Vector3(origScale.x-origScale.x*0.8f*alphaChange,origScale.y-origScale.y*0.8f*alphaChange,origScale.z-origScale.z*0.2f*alphaChange);
    	
    	if(steps >= 3*maxSteps){
    		foreach(Transform child in transform){
    			Destroy(child.gameObject);
    		}
    		Destroy(sprite.gameObject);
    		Destroy(this);
    	}
    }
}
