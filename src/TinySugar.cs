/*
 * A sugar node with a type code, a group id and links to other sugars; structure matching walks
 * these links as a tree.
 */
using UnityEngine;
using System.Collections.Generic;

public class TinySugar : MonoBehaviour
{	
	[HideInInspector]
	public List<TinySugar> connectedSugars;
	
	public int groupId;
	public int type; // 1 = YELLOW_CIRCLE, 2 = BLUE_CIRCLE, 3 = YELLOW_SQUARE, 4 = RED_TRIANGLE, 5 = BLUE_SQUARE, 6 = PURPLE_DIAMOND, 7 = GREEN_CIRCLE
	
	public TinySugar ()
	{
		connectedSugars = new List<TinySugar>();
	}
}
