/*
 * With lateStart on, holds RopeBool false for lateStartTimer seconds before setting it true, and
 * renames the object ropeL; otherwise RopeBool is set true at Start.
 */
using UnityEngine;

public class ropeAnimation : MonoBehaviour {
	public bool lateStart;
	public float lateStartTimer = 1f;
	public bool lateStartStop;
	public Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		if (lateStart == false) {
			animator.SetBool ("RopeBool", true);
		} else {
			animator.SetBool ("RopeBool", false);
			transform.name = "ropeL";
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (lateStart == true) {
			animator.SetBool ("RopeBool", false);
			lateStartTimer -= Time.deltaTime;
			// Uses < rather than <=, so the delay ends on the first frame past the timer.
			if(lateStartTimer < 0) {
				animator.SetBool ("RopeBool", true);
				lateStart = false;
				lateStartTimer = 1f;
				lateStartStop = true;
			}
		}
		if (lateStartStop == true) {
			animator.SetBool ("RopeBool", true);
			lateStartStop = false;
		}
	}
}
