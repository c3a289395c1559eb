using UnityEngine;

public class elavatorLateStart : MonoBehaviour {
	public bool lateStart;
	public float lateStartTimer = 1f;
	// Use this for initialization
	public Animator animator;
	/// <summary>
	/// Without lateStart, Elv fires immediately. Otherwise it fires once, one second after start.
	/// </summary>
	void Start () {
		animator = GetComponent<Animator> ();
		if ( lateStart == false) {
			animator.SetTrigger("Elv");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (lateStart == true) {
			lateStartTimer -= Time.deltaTime;
			if(lateStartTimer <= 0) {
				animator.SetTrigger("Elv");
				lateStart = false;
				lateStartTimer = 1f;
			}
		}
	}
}
