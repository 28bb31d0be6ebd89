/*
 * Draws a red-to-yellow line between the bodies held by the child SpringJoint and FixedJoint, but
 * only after setFirst has been called.
 */
using UnityEngine;

public class line : MonoBehaviour {
	private LineRenderer lr;
	private Joint sj;
	private Joint fj;
	public Shader additiveParticle;
	// Use this for initialization
	bool first = false;
	void Start () {
		lr = (LineRenderer)GetComponent("LineRenderer");
		lr.material = new Material(additiveParticle);
		lr.SetColors(Color.red, Color.yellow);
		lr.SetWidth(.2f, .2f);
		lr.SetVertexCount(2);
		
		sj = GetComponentInChildren<SpringJoint>();
		fj = GetComponentInChildren<FixedJoint>();
	}
	// Update is called once per frame
	void Update () {
		if(first) {
			// Each end of the line sits one unit further along z than its body.
			lr.SetPosition(0, new Vector3(sj.connectedBody.position.x, sj.connectedBody.position.y, sj.connectedBody.position.z+1.0f));
			lr.SetPosition(1, new Vector3(fj.connectedBody.position.x, fj.connectedBody.position.y, fj.connectedBody.position.z+1.0f));
		}
	}
	
	void setFirst() {
		first = true;
	}
	
	void OnDestroy() {
		// The material created in Start belongs to this component and is destroyed along with it.
		Destroy(lr.material);
	}
}
