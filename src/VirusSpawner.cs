/*
 * Spawns a pathogen about once a second while fewer exist than the level allows. It chooses among
 * the first few entries of parallel tables that give each kind's prefab, sugar type and sugar
 * count.
 */
using UnityEngine;
using System;

public class VirusSpawner : MonoBehaviour {
	public GameObject virusPrefab;
	public GameObject bacteriaPrefab;
	public Transform[] sugars;
	/// <summary>
	/// B, V and T tell bacteria, viruses and toxins apart; viruses and toxins use the virus prefab.
	/// </summary>
	static int B = 0;
	static int V = 1;
	static int T = 2;

	private int[] sugarSequence = {
		5, 1, 6, 2, 3, 0, 7, 4, 8
	};
	private int[] pathogenType = {
		B,
		T,
		B,
		V,
		B,
		T,
		B,
		B,
		B,
	};
	
	private string[] pathogenNames = {
		"Pseudomonas aeruginosa",
		"Shiga Toxin 2",
		"Pseudomonas aeruginosa II",
		"Norovirus",
		"Streptococcus pneumoniae",
		"Tetanus Toxin",
		"Helicobacter pylori",
		"E. Coli",
		"Streptococcus suis",
	};


	
	
	public static int[] recognizedSugarSizes = {
		2, 3, 3, 4, 4, 4, 4, 5, 8
	};

	
	float counter = 0.0f;
	private float gameTime = 0.0f;
	
	// Use this for initialization
	void Start () {
		// Starts above the one-second threshold, so the first Update already runs a spawn check.
		counter = 100;
	}
	
	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;
		
		gameTime += Time.deltaTime;
		
		int level = LevelController.GetInstance().currentLevel;
		
		if(counter > 1) {
			PathogenController [] controllers = FindObjectsOfType(typeof(PathogenController)) as PathogenController[];
			// The cap and the variety grow with level: level 0 allows 1 pathogen of kind 0, level
			// 2 allows 2 from kinds 0 to 2, and level 4 allows 3 from 7 kinds, since 5 becomes
			// 2*5-3.
			int maxPathogens = (int)(level/1.8+1);
			
			if(controllers == null || controllers.Length < maxPathogens) {
				int kinds = level+1;
				if(kinds > 3) {
					// Triple stage 
					kinds = 2*kinds-3;
				}
				int pathogen = UnityEngine.Random.Range(0,kinds);
				int type = sugarSequence[pathogen];
				// The pathogen index picks the same slot in sugarSequence, recognizedSugarSizes
				// and pathogenType.
				int numSugars = recognizedSugarSizes[pathogen];
				GameObject prefab = null;
				if(pathogenType[pathogen] == B) {
					prefab = bacteriaPrefab;
				} else if (pathogenType[pathogen] == V) {
					prefab = virusPrefab;
				} else if (pathogenType[pathogen] == T) {
					prefab = virusPrefab;
				}
				
				
				if(prefab != null) {
					GameObject instance = (GameObject) Instantiate(prefab);
					SugarDNA instanceSDNA = instance.GetComponentInChildren<SugarDNA>();
					instanceSDNA.setType(type,numSugars);
				}
			}
			
			counter = 0;
		}
	}
}
