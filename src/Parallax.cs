/*
 * Scrolls four layers of scene objects along x every frame, each layer at its own per-second rate,
 * all scaled by a shared speed and a direction factor. The factor holds at +1 or -1 for xTime
 * seconds. It then eases to the opposite sign along a cosine, after which the timer resets and the
 * cycle repeats, so the layers sway back and forth.
 */
using UnityEngine;
using System;

[Serializable]
public class Parallax:MonoBehaviour
{
	public GameObject[] SuperFront;
	public GameObject[] Front;
	public GameObject[] Mid;
	public GameObject[] Back;
	
	public float SuperFrontDx;
	public float FrontDx;
	public float MidDx;
	public float BackDx;

	private float timer;

	/// <summary>
	/// Ranges from -1 to 1 and multiplies every layer's movement; it starts at 1 in Start.
	/// </summary>
	private float direction;

	public int xTime;
	public int DxTime;



	public float speed;

	private bool movingRight;

	public Parallax()
	{
		xTime = 4;
		DxTime = 4;
		speed = 0.5f;
		movingRight = true;
	}

	public void Start()
	{
		timer = 0;
		direction = 1;
	}
	
	public void Update()
	{
		timer = (timer + Time.deltaTime);
		if (timer > xTime)
		{
			// The direction is exactly ±1 only before a sweep begins, so movingRight is latched
			// then and kept while the cosine passes through values in between.
			if (direction == 1)
				movingRight = true;
			else
				if (direction == -1)
				movingRight = false;
			if (movingRight)
			{
				direction = Mathf.Cos((timer - xTime) / DxTime);
				// The sweep ends once the cosine argument passes π. With DxTime 4, that is about
				// 12.6 seconds after the hold.
				if ((timer - xTime) / DxTime > Mathf.PI)
				{
					timer = 0;
					direction = -1;
				}
			}
			else
			{
				direction = -Mathf.Cos((timer - xTime) / DxTime);
				if ((timer - xTime) / DxTime > Mathf.PI)
				{
					timer = 0;
					direction = 1;
				}
			}
		}
		// Scaling by deltaTime makes these per-second rates. For example, FrontDx 2 with speed 0.5
		// and direction 1 moves Front objects 1 unit per second.
		Vector3 superFront = new Vector3(SuperFrontDx * Time.deltaTime, 0, 0);
		Vector3 front = new Vector3(FrontDx * Time.deltaTime, 0, 0);
		Vector3 mid = new Vector3(MidDx * Time.deltaTime, 0, 0);
		Vector3 back = new Vector3(BackDx * Time.deltaTime, 0, 0);
		int superIndex = 0;
		GameObject[] superObjects = SuperFront;
		int superCount = superObjects.Length;
		while (superIndex < superCount)
		{
			GameObject superObject = superObjects[superIndex];
			{
				superObject.transform.position = superObject.transform.position + (superFront) * speed * direction;
			}
			superIndex++;
		}
		int frontIndex = 0;
		GameObject[] frontObjects = Front;
		int frontCount = frontObjects.Length;
		while (frontIndex < frontCount)
		{
			GameObject frontObject = frontObjects[frontIndex];
			{
				frontObject.transform.position = frontObject.transform.position + (front) * speed * direction;
			}
			frontIndex++;
		}
		int midIndex = 0;
		GameObject[] midObjects = Mid;
		int midCount = midObjects.Length;
		while (midIndex < midCount)
		{
			GameObject midObject = midObjects[midIndex];
			{
				midObject.transform.position = midObject.transform.position + (mid) * speed * direction;
			}
			midIndex++;
		}
		int backIndex = 0;
		GameObject[] backObjects = Back;
		int backCount = backObjects.Length;
		while (backIndex < backCount)
		{
			GameObject backObject = backObjects[backIndex];
			{
				backObject.transform.position = backObject.transform.position + (back) * speed * direction;
			}
			backIndex++;
		}
	}

	public void Main()
	{
	}
}
