/*
 * Tracks the player cell's life and shows it through colour. Each Update regenerates life up to
 * startLife unless UpdateLife registered a hit since the previous Update, and MembraneColourUpdate
 * recolours the membrane's three child layers and the interior sprite from the life fraction. When
 * UpdateLife drives life to zero, it destroys the membrane, passes the score to the high-score
 * manager, stops scoring, shows the game-over mesh and loads the high-score scene four seconds
 * later, while Update keeps enlarging the interior.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour {

    public float startLife = 50;
    private float currentLife;
    public float regenerationPrSecond = 0.1f;
    private float startScale;
    private GameObject wall;
    public AudioClip gameoversound;
    /// <summary>
    /// UpdateLife sets this and the end of every Update clears it, so a hit skips the next frame's
    /// regeneration.
    /// </summary>
    bool hasBeenHitThisTurn = false;
    bool update = true;

    public Transform cellInterior;

    private Color dark = new Color(24.0f/255.0f,66.0f/255.0f,75.0f/255.0f,255.0f/255.0f);
    private Color blue = new Color(0.11f, 0.6f, 0.62f, 0.1f);
	private Color interiorStart = new Color(136f/255f,207f/255f,211f/255f,52f/255f);
	private Color interiorEnd = new Color(206f/255f,57f/255f,51f/255f,182f/255f);
	// Use this for initialization
	void Start () {
        this.currentLife = this.startLife;
        wall = GameObject.Find("Membrane");
        startScale = wall.transform.localScale.x;        
	}
	
	// Update is called once per frame
	void Update () {
	    if(currentLife <= 0){
	        // The per-frame factor 1 + 0.5·deltaTime compounds to roughly 1.65× per second at any
	        // frame rate.
	        cellInterior.localScale *= (1 + Time.deltaTime*0.5f);
            print("scaling cell!");
	    }
	    if(!update){
	        return;
	    }
	    if(!hasBeenHitThisTurn){
	        if(currentLife > 0){
                // At the default 0.1 per second, climbing from 25 back to the default cap of 50
                // takes 250 seconds. A cell at zero never regenerates.
                currentLife += Time.deltaTime * regenerationPrSecond;
                if (currentLife > startLife) {
                    currentLife = startLife;
                }
                MembraneColourUpdate();
            }
        }
        hasBeenHitThisTurn = false;
	}
	
	
	void LoadMenu() {
		Application.LoadLevel("HighScoreScreen");
	}

    public void UpdateLife(float delta) {
        hasBeenHitThisTurn = true;
        currentLife -= delta;
        if (currentLife < 0) {
            currentLife = 0;
        }
        MembraneColourUpdate();
        if (currentLife == 0) {
            Destroy(wall);
            GameObject gameController = GameObject.Find("GameController");
            ScoreController scoreController = gameController.GetComponent<ScoreController>();
			HighScoreManager._instance.setScore(scoreController.currentScore);

            scoreController.alive = false;
            GameObject gameover = GameObject.Find("Gameover");
            MeshRenderer mr = gameover.GetComponent<MeshRenderer>();
            mr.enabled = true;
            Invoke("LoadMenu", 4);
        }
    }

    public void MembraneColourUpdate() {
        if (wall == null)
            return;
        // Each layer covers one third of the life fraction t: c ramps over 0–1/3, b over 1/3–2/3
        // and a over 2/3–1, each eased by smoothstep 3x²−2x³. At t = 0.5, a = 0 (child 0 blue), b
        // = 0.5 (child 1 halfway) and c = 1 (child 2 dark), so child 0 fades first as life drops.
        float t = (currentLife / startLife);
        float a = 0;
        if (t > 0.6666666f) {
            a = (t - 0.6666666f) / 0.333333f;
        }
        float b = 0f;
        if (t > 0.6666666f)
        {
            b = 1;
        }
        else if (t < 0.333333f)
        {
            b = 0;
        }
        else
        {
            b = (t - 0.333333f) / 0.333333f;
        }

        float c = 0f;
        if (t >= 0.3333333f) {
            c = 1;
        } else {
            c = t / 0.333333f;
            
        }
        Transform layer = wall.transform.GetChild(2);
        tk2dSprite sprite = layer.GetComponent<tk2dSprite>();
        sprite.color = Color.Lerp(blue, dark, 3*c*c - 2*c*c*c);

        
        layer = wall.transform.GetChild(1);
        sprite = layer.GetComponent<tk2dSprite>();
        sprite.color = Color.Lerp(blue, dark, 3*b*b - 2*b*b*b);
        

        layer = wall.transform.GetChild(0);
        sprite = layer.GetComponent<tk2dSprite>();
        sprite.color = Color.Lerp(blue, dark, 3*a*a - 2*a*a*a);
		
		
		// The interior moves from interiorStart at full life toward interiorEnd at zero.
		sprite = cellInterior.GetComponent<tk2dSprite>();
        sprite.color = Color.Lerp(interiorEnd, interiorStart, t);
    }
}
