/*
 * Joins pairs of sugars into groups and shows when a group matches a known structure. ConnectSugar
 * gives loose sugars a new or existing group id and a shared SugarStructure, and links them as
 * parent and child. It then calls checkStructure on the child, which tests that structure against
 * the templates loaded in Start, colours the Square Indicator and sets the name text through
 * setText.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SugarSpawner : MonoBehaviour {
	
	private ArrayList nodes = new ArrayList();
	public Transform box;
	
	/// <summary>
	/// Last group id handed out; ids start at 1 because 0 marks a sugar with no group.
	/// </summary>
	private int groupCount = 0;
	
	/// <summary>
	/// Indexed by a template's equalToStructure value, so it needs an entry for each id from 0 to
	/// 8.
	/// </summary>
	private string[] pathogenNamesOrdered = {
		"TETANUS TOXIN", "SHIGA TOXIN 2", "NOROVIRUS", "STREPTOCOCCUS PNEUMONIAE", "E. COLI", 
		"PSEUDOMONAS AERUGINOSA", "PSEUDOMONAS AERUGINOSA II", "HELICOBACTER PYLORI", "STREPTOCOCCUS SUIS"
	};	
	private int loneSugars = 0;
	
	public SugarStructure currentStructure;
	private List<SugarStructure> recognizedSugarStructures;
	
	public Transform text1, text2;
	
	// Use this for initialization
	void Start () {
		recognizedSugarStructures = SugarStructure.createRecognizedStructures();
		currentStructure = new SugarStructure();
		
		GameObject.Find("Square Indicator").SendMessage("setNeutral");
		
		setText(-1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void makeSugar(Transform t) {
		print("Box received!");
	}

	void setText(int id) {
		tk2dTextMesh tm1 = text1.GetComponent<tk2dTextMesh>();
		tk2dTextMesh tm2 = text2.GetComponent<tk2dTextMesh>();
		
		if(id != -1) {
			tm1.text = pathogenNamesOrdered[id];
			tm1.Commit();

			tm2.text = "THIS SUGAR FIGHTS";		
			tm2.Commit();
		} else {
			tm1.text = string.Empty;
			tm1.Commit();
			
			tm2.text = string.Empty;
			tm2.Commit();
		}
	}
	public void clearText() {
		setText(-1);
	}
	
	void checkStructure(Sugar s) {
		print ("Comparing to structures...");
		// Compare structures
		foreach(SugarStructure ss in recognizedSugarStructures) {
			if(s.sugarStruct.compare(ss)) {
				print ("EQUAL TO A STRUCTURE! " + ss.equalToStructure);
				s.sugarStruct.equalToStructure = ss.equalToStructure;
				// Green border
				GameObject.Find("Square Indicator").SendMessage("setGood");
				setText(ss.equalToStructure);

				return;
			} else {
				s.sugarStruct.equalToStructure = -1;
				GameObject.Find("Square Indicator").SendMessage("setNeutral");
			}
		}
		
		setText(-1);
	}
	
	
	void ConnectSugar(ArrayList al) {
		print("Connect Sugars called");
		Transform v1 = (Transform) al[0];
		Rigidbody v2 = (Rigidbody) al[1];
		
		Sugar s1 = v2.GetComponent<Sugar>();
		Sugar s2 = v1.GetComponent<Sugar>();
		
		if(s1 == null || s2 == null) {
			print ("nulli!");
			return;
		}
		
		int s1Group = s1.groupId;
		int s2Group = s2.groupId;
		
		Sugar parent, child;
		bool added = true;
		
		// Both sugars are loose: a new group uses s2's structure, and s2 becomes the parent.
		if(s1Group == 0 && s2Group == 0) {
			// New group
			print ("New group!");
			groupCount++;
			s1.groupId = groupCount;
			s2.groupId = groupCount;
			
			var struc = s2.sugarStruct;
			
			struc.addSugarTo(s1,s2);
			
			s1.sugarStruct = struc;
			s2.sugarStruct = struc;
			
			parent = s2;
			child = s1;
		} else if(s1Group == 0) {
			// s1 is loose and joins s2's group only if s2 still has a free grid cell; the next
			// branch mirrors this with the roles swapped.
			var struc = s2.sugarStruct;
			if(struc.canAddSugar(s2)) {
				print ("struct says can add sugar!");
				s1.groupId = s2Group;
				struc.addSugarTo(s1,s2);
				
				s1.sugarStruct = struc;
				print ("new sugar coord: " + s1.gridx + " " + s1.gridy);
			} else {
				added = false;
			}
			
			parent = s2;
			child = s1;
		} else if(s2Group == 0) {
			var struc = s1.sugarStruct;
			if(struc.canAddSugar(s1)) {
				s2.groupId = s1Group;
				struc.addSugarTo(s2,s1);
				
				s2.sugarStruct = struc;
			} else {
				added = false;
			}
			
			parent = s1;
			child = s2;
		} else {
			// Both sugars are already grouped: nothing is linked, and groups are never merged.
			return;
		}
		
		if(!added) {
			print ("adding failed, no spots!");
			return;
		}
		
		// The link is stored on both sugars, with true passed on the parent side and false on the
		// child side.
		parent.addConnection(child, true);
		child.addConnection(parent, false);

		checkStructure(child);
		
	}

}
