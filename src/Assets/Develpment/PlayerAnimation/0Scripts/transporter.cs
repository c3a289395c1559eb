/*
 * Drives the Animator bool Transport. Start sets it true at once unless lateStart is set. When
 * lateStart is set, Update holds it false for lateStartTimer seconds, then turns it on and rearms
 * the timer to 1. Setting methodBoolStart2 reruns Start on the next frame.
 */
using UnityEngine;

public class transporter : MonoBehaviour {
	public bool lateStart;
	public float lateStartTimer = 1f;
	public bool methodBoolStart2;
	public Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		if (lateStart == false) {
			animator.SetBool ("Transport", true);
		} else {
			animator.SetBool ("Transport", false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (methodBoolStart2 == true) {
			methodBoolStart2 = false;
			Start ();
		}
		if (lateStart == true) {
			animator.SetBool ("Transport", false);
			lateStartTimer -= Time.deltaTime;
			if(lateStartTimer < 0) {
				animator.SetBool ("Transport", true);
				lateStart = false;
				lateStartTimer = 1f;
			}
		}
	}
}
