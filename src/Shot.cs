/*
 * Lays a shot down as a trail rather than moving its own transform. It advances a distance m_t
 * along the direction set by SetDirection, and each time newShot seconds build up it spawns a
 * fragment prefab at that point, destroying itself once the point passes x = 15.
 */
using UnityEngine;
using System;

public class Shot : MonoBehaviour {
    Vector3 m_from;
    Vector3 m_dir;
    Vector3 m_normalizedDirection;
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public int strength;
    float m_t;
    public GameObject m_shotFragmentPrefab;
    float delta = 0.0f;
    [HideInInspector]
    public int id = 0;
    public float newShot = 1f;

    // Use this for initialization
    void Start()
    {

    }

    public void SetDirection(Vector3 from, Vector3 to)
    {
        m_from = from;
        m_normalizedDirection = (to - from);
        m_normalizedDirection.Normalize();
    }

    public void DestroyMe()
    {
        Destroy(gameObject);
        Destroy(this);
    }

    // Update is called once per frame
    void Update()
    {
        //Position
        m_t += speed * Time.deltaTime;
		delta += Time.deltaTime;
        //Check to see if we hit the edge!
		if (delta > newShot)
		{
	        Vector3 current = m_from + (m_normalizedDirection * m_t);
			if (current.x > 15f)
			{
	            DestroyMe();
			}
	        else
	        {
				// Subtracting keeps the leftover time, so fragments stay evenly spaced, though at
				// most one spawns per frame.
				delta -= newShot;
				var newShotFragment = Instantiate(m_shotFragmentPrefab) as GameObject;
				newShotFragment.transform.position = current;
	        }
		}
        
    }
}
