/*
 * Plays the plate's Size animation when the player touches it. Once destroy is set, Update drops
 * the player if they hang from this plate, then calls reActive on plateManager2. thisObjectHang is
 * set through thisObjectHanged and cleared while Space is held or jm.axisVertical is below zero.
 */
using UnityEngine;

public class plateAnimation : MonoBehaviour {
	public Animator animator;
	public bool destroy;
	public plateManager2 pm;
	public JM jm;
	public climb climb1;
	public bool thisObjectHang;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		pm = GetComponent<plateManager2> ();
		jm = GameObject.Find ("Player").GetComponent<JM> ();
		climb1 = GameObject.Find ("Player").GetComponentInChildren<climb> ();
	}
	public void thisObjectHanged () {
		thisObjectHang = true;
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.Space) || jm.axisVertical < 0) {
			thisObjectHang = false;
		}
		if (destroy == true) {
			// Only a hang on this plate forces the fall; the hang trigger is reset first so it
			// cannot fire after hangFall.
			if (climb1.hangMode == true && thisObjectHang == true) {
				jm.hangModeReset ();
				jm.animator.ResetTrigger ("hang");
				jm.animator.SetTrigger ("hangFall");
				thisObjectHang = false;
				destroy =false;
			}
			pm.reActive();
			destroy = false;
		}
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag ("Player")) {
			animator.SetTrigger ("Size");
		}
	}
}
