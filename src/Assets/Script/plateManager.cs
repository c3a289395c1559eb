/*
 * Respawns a plate three seconds after plate1ReinstantiateTime is set, cloning the scene object
 * named plateAnimatedPre at plate1Pos, then clears the flag and restores the timer for the next
 * respawn.
 */
using UnityEngine;

public class plateManager : MonoBehaviour {
	public Vector3 plate1Pos;
	public bool plate1ReinstantiateTime;
	public float plate1ReinstantiateTimer = 3f;
	public GameObject platePrefab;
	// Use this for initialization
	void Start () {
		// The template is a scene object found by name, so it must still exist when the timer runs
		// out.
		platePrefab = GameObject.Find ("plateAnimatedPre");
	}
	
	// Update is called once per frame
	void Update () {
		if (plate1ReinstantiateTime == true) {
			plate1ReinstantiateTimer -= Time.deltaTime;
			if(plate1ReinstantiateTimer <= 0) {
				Instantiate(platePrefab, plate1Pos, Quaternion.Euler(0, 0, 0));
				plate1ReinstantiateTime = false;
				plate1ReinstantiateTimer = 3f;
			}
		}
	}
}
