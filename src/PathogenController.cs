/*
 * Base behaviour for pathogens that drift left toward the Membrane object. Start picks a size,
 * derives score, life and speed from it, and places the sprite in a lane at x 19. FixedUpdate
 * moves it each physics step until its box overlaps the membrane's box, then calls the derived
 * OnWallHit. Kill stops it, credits ScoreController and removes this component.
 */
using UnityEngine;

public abstract class PathogenController : MonoBehaviour
{
	public tk2dSprite sprite;
	private GameObject wall;

	private float speed = 0.01f;

	[HideInInspector] public int score;
	[HideInInspector] public int sugarCount;
	[HideInInspector] public int life;
	[HideInInspector] public bool overridePosAndScale;
	[HideInInspector] public Vector3 overridePos;
	[HideInInspector] public int overrideScale;
	
	
	public int minScale = 2;
	public int maxScale = 5;

	//implement this in derived classes to be called when successfully hitting the wall
	abstract protected void OnWallHit(GameObject wall);

	public virtual void Start()
	{
		sprite = GetComponent<tk2dSprite>();

		// Random.Range with ints excludes the upper bound, so the defaults give 2, 3 or 4.
		int scale = Random.Range(minScale, maxScale);
		if (overridePosAndScale)
			scale = overrideScale;
		int size = maxScale - minScale;
		score = scale;
		life = scale;

		int difficulty = LevelController.GetInstance().currentLevel;
		float scaleRel = (float)(scale - minScale) / size;

		// Smaller pathogens move faster: scale 2 gives 0.2 and scale 4 about 0.133, plus 0.001 per
		// level; level 1 uses 0.2 for all.
		speed = 0.1f + (1 - scaleRel) * 0.1f + 0.001f * difficulty;

		if (difficulty == 1)
		    speed = 0.2f;


		wall = GameObject.Find("Membrane");

		int index = GetComponentInChildren<SugarDNA>().spriteIndex;
		
		// These two sprite indices only enlarge the drawn sprite; score and life keep the earlier
		// scale.
		if(index == 4 || index == 8){	
			scale = maxScale;
		}
		
		sprite.transform.localScale = new Vector3(scale, scale, scale);

		int lane = 0;
		float maxPos = 0;
		Object[] pathogenControllers = FindObjectsOfType(typeof(PathogenController));

		int[] lanes = new int[9];
		for (int i = 0; i <= 8; i++)
			lanes[i] = i - 4;
		// Fisher-Yates shuffle of lanes -4 to 4, so the order lanes are tried in is random.
		for (int i = 8; i > 0; i--)
		{
		    int index2 = Random.Range(0, i + 1);
		    int temp = lanes[i];
		    lanes[i] = lanes[index2];
		    lanes[index2] = temp;
		}
		int mySpawnRangeMin = -4;
		int mySpawnRangeMax = 4;
		if (difficulty == 1)
		{
			print("max limited");
		    mySpawnRangeMin = -1;
		    mySpawnRangeMax = 1;
		}
		for (int j = 0; j <= 8; j++)
		{
		    float maxCurrent = 0;
		    foreach (PathogenController controller in pathogenControllers)
		    {
		        Transform tr = controller.GetComponent<tk2dSprite>().transform;
		        if (Mathf.Abs(tr.position.y - lanes[j] * 2) < 0.1f) {
		            if (tr.position.x > maxCurrent)
		            {
		                maxCurrent = tr.position.x;
						print("max pos in lane "+lanes[j]+": "+maxCurrent);
		            }
				}
		    }
		    // maxCurrent starts at 0 and maxPos stays 0, so only a lane with nothing at x above 0
		    // qualifies. The last such lane within range wins; if none does, lane 0 is used.
		    if (maxCurrent <= maxPos)
		    {
		        if (lanes[j] >= mySpawnRangeMin && lanes[j] <= mySpawnRangeMax) {
		            lane = lanes[j];
		            maxPos = maxCurrent;
		        }
		    }
		}

		print("Best lane: "+lane);

		// Lanes are 2 units apart in y; overridePos replaces this whole position.
		sprite.transform.position = new Vector3(19f, lane * 2, sprite.transform.position.z);
		if (overridePosAndScale)
		    sprite.transform.position = overridePos;
	}

	public void Kill(int multiplier, int sugarSize)
	{
		life = 0;
		gameObject.AddComponent("Death");
		speed= 0;
		GameObject gameController = GameObject.Find("GameController");
		ScoreController scoreController = gameController.GetComponent<ScoreController>();
		scoreController.addScore(this, multiplier, sugarSize);
		// Removes only this script, leaving the object with its Death component.
		Destroy(this);
	}

	protected virtual void FixedUpdate()
		{
		if (life <= 0 ||wall==null) 
			return;

		BoxCollider collider = GetComponent<BoxCollider>();
		BoxCollider wallCollider = wall.GetComponent<BoxCollider>();

		Bounds bounds = collider.bounds;
		Bounds wallBounds = wallCollider.bounds;
		bounds.center = sprite.transform.position;
		wallBounds.center = wall.transform.position;
		// Stretching both boxes to 1000 in z makes the test compare x and y only.
		bounds.extents = new Vector3(bounds.extents.x, bounds.extents.y, 1000);
		wallBounds.extents = new Vector3(wallBounds.extents.x, wallBounds.extents.y, 1000);

		if (bounds.Intersects(wallBounds))
		{
			OnWallHit(wall);
		}
		else
		{
			// The factor is 50 above x 13, eases down through the smoothstep term to 1 at
			// x 11.5, and is 1 below.
			double speedScale = 50;
			if (sprite.transform.position.x < 13f)
			{
				if (sprite.transform.position.x >= 11.5)
				{
					double x = (sprite.transform.position.x - 11.5) / 2;
					// At x 12.25, x here is 0.375 and the factor is about 16.5.
					speedScale = 49 * ((3 * x * x - 2 * x * x * x)) + 1;
				}
			}

			if (sprite.transform.position.x < 11.5)
				speedScale = 1;

			// World left is turned into local axes and normalized, so Translate moves the sprite
			// left by speed * step * speedScale * 2 whatever its rotation or scale. For example,
			// 0.2 * 0.02 * 50 * 2 gives 0.4 units per step at the far right.
			Vector3 v = transform.worldToLocalMatrix.MultiplyVector(new Vector3(-speed, 0, 0));
			v = v.normalized * speed * Time.deltaTime * (float)speedScale *2;
			sprite.transform.Translate(v);
		}


	}
}
