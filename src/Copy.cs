/*
 * Acts as a sugar dispenser. Whenever the level changes, it dispenses once if its sugarType
 * belongs to that level. After its first dispense, a left click on its collider dispenses again.
 * Each dispense instantiates box, gives its Sugar this type and this dispenser, and plays the
 * animation clip for the type.
 */
using UnityEngine;

public class Copy : MonoBehaviour {

    private tk2dSprite sprite;
    BoxCollider collider;
    public int sugarType;
    public GameObject box;
    bool spawnerActive = false;

    /// <summary>
    /// Indexed by sugarType - 1, so sugarType must be 1 to 7.
    /// </summary>
    private string[] sugarStrings = new string[]{"s2","s3","s1","s4","s6","s7","s5"};
    
    int oldlevel;
    
	// Use this for initialization
	void Start () {
        sprite = GetComponent<tk2dSprite>();
        collider = GetComponent<BoxCollider>();
	}

    void Update()
    {
        int level = LevelController.GetInstance().currentLevel;
        // oldlevel starts at 0, so the first Update on any level counts as a change.
        if(oldlevel!=level)
        {
            // Level 1 unlocks types 1 to 3; any later level n unlocks only type n + 2, so level 2
            // gives type 4.
            if(level ==1)
            {
                if(sugarType <= 3 )
                    dispense();
            }
            else if(sugarType == level +2)
                dispense();


            oldlevel = level;
        }
           

        if (Input.GetMouseButtonDown(0)&&spawnerActive)
        {
            if (collider != null)
            {
                Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (collider.bounds.IntersectRay(r))
                {
                    dispense();
                }
            }
        }
    }


    public void dispense()
    {
        GameObject sugar = (GameObject)Instantiate(box);

        tk2dSpriteAnimator anim = sugar.GetComponent<tk2dSpriteAnimator>();
   
        sugar.GetComponent<Sugar>().type = sugarType;
        sugar.GetComponent<Sugar>().dispenser = this;
        print("trying to play sugar type " +sugarType);
        anim.StopAndResetFrame();
        anim.Play(sugarStrings[sugarType - 1]);
        print("trying to dispense "+sugarStrings[sugarType-1]+" internal id: "+ anim.GetClipIdByName(sugarStrings[sugarType-1]));
        anim.transform.position = sprite.transform.position;
        anim.transform.rotation = sprite.transform.rotation;
        AudioSource pop = gameObject.GetComponent<AudioSource>();
        if(pop!=null)
        {
            pop.Play();
        }

        // Click dispensing stays disabled until this first dispense.
        spawnerActive = true;
    }
} 
