/*
 * Hides a plate for three seconds. reActive turns off its MeshRenderer and every BoxCollider2D
 * that Start cached. Update then counts getBackTimer down, turns them back on, resets the Size
 * trigger and clears getBack. Start must have run before reActive, since both use the cached
 * components.
 */
using UnityEngine;

public class plateManager2 : MonoBehaviour {
	public Animator animator;
	public MeshRenderer meshRenderer;
	public BoxCollider2D[] boxCollider2D;
	public bool getBack;
	public float getBackTimer = 3f;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		meshRenderer = GetComponent<MeshRenderer> ();
		boxCollider2D = GetComponents<BoxCollider2D> ();
	}
	public void reActive () {
		meshRenderer.enabled = false;
		foreach(BoxCollider2D box1 in boxCollider2D) {
			box1.enabled = false;
		}
		getBackTimer = 3f;
		getBack = true;
	}
	// Update is called once per frame
	void Update () {
		if (getBack == true) {
			getBackTimer -= Time.deltaTime;
			if(getBackTimer <= 0) {
				meshRenderer.enabled = true;
				foreach(BoxCollider2D box1 in boxCollider2D) {
					box1.enabled = true;
				}
				animator.ResetTrigger ("Size");
				getBackTimer = 3f;
				getBack = false;
			}
		}
	}
}
