/*
 * Makes a plate that shrinks away and comes back instead of being destroyed. Touching or hanging
 * from it starts the Size animation. AnimationScaled hides the mesh and disables every
 * BoxCollider2D and both climb applyer children, and Update restores them all one second later. If
 * the player is still marked as hanging when the plate hides, AnimationScaled drops them with
 * HangFall2.
 */
using UnityEngine;

public class plateOptimized : MonoBehaviour {
	public Animator animator;
	public MeshRenderer meshRenderer;
	public bool getBack;
	public float getBackTimer = 1f;
	public JM jm;
	public Animator jmAnimator;
	public BoxCollider2D[] boxCollider2D;
	public GameObject climbApplyer;
	public GameObject climbApplyer2;
	public bool noLongerHanged;
	public bool wasHanged;
	public float distance;
	// Use this for initialization
	void Start () {
		boxCollider2D = GetComponents<BoxCollider2D>();
		jmAnimator = GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ();
		climbApplyer = transform.FindChild ("climbApplyerL").gameObject;
		climbApplyer2 = transform.FindChild ("climbApplyerR").gameObject;
		jm = GameObject.FindGameObjectWithTag ("Player").GetComponent<JM> ();
		animator = GetComponent<Animator>();
		meshRenderer = GetComponent<MeshRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Any nonzero vertical player speed counts as leaving the hang, so a jump or fall before
		// the plate hides skips the forced drop.
		if (jm.GetComponent<Rigidbody2D>().velocity.y != 0) {
			noLongerHanged = true;
		}
		if (getBack == true) {
			getBackTimer -= Time.deltaTime;
			if(getBackTimer <= 0) {
				noLongerHanged = true;
				foreach(BoxCollider2D box1 in boxCollider2D) {
					box1.enabled = true;
				}
				// Restores the one-second delay for the next shrink.
				getBackTimer = 1;
				getBack = false;
				meshRenderer.enabled = true;
				climbApplyer.SetActive(true);
				climbApplyer2.SetActive(true);
			}
		}
	}
	public void AnimationScaled () {
		getBack = true;
		meshRenderer.enabled = false;
		foreach(BoxCollider2D box1 in boxCollider2D) {
			box1.enabled = false;
		}
		climbApplyer.SetActive(false);
		climbApplyer2.SetActive(false);
		if (noLongerHanged == false) {
			jmAnimator.SetBool("HangFall2", true);
			jm.hangModeReset ();
			noLongerHanged = true;
		}
	}
	/// <summary>
	/// Hanging starts the shrink at once and clears noLongerHanged, so AnimationScaled will drop
	/// the player unless they move or HangModeExit runs first.
	/// </summary>
	public void thisObjectHanged () {
		animator.SetTrigger ("Size");
		climbApplyer.SetActive(false);
		climbApplyer2.SetActive(false);
		noLongerHanged = false;
	}
	public void HangModeExit () {
		noLongerHanged = true;
	}
	public void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag ("Player")) {
			animator.SetTrigger ("Size");
		}
	}
}
