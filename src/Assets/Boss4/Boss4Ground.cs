/*
 * Turns off this object's box collider while the player is inside a box cast reaching 6 units
 * straight down, and turns it back on 0.1 s after the player leaves, for as long as the boss is
 * alive.
 */
using UnityEngine;

public class Boss4Ground : MonoBehaviour {

	public BoxCollider2D boxCollider2D;
	public LayerMask playerMeasure;
	public float distance;
	public bool cast;
	public float boxX;
	public float boxY;

	public Transform player;
	public float enableLatency = .1f;
	public Boss4GettingHit boss4GettingHit;
	// Use this for initialization
	void Start () {
		boxCollider2D = GetComponent<BoxCollider2D> ();
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		boss4GettingHit = GetComponentInParent<Boss4GettingHit> ();
	}

	// Update is called once per frame
	void Update () {

		// The box is boxX by boxY and hits only playerMeasure layers.
		cast = Physics2D.BoxCast (new Vector2 (transform.position.x, transform.position.y), new Vector2(boxX,boxY), 0, -Vector2.up, 6, playerMeasure);
		if (!boss4GettingHit.dead) {
			if (cast) {
				boxCollider2D.enabled = false;
				// Any frame with a hit restarts the 0.1 s delay.
				enableLatency = .1f;
			} else {
				enableLatency -= Time.deltaTime;
				if(enableLatency <= 0)
				{
					boxCollider2D.enabled = true;
					enableLatency = .1f;
				}
			}
		}
	}
}
