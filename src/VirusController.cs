/*
 * A pathogen that grows while touching a wall, damaging the player, and splits in two once its
 * scale passes twice its score. After a split, both copies move toward x = 12, one above and one
 * below, and skip the base movement until they pass it.
 */
using UnityEngine;

public class VirusController : PathogenController {

	float scaleGoal;
	float currentScale;
	public float damagePrSecond;
	
	public GameObject cloneObject;
	private State state = State.STATE_NORMAL;
	private Vector3 multiplyGoal;
	private Vector3 multiplyDirection;
	private float multiplySpeed = 0.1f;
	private enum State {
		STATE_NORMAL,
		STATE_MULTIPLIED
	}

	private void SetGoalPos(Vector3 pos) {
		state = State.STATE_MULTIPLIED;
		multiplyGoal = pos;
		multiplyDirection = (multiplyGoal - transform.position).normalized;
	}
	
	public override void Start ()
	{
		base.Start ();
		
		scaleGoal = score*2;
		currentScale = score;
	}
	
	protected override void OnWallHit(GameObject wall) {

		if(state != State.STATE_NORMAL) {
			return;
		}

		GameObject gc = GameObject.Find("GameController");
		PlayerController pc = gc.GetComponent<PlayerController>();
		
		// With score 1, damagePrSecond 10 and a 0.02 s step, dmg is 0.2 and the scale grows by
		// 0.04, so growing from 1 to past 2 takes about 25 hits.
		float dmg = damagePrSecond * Time.deltaTime*score;
		
		currentScale += dmg * 0.2f;
		
		if(currentScale > scaleGoal) {
			currentScale = score;
			GameObject newVirus = Instantiate(gameObject) as GameObject;
			VirusController virusComponent = newVirus.GetComponent<VirusController>();
			virusComponent.overridePosAndScale = true;
			virusComponent.overrideScale = score;
			// The two copies are sent three sprite heights above and below the current height.
			float splitOffset = (sprite.GetUntrimmedBounds().max.y-sprite.GetUntrimmedBounds().min.y) * 3f;
			
			Vector3 splitPos = transform.position;
			splitPos = new Vector3(12,splitPos.y, splitPos.z);
			
			this.SetGoalPos(new Vector3(splitPos.x,splitPos.y-splitOffset, splitPos.z));
			virusComponent.SetGoalPos(new Vector3(splitPos.x, splitPos.y+splitOffset, splitPos.z));
			
			virusComponent.overridePos = transform.position;

			sprite.transform.localScale = new Vector3(score, score, score);
		} else {
			sprite.transform.localScale = new Vector3(currentScale, currentScale, currentScale);
			
			pc.UpdateLife(dmg);
		}
	}
	
	protected override void FixedUpdate() {
		switch(state) {
			case State.STATE_MULTIPLIED:
				// Moves a fixed 0.1 units per physics step along the stored direction, and goes
				// back to normal behaviour once x passes 12.
				transform.position = transform.position + (multiplyDirection * multiplySpeed);
				if(transform.position.x > 12.0f) {
					state = State.STATE_NORMAL;
				}
				break;
			case State.STATE_NORMAL:
				base.FixedUpdate();
				break;
		}
	}
}
