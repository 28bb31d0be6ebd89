/*
 * A draggable sugar piece that joins others in a structure. Start registers it with the "Sugar
 * Spawning" object, caches the combination-area edges and membrane position, and takes the
 * spawner's current structure. While a loose sugar (groupId 0) is dragged inside the area, the
 * structure's nearest free sugar becomes its partner and is shown with a flickering line. On
 * release the pair goes to the spawner to connect; release outside the area destroys the sugar. A
 * structure dragged or drifting five units past the membrane is zoomed to 0.59 and later
 * destructed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sugar : TinySugar{
    List<Transform> connectors;
    /// <summary>
    /// Holds partners joined with physical connectors; connectedSugars from the base class also
    /// holds links made without joints.
    /// </summary>
    List<Sugar> jointSugars;
    public Transform Connector;
    Transform boxEdge1;
    Transform boxEdge2;

	[HideInInspector]
	public int gridx;
	[HideInInspector]
	public int gridy;
    [HideInInspector]
    public SugarStructure sugarStruct;
    [HideInInspector]
    public Copy dispenser;
    Collider currentCollider;
    Vector3 originalPosition;
    GameObject spawner;
    private bool pulsing = false;
    private float pulsatingIndex = 0;
    [HideInInspector]
    public bool zoomingOut = false;
    /// <summary>
    /// FixedUpdate does nothing until the first grab, which also calls dispense exactly once.
    /// </summary>
    bool firstMove = true;
	Vector3 membrane;
	Sugar partner;
	LineRenderer lr;
	[HideInInspector]
    public float zoom = 1.0f;
	private Vector3 originalScale;
    public Shader additiveShader;
	
	
    void Start()
    {
        connectedSugars = new List<TinySugar>();
        connectors = new List<Transform>();
        jointSugars = new List<Sugar>();
        GameObject spawner = GameObject.Find("Sugar Spawning");
		spawner.SendMessage("makeSugar", this.GetComponent<Transform>());
        this.spawner = spawner;
        boxEdge2 = GameObject.Find("CombinationAreaBottom").transform;
        boxEdge1 = GameObject.Find("CombinationAreaTop").transform;
        membrane = GameObject.Find("Membrane").transform.position;

		lr = GetComponent<LineRenderer>();
		Color c = new Color(1.0f , 1.0f , 1.0f , 0.3f);
		lr.SetColors(c,c);
		lr.material = new Material(additiveShader);
		sugarStruct = spawner.GetComponent<SugarSpawner>().currentStructure;
		originalScale = gameObject.transform.localScale;
    }

    public void addConnection(Sugar other, bool addJoints)
    {
        print("Connecting Sugars!");
		if (addJoints)
		{
			connectedSugars.Add(other);
			jointSugars.Add(other);
			addSugarAlignment(other);
		}
		else
			connectedSugars.Add(other);
    }

    private void addSugarAlignment(Sugar otherSugar)
    {
        originalPosition = transform.position;
		int partnerx = otherSugar.gridx-this.gridx;
		int partnery = otherSugar.gridy-this.gridy;
		// Places the connector 2.5×zoom per unit of grid offset away; a partner one column to the
		// right at zoom 1 gives pos1 = position + (2.5, 0, 0).
		float sugarFactor = 2.5f*zoom;
        Vector3 pos1 = new Vector3(originalPosition.x+partnerx*sugarFactor ,
                                   originalPosition.y+partnery*sugarFactor, 
                                   originalPosition.z); 

        Transform joinConn = (Transform)Instantiate(Connector, pos1, Quaternion.identity);
        Transform child = joinConn.Find("jointConnector");

        child.GetComponent<FixedJoint>().connectedBody = this.rigidbody;
        SpringJoint joint = child.GetComponent<SpringJoint>();
        Vector3 partnerPosition = otherSugar.transform.position;
        // The partner sits at pos1 only while the spring joint's connectedBody is assigned, then
        // goes back to where it was.
        otherSugar.transform.position = pos1;
        joint.connectedBody = otherSugar.rigidbody;
        otherSugar.transform.position = partnerPosition;
		this.connectors.Add(joinConn);
        child.SendMessage("setFirst");
    }

	void OnMouseDown(){
		if (zoom < 0.6f)
			return;
		rigidbody.isKinematic = true;
        if (firstMove)
        {
            firstMove = false;
            dispenser.dispense();
        }
     }

     void OnMouseDrag()
     {
		if (zoom < 0.6f)
			return;
         Debug.Log("Mouse drag!");
         Vector3 mp = Input.mousePosition;
         mp = Camera.main.ScreenToWorldPoint(mp);
         mp.z = 0.0f;
         rigidbody.position = mp;
         // Inside the area means y lies between the bottom and top edge objects and x between the
         // top edge's x and the bottom edge's x. Leaving the area drops any partner.
         if (groupId == 0) 
         {
             
             float xBottom = transform.position.y - boxEdge2.transform.position.y;
             float xTop = transform.position.y - boxEdge1.transform.position.y;
             float yBottom = transform.position.x - boxEdge1.transform.position.x;
             float yTop = boxEdge2.transform.position.x - transform.position.x;
             if (xBottom < 0.0f || xTop > 0.0f || yBottom < 0.0f || yTop < 0.0f)
             {
                partner = null;
             }
             else if (sugarStruct != null)
             {
                partner = sugarStruct.getNearestFree(this);
             }
             // The sugar currently overlapped through the trigger pulses if its structure can take
             // another sugar.
             if (currentCollider != null)
             {
                 Sugar col = currentCollider.GetComponent<Sugar>();
                 if (col != null && col.sugarStruct != null && col.sugarStruct.canAddSugar(col))
                 {
                     print("Sugarfree!!");
                     col.pulse();
                 }
             }
         }
		// A grouped sugar dragged more than five units right of the membrane is released, and its
		// structure is zoomed to 0.59, just under the drag threshold.
		if (mp.x > membrane.x+5 && groupId != 0)
		{
			OnMouseUp();
			sugarStruct.zoom(0.59f);
		}
     }
	 
	
	public void destruct()
	{
		foreach (var connector in connectors)
            Destroy(connector.gameObject);
        connectors.Clear();
        Destroy(lr.material);
        Destroy(this.gameObject);
		Debug.Log("DESTROY!");
	}
	
	public void pulse() {
		pulsing = true;
	}
	
	public void FixedUpdate()
	{
        if (firstMove)
            return;
		if (this.zoomingOut == true)
		{
			// Each physics step pushes the sugar right and lowers the structure's zoom by the step
			// time, so from 0.59 it lasts about 0.59 seconds before the structure destructs.
			if (zoom-Time.deltaTime > 0f)
			{
				rigidbody.AddForce(Vector3.right*100);
				sugarStruct.zoom(zoom-Time.deltaTime);
			}
			else
			{
				sugarStruct.destruct();
			}
		}
		if (partner != null)
		{
			lr.enabled = true;
			lr.SetWidth(0.2f,0.2f);
			lr.SetVertexCount(2);
			float newColor1 = Mathf.Sin(Time.time * 20) / 5 + 0.1f;
			float newColor2 = Mathf.Sin(Time.time * 20 + 2) / 5 + 0.1f;
		    Color c1 = new Color(1f, 1f, 1f, newColor1);
			Color c2 = new Color(1f, 1f, 1f, newColor2);
			lr.SetColors(c1, c2);
			lr.SetPosition(0, new Vector3(partner.transform.position.x,
				                          partner.transform.position.y, 
			                              partner.transform.position.z+1)); 
			lr.SetPosition(1, new Vector3(transform.position.x,
				                          transform.position.y,
				                          transform.position.z + 1));
		}
		else
		{
			lr.enabled = false;
		}

        // Applies the same exit rule as dragging to sugars that drift out while not held and not
        // yet zoomed.
        if (transform.position.x > membrane.x + 5 && zoom > 0.59f && groupId != 0 && !rigidbody.isKinematic)
        {
            OnMouseUp();
            sugarStruct.zoom(0.59f);
        }
        if (pulsing) {
            pulsatingIndex += Time.deltaTime * 3f;
            // pulsatingIndex runs from 0 to 1 over a third of a second. The factor goes 1.0, then
            // 1.6 at the midpoint, then 1.0, and snaps to exactly 1 at the end.
            float scalefactor = Mathf.Cos(Mathf.PI + pulsatingIndex * 2 * Mathf.PI) * 0.3f + 1.3f;
            if (pulsatingIndex > 1) {
                pulsing = false;
                pulsatingIndex = 0;
                scalefactor = 1f;
            }
            gameObject.transform.localScale = originalScale * zoom * scalefactor;
        }

        float xBottom = transform.position.y - boxEdge2.transform.position.y;
        // Unlike the drag check, xTop here is the distance below the top edge, so all four gaps
        // are positive inside the area.
        float xTop = boxEdge1.transform.position.y - transform.position.y;
        float yBottom = transform.position.x - boxEdge1.transform.position.x;
        float yTop = boxEdge2.transform.position.x - transform.position.x;
        float distance = 1.5f;
        // Within 1.5 units of an edge, the sugar is pushed inward with force (1.5 − gap)×10; a gap
        // of 0.5 gives 10.
        if (xTop < distance)
        {
            rigidbody.AddForce(new Vector3(0, -(distance - xTop) * 10, 0));
        }
        if (xBottom < distance)
        {
            rigidbody.AddForce(new Vector3(0, (distance - xBottom) * 10, 0));
        }
        if (yBottom < distance)
        {
            rigidbody.AddForce(new Vector3((distance - yBottom) * 10, 0, 0));
        }
        if (yTop < distance)
        {
            rigidbody.AddForce(new Vector3(-(distance - Mathf.Abs(yTop)) * 10, 0, 0));
        }
        // While left of the right edge, the sugar is also pulled at half strength toward a point
        // one unit left of the area's centre.
        if (yTop > 0.0f)
        {
            rigidbody.AddForce((((boxEdge2.transform.position+boxEdge1.transform.position)/2.0f) - transform.position + Vector3.left)*0.5f);
        }
    }

    void OnMouseUp()
    {
        rigidbody.isKinematic = false;
        Debug.Log("MOUSE UP!");
        
        if (partner != null)
        {
			ArrayList message = new ArrayList();
			message.Add(partner.transform);
			message.Add(this.GetComponent<Rigidbody>());
            spawner.SendMessage("ConnectSugar", message);
            partner = null;
        }
        if (groupId == 0)
        {
            float xBottom = transform.position.y - boxEdge2.transform.position.y;
            float xTop = transform.position.y - boxEdge1.transform.position.y;
            float yBottom = transform.position.x - boxEdge1.transform.position.x;
            float yTop = boxEdge2.transform.position.x - transform.position.x;
            // A loose sugar dropped outside the area is destroyed, and its structure goes with it
            // when that structure is empty or holds only this sugar. Dropped inside an empty
            // structure, it becomes the first sugar.
            if (xBottom < 0.0f || xTop > 0.0f || yBottom < 0.0f || yTop < 0.0f)
            {
				if (sugarStruct != null && (sugarStruct.sugars.Count == 0 || 
				    (sugarStruct.sugars.Count == 1 && sugarStruct.sugars[0] == this)))
				{
					sugarStruct.destruct();
				}
				destruct();
            }
            else if (sugarStruct.sugars.Count == 0)
            {
                sugarStruct.addSugarTo(this, null);
                Debug.Log("Added first sugar!");
            }
        }
    }

    void OnTriggerStay(Collider c)
    {
        // Tracks the latest overlapping sugar; OnTriggerExit clears it when any sugar leaves, not
        // only the tracked one.
        if (c.gameObject.tag == "Sugar")
            currentCollider = c;
    }

    public void zoomAndPropagate(float newZoom)
    {
        // Changes under 0.001 are ignored. Otherwise the sprite rescales and every connector is
        // rebuilt at the new spacing, for example 1.475 units at zoom 0.59.
        if (Mathf.Abs(newZoom - zoom) > 0.001f)
        {
            zoom = newZoom;
            gameObject.transform.localScale = originalScale * zoom;
            foreach (var connector in connectors)
                Destroy(connector.gameObject);
            connectors.Clear();
            foreach (Sugar child in jointSugars)
                addSugarAlignment(child);
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "Sugar")
            currentCollider = null;
    }
}
