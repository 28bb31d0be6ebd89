/*
 * Holds the grid layout of one linked group of sugars and matches its link tree against fixed
 * template trees. addSugarTo places each new sugar on a free cell beside its parent, and some type
 * pairs prefer a given direction. As the group grows it shrinks through zoom, which starts the
 * disappearance step once the factor falls below 0.6. createRecognizedStructures builds nine
 * templates from FakeSugar nodes, each tagged with an id, and compare tests the live tree against
 * one of them using compareNeighbours.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SugarStructure
{
	
	public List<TinySugar> sugars;
	private List<FakeSugar> fakeSugars;
	
	private bool isDisappearing = false;
	
	/// <summary>
	/// Id of the matched template, or -1 when nothing matches; each template carries its own fixed
	/// id.
	/// </summary>
	public int equalToStructure = -1;
	
	public SugarStructure ()
	{
		sugars = new List<TinySugar>();
	}

	static int YELLOW_CIRCLE = 1;
	static int BLUE_CIRCLE = 2;
	static int YELLOW_SQUARE = 3;
	static int RED_TRIANGLE = 4;
	static int BLUE_SQUARE = 5;
	static int PURPLE_DIAMOND = 6;
	static int GREEN_CIRCLE = 7;
	
	/// <summary>
	/// Node counts of the templates, in the order createRecognizedStructures builds them.
	/// </summary>
	public static int[] recognizedSugarSizes = {
		2, 3, 3, 4, 4, 4, 4, 5, 8
	};

	public static List<SugarStructure> createRecognizedStructures() {
		List<SugarStructure> recognizedSugarStructures = new List<SugarStructure>();
		
		// A FakeSugar built with a second argument names an earlier node of the same template;
		// ssHP and ssSS use this to give one node several branches.
		SugarStructure ssTTOX = new SugarStructure();
		
		FakeSugar ttox0 = new FakeSugar(YELLOW_CIRCLE);
		FakeSugar ttox1 = new FakeSugar(BLUE_CIRCLE, ttox0);

		ssTTOX.fakeSugars = new List<FakeSugar>() {
			ttox0, ttox1
		};
		ssTTOX.equalToStructure = 5;
		
		recognizedSugarStructures.Add(ssTTOX);
		
		SugarStructure ssSTOX2 = new SugarStructure();
		
		FakeSugar stox20 = new FakeSugar(YELLOW_CIRCLE);	
		FakeSugar stox21 = new FakeSugar(BLUE_CIRCLE, stox20);	
		FakeSugar stox22 = new FakeSugar(RED_TRIANGLE, stox21);	
		
		ssSTOX2.fakeSugars = new List<FakeSugar>() {
			stox20, stox21, stox22
		};
		ssSTOX2.equalToStructure = 6;
		
		recognizedSugarStructures.Add(ssSTOX2);
		
		SugarStructure ssNV = new SugarStructure();
		
		FakeSugar norov0 = new FakeSugar(YELLOW_SQUARE);	
		FakeSugar norov1 = new FakeSugar(YELLOW_CIRCLE, norov0);	
		FakeSugar norov2 = new FakeSugar(BLUE_CIRCLE, norov1);	
		
		ssNV.fakeSugars = new List<FakeSugar>() {
			norov0, norov1, norov2
		};
		ssNV.equalToStructure = 1;
		
		recognizedSugarStructures.Add(ssNV);
		
		SugarStructure ssSPN = new SugarStructure();
		
		FakeSugar spn0 = new FakeSugar(PURPLE_DIAMOND);	
		FakeSugar spn1 = new FakeSugar(PURPLE_DIAMOND, spn0);	
		FakeSugar spn2 = new FakeSugar(YELLOW_CIRCLE, spn1);	
		FakeSugar spn3 = new FakeSugar(BLUE_CIRCLE, spn2);	
		
		ssSPN.fakeSugars = new List<FakeSugar>() {
			spn0, spn1, spn2, spn3
		};
		ssSPN.equalToStructure = 0;
		
		recognizedSugarStructures.Add(ssSPN);
		
		SugarStructure ssECOLI = new SugarStructure();
		
		FakeSugar ecoli0 = new FakeSugar(YELLOW_SQUARE);	
		FakeSugar ecoli1 = new FakeSugar(YELLOW_CIRCLE, ecoli0);	
		FakeSugar ecoli2 = new FakeSugar(BLUE_SQUARE, ecoli1);	
		FakeSugar ecoli3 = new FakeSugar(RED_TRIANGLE, ecoli2);	
		
		ssECOLI.fakeSugars = new List<FakeSugar>() {
			ecoli0, ecoli1, ecoli2, ecoli3
		};
		ssECOLI.equalToStructure = 2;
		
		recognizedSugarStructures.Add(ssECOLI);
		
		SugarStructure ssPA = new SugarStructure();
		
		FakeSugar pa0 = new FakeSugar(PURPLE_DIAMOND);	
		FakeSugar pa1 = new FakeSugar(YELLOW_CIRCLE, pa0);	
		FakeSugar pa2 = new FakeSugar(BLUE_SQUARE, pa1);	
		FakeSugar pa3 = new FakeSugar(RED_TRIANGLE, pa2);	
		
		ssPA.fakeSugars = new List<FakeSugar>() {
			pa0, pa1, pa2, pa3
		};
		ssPA.equalToStructure = 7;
		
		recognizedSugarStructures.Add(ssPA);
		
		SugarStructure ssPA_2 = new SugarStructure();
		
		FakeSugar pa2_0 = new FakeSugar(BLUE_SQUARE);	
		FakeSugar pa2_1 = new FakeSugar(YELLOW_CIRCLE, pa2_0);	
		FakeSugar pa2_2 = new FakeSugar(BLUE_SQUARE, pa2_1);	
		FakeSugar pa2_3 = new FakeSugar(RED_TRIANGLE, pa2_2);	
		
		ssPA_2.fakeSugars = new List<FakeSugar>() {
			pa2_0, pa2_1, pa2_2, pa2_3
		};
		
		recognizedSugarStructures.Add(ssPA_2);
		// Setting the id after Add still takes effect, because the list holds a reference to this
		// same object.
		ssPA_2.equalToStructure = 3;
		
		SugarStructure ssHP = new SugarStructure();
		
		FakeSugar hp0 = new FakeSugar(GREEN_CIRCLE);	
		FakeSugar hp1 = new FakeSugar(GREEN_CIRCLE, hp0);	
		FakeSugar hp2 = new FakeSugar(GREEN_CIRCLE, hp0);	
		FakeSugar hp3 = new FakeSugar(BLUE_SQUARE, hp0);	
		FakeSugar hp4 = new FakeSugar(BLUE_SQUARE, hp3);	
		
		ssHP.fakeSugars = new List<FakeSugar>() {
			hp0, hp1, hp2, hp3, hp4
		};
		ssHP.equalToStructure = 4;
		
		recognizedSugarStructures.Add(ssHP);
		
		SugarStructure ssSS = new SugarStructure();
		
		FakeSugar ss0 = new FakeSugar(GREEN_CIRCLE);	
		FakeSugar ss1 = new FakeSugar(GREEN_CIRCLE, ss0);	
		FakeSugar ss2 = new FakeSugar(GREEN_CIRCLE, ss0);	
		FakeSugar ss3 = new FakeSugar(BLUE_SQUARE, ss1);	
		FakeSugar ss4 = new FakeSugar(YELLOW_CIRCLE, ss3);	
		FakeSugar ss5 = new FakeSugar(YELLOW_CIRCLE, ss4);	
		FakeSugar ss6 = new FakeSugar(BLUE_SQUARE, ss0);	
		FakeSugar ss7 = new FakeSugar(BLUE_SQUARE, ss6);	
		
		ssSS.fakeSugars = new List<FakeSugar>() {
			ss0, ss1, ss2, ss6, ss7, ss3, ss4, ss5
		};
		ssSS.equalToStructure = 8;
		
		recognizedSugarStructures.Add(ssSS);
		
		
		return recognizedSugarStructures;
	}
	
	
	/// <summary>
	/// Scans the list linearly for the sugar in a grid cell, returning null when the cell is free.
	/// </summary>
	private Sugar getSugarAt(int x, int y) {
		foreach(Sugar s in sugars) {
			if(s.gridx == x && s.gridy == y) {
				return s;
			}
		}
		
		return null;
	}
	
	private GridPoint getFreeNeighbour(Sugar s) {
		return getFreeNeighbour(s.gridx, s.gridy);
	}
	private GridPoint getFreeNeighbourDown(Sugar s) {
		return getFreeNeighbourDown(s.gridx, s.gridy);
	}
	private GridPoint getFreeNeighbourUp(Sugar s) {
		return getFreeNeighbourUp(s.gridx, s.gridy);
	}
	/// <summary>
	/// Probes right, left, down, then up, and returns the first free cell; (10000,10000) means all
	/// four are taken, which callers detect by comparing x with 9000.
	/// </summary>
	private GridPoint getFreeNeighbour(int x, int y) {
		if(getSugarAt(x+1,y) == null) {
			return new GridPoint(x+1,y);
		}
		if(getSugarAt(x-1,y) == null) {
			return new GridPoint(x-1,y);
		}
		if(getSugarAt(x,y-1) == null) {
			return new GridPoint(x,y-1);
		}
		if(getSugarAt(x,y+1) == null) {
			return new GridPoint(x,y+1);
		}
		
		return new GridPoint(10000,10000);
	}
	
	/// <summary>
	/// Checks the same four cells as getFreeNeighbour, but tries down and up before the sides.
	/// </summary>
	private GridPoint getFreeNeighbourDown(int x, int y) {
		if(getSugarAt(x,y-1) == null) {
			return new GridPoint(x,y-1);
		}
		if(getSugarAt(x,y+1) == null) {
			return new GridPoint(x,y+1);
		}
		if(getSugarAt(x+1,y) == null) {
			return new GridPoint(x+1,y);
		}
		if(getSugarAt(x-1,y) == null) {
			return new GridPoint(x-1,y);
		}
		
		return new GridPoint(10000,10000);
	}
	
	private GridPoint getFreeNeighbourUp(int x, int y) {
		if(getSugarAt(x,y+1) == null) {
			return new GridPoint(x,y+1);
		}
		if(getSugarAt(x,y-1) == null) {
			return new GridPoint(x,y-1);
		}
		if(getSugarAt(x+1,y) == null) {
			return new GridPoint(x+1,y);
		}
		if(getSugarAt(x-1,y) == null) {
			return new GridPoint(x-1,y);
		}
		
		return new GridPoint(10000,10000);
	}
	
	/// <summary>
	/// All three probe orders check the same four cells, so a true result here means addSugarTo
	/// will find a cell for a child of s.
	/// </summary>
	public bool canAddSugar(Sugar s) {
		return (getFreeNeighbour(s).x < 9000);
	}
	
	/// <summary>
	/// When the parent has no free side, returns false and leaves the sugar unplaced and out of the
	/// list. A null parent puts the sugar at the origin.
	/// </summary>
	public bool addSugarTo(Sugar sNew, Sugar sParent){
		if(sParent == null) {
			sNew.gridx = 0;
			sNew.gridy = 0;
		} else {
			// Later rules override earlier ones: a red triangle prefers the cell below its parent,
			// and a blue square on a red triangle or a green circle on a green circle prefers the
			// cell above.
			GridPoint gp = getFreeNeighbour(sParent);
			
			if(sNew.type == RED_TRIANGLE) {
				gp = getFreeNeighbourDown(sParent);
			}
			
			if(sNew.type == BLUE_SQUARE && sParent.type == RED_TRIANGLE) {
				gp = getFreeNeighbourUp(sParent);
			}
			
			if(sNew.type == GREEN_CIRCLE && sParent.type == GREEN_CIRCLE) {
				gp = getFreeNeighbourUp(sParent);
			}
			
			if(gp.x > 9000) {
				return false;
			}
			
			sNew.gridx = gp.x;
			sNew.gridy = gp.y;
		}
		
		sugars.Add(sNew);
		
		// At 4 sugars the factor is 0.6 + 1/3 = 0.93, and at 5 it is 0.85; it stays above 0.6, so
		// this call never starts the disappearance.
		if(sugars.Count > 3) {
			zoom(0.6f + (1.0f/(sugars.Count-1)));
		}
		return true;
	}
	
	/// <summary>
	/// A factor under 0.6 starts the disappearance. The first such call hands any matched id to the
	/// Blaster, advances the tutorial and clears the spawner text, and isDisappearing stops these
	/// steps repeating until destruct.
	/// </summary>
	public void zoom(float zoom) {
		if(zoom < 0.6f) {
			if(!isDisappearing) {
				if(equalToStructure != -1) {
					LevelController.GetInstance().advanceTutorialTo(4);
					GameObject.Find("Blaster").SendMessage("Activate",equalToStructure);
				}
	
				GameObject.Find("Sugar Spawning").SendMessage("clearText");
			}
			
			isDisappearing = true;
			
			if(sugars.Count > 0) {
				((Sugar)sugars[0]).zoomingOut = true;
			}
		}
		foreach(Sugar s in sugars) {
			s.zoomAndPropagate(zoom);
		}
	}
	
	/// <summary>
	/// Destroys every remaining sugar and resets the match id and the disappearance flag, so the
	/// structure can take a new group.
	/// </summary>
	public void destruct() {
		foreach(Sugar s in sugars) {
			if(s != null) {
				s.destruct();
			}
		}
		sugars.Clear();
		
		isDisappearing = false;
		equalToStructure = -1;
		GameObject.Find("Square Indicator").SendMessage("setNeutral");
	}
	
	public int getSugarType(TinySugar s) {
		return s.type;
	}
	
	public int getSugarType(FakeSugar s) {
		return s.type;
	}
	
	/// <summary>
	/// Returns the links of s except the node it was reached from, so the walk never steps back; a
	/// null origin keeps all links.
	/// </summary>
	public List<TinySugar> getNeighbours(TinySugar s, TinySugar origin) {
		List<TinySugar> neighbours = new List<TinySugar>();
		foreach(TinySugar nei in s.connectedSugars) {
			if(!nei.Equals(origin)) {
				neighbours.Add(nei);
			} else {
				// Had origin
			}
		}		
		
		return neighbours;
	}
	
	public List<FakeSugar> getNeighbours(FakeSugar s, FakeSugar origin) {
		List<FakeSugar> neighbours = new List<FakeSugar>();
		foreach(FakeSugar nei in s.connectedSugars) {
			if(!nei.Equals(origin)) {
				neighbours.Add(nei);
			} else {
				// Had origin
			}
		}		
		
		return neighbours;
	}
	
	/// <summary>
	/// Recursive tree match: both lists need the same size, and each live sugar needs some template
	/// sugar of the same type whose subtree, taken away from its origin, also matches. Each template
	/// sugar matches one live sugar at most.
	/// </summary>
	private bool compareNeighbours(List<TinySugar> sl1, TinySugar origin1, List<FakeSugar> sl2, FakeSugar origin2) {
		if(sl1.Count != sl2.Count) {
			return false;
		}
		if(sl1.Count == 0 && sl2.Count == 0) {
			return true;
		}
		
		// Siblings are paired greedily: each live sugar takes the first unused template sibling of
		// its type whose subtree matches, and other pairings are not retried. For example, live
		// [yellow circle, blue circle] against template [blue circle, yellow circle] pairs each
		// with the other's slot.
		List<FakeSugar> matched = new List<FakeSugar>();
		foreach(TinySugar t in sl1) {
			bool foundMatch = false;
			foreach(FakeSugar f in sl2) {
				if(!matched.Contains(f) && getSugarType(t) == getSugarType(f)) {
					if(compareNeighbours(getNeighbours(t,origin1),t,getNeighbours(f,origin2),f)) {
						foundMatch = true;
						matched.Add(f);
						break;
					}
				}
			}
			if(!foundMatch) {
				return false;
			}
		}		
		
		return true;
	}
	
	/// <summary>
	/// Roots the live tree at its first sugar and tries as root each template node of the same
	/// type. An empty group never matches. other must come from createRecognizedStructures, since
	/// only those structures have fakeSugars set.
	/// </summary>
	public bool compare(SugarStructure other) {
		if(sugars.Count == 0) {
			return false;
		}	
		
		TinySugar t = sugars[0];
		
		foreach(FakeSugar f in other.fakeSugars) {
			if(getSugarType(t) == getSugarType(f)) {
				if(compareNeighbours(getNeighbours(t,null),t,getNeighbours(f,null),f)) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Finds the nearest other sugar by world position that still has a free side; returns null
	/// when none lies within 10000 units.
	/// </summary>
	public Sugar getNearestFree(Sugar other) {
		float minDist = 10000.0f;
		Sugar closest = null;
		foreach(Sugar s in sugars) {
			float dist = Vector3.Distance(other.transform.position, s.transform.position);
			if(s != other && dist < minDist && canAddSugar(s)) {
				minDist = dist;
				closest = s;
			}
		}
		
		return closest;
	}
	
	private struct GridPoint {
		public int x;
		public int y;
		
		public GridPoint(int x, int y) {
			this.x = x;
			this.y = y;
		}
	}
}
