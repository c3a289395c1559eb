/*
 * Forwards slide events to the JM on the Player-tagged object. One method sets both slide flags;
 * the other clears slideModeJm and fires JumpSlide.
 */
using UnityEngine;

public class slide : MonoBehaviour {
	public JM jm;
	// Use this for initialization
	void Start () {
		jm = GameObject.FindGameObjectWithTag ("Player").GetComponent<JM> ();
	}
	public void slideModeMethod () {
		jm.slideModeJm = true;
		jm.slideModeJumpJm = true;
	}
	public void slideModeJumpMethod () {
		if (jm == null) {
			Start ();
		}
		jm.slideModeJm = false;
		jm.GetComponent<Animator> ().SetTrigger ("JumpSlide");
	}
}
