/*
 * Tints the renderer's material: clear white for neutral, faint green for good, faint red for bad.
 */
using UnityEngine;

public class squareIndicator : MonoBehaviour {
	
	private Color neutral = new Color(1, 1, 1, 0);
	private Color good = new Color(0, 1, 0, 0.1f);
	private Color bad = new Color(1, 0, 0, 0.1f);
	
	
	public void setNeutral() {
		renderer.material.color = neutral;
	}

	public void setBad() {
		renderer.material.color = bad;
	}

	public void setGood() {
		renderer.material.color = good;
	}

}
