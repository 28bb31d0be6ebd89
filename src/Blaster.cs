/*
 * Finds every pathogen whose SugarDNA spriteIndex matches the given id. It fires one Shot at each
 * match from start points fanned above and below the blaster, then kills each match with a
 * multiplier equal to the number hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Blaster : MonoBehaviour {

    public GameObject shotPrefab;

    public int strength = 20;

    public float speed = 2f;



	public void Activate (int id) {
        Debug.Log("Shoot! " + id);
        Vector3 pos = transform.position;

        //gets all pathogens in the scene
        PathogenController[] pathogens = FindObjectsOfType(typeof(PathogenController)) as PathogenController[] ;
        if (pathogens == null || pathogens.Length == 0)
            return;

        int sugarSize = 0;

        List<PathogenController> toShoot = new List<PathogenController>();
        foreach (var pathogen in pathogens) {

            SugarDNA d = pathogen.GetComponentInChildren<SugarDNA>();
            if (d != null && d.spriteIndex == id) {           //damage those with the relevant dna link
                toShoot.Add(pathogen);
                // Only the last match's sugarSize is kept, and every kill shares it.
                sugarSize = d.sugarSize;
            }
        }


        // This sorts by x descending (an ascending sort, then reversed), so the rightmost target
        // gets the highest start offset.
        toShoot.Sort((p1, p2) => p1.transform.position.x.CompareTo(p2.transform.position.x));
        toShoot.Reverse();

        float slice = 6f;

        // Centres the fan on the blaster: with three targets, start is 6 and the offsets run 6, 0,
        // -6.
        float start = slice * (toShoot.Count - 1) / 2f;


        int multiplier = toShoot.Count;


        foreach (var hit in toShoot) {
            Vector3 tpos = hit.transform.position;
            //shoot at each and create it's shooter
            GameObject shotO = Instantiate(shotPrefab) as GameObject;

            Shot shot = shotO.GetComponent<Shot>();
            shot.SetDirection(pos + new Vector3(0, start, 0), tpos);
            start -= slice;

            shot.speed = speed;
            shot.strength = strength;
            shot.id = id;

            AudioSource blasterWav = GetComponent<AudioSource>();
            blasterWav.Play();

            hit.Kill(multiplier, sugarSize);
        }
    }

    public void Update() {

    }
}
