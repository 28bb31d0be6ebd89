/*
 * A pathogen that, on wall contact, reduces the player's life by damagePrSecond scaled by
 * Time.deltaTime and its own score.
 */
using UnityEngine;

public class BacteriaController : PathogenController {
	public float damagePrSecond = 10f;
	
	protected override void OnWallHit (GameObject wall)
	{
		GameObject gameController = GameObject.Find ("GameController");
    	PlayerController playerController = gameController.GetComponent<PlayerController> ();
		
		playerController.UpdateLife(damagePrSecond*Time.deltaTime * this.score);
	}
	
	protected override void FixedUpdate ()
	{
		base.FixedUpdate();
	}
}
