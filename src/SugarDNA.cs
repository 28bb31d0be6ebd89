/*
 * Stores a sugar's sprite index and size: setType records both and shows sprite "s" followed by
 * the type, and getType returns the stored index.
 */
using UnityEngine;

public class SugarDNA : MonoBehaviour {
    public int spriteIndex;
    public int sugarSize;
    private tk2dSprite sprite;
    private string[] sugarSequence = new string[] { "s5", "s1", "s6", "s2", "s3", "s0", "s7", "s4", "s8" };

    // Use this for initialization
    void Start () {
	
	}

    public int getType() {
        int currentLevel = LevelController.GetInstance().currentLevel + 1;
        // Levels 1 to 3 keep their value, level 4 becomes 5 and level 5 becomes 7. Random.Range
        // then picks from 0 up to one less than this bound.
        if (currentLevel > 3) {
            currentLevel = 2 * currentLevel - 3;
        }
        int sugarType = Random.Range(0, currentLevel);
        print("setting dna sprite");
        return spriteIndex;
    }

    public void setType(int type, int sugarSize)
    {
        sprite = GetComponent<tk2dSprite>();
        spriteIndex = type;
        this.sugarSize = sugarSize;
        sprite.SetSprite("s" + type);
    }
}
