/*
 * Collects every object tagged BW at Start and hides them. On player contact it shows them all
 * again and turns on the camera's static bossMode, and in the Jog level it also clears Boss2's
 * UniversalStopMovement flag.
 */
using UnityEngine;

public class BossModeBlocks : MonoBehaviour {
	public GameObject[] bossBlocks;
	public CameraMovement cameraMovement;
	public Boss2Movement boss2Movement;
	// Use this for initialization
	void Start () {
		// FindGameObjectsWithTag returns only active objects, so the blocks must be active when
		// this Start runs or they are never collected.
		bossBlocks = GameObject.FindGameObjectsWithTag ("BW");
		cameraMovement = GameObject.Find ("Main Camera").GetComponent<CameraMovement> ();
		DisableBlocks ();
		if (Application.loadedLevelName == "Jog") {
			boss2Movement = GameObject.FindGameObjectWithTag ("Boss2").GetComponent<Boss2Movement> ();
		}
	}

	public void DisableBlocks () {
		foreach (GameObject bossBlock in bossBlocks) {
			bossBlock.SetActive (false);
		}
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag ("Player")) {
			// boss2Movement stays null outside the Jog level, hence the check.
			if (boss2Movement != null)
				boss2Movement.UniversalStopMovement = false;
			CameraMovement.bossMode = true;
			foreach (GameObject bossBlock in bossBlocks) {
				bossBlock.SetActive (true);
			}
		}
	}
}
