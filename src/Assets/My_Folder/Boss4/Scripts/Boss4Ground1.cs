/*
 * Toggles this object's collider using a 6-unit downward box cast against playerMeasure. While the
 * cast hits, the collider is disabled, and it is re-enabled only after 0.1 s of continuous misses.
 * Nothing changes once the boss is dead.
 */
using UnityEngine;

public class Boss4Ground1 : MonoBehaviour {
	public BoxCollider2D boxCollider2D;
	public LayerMask playerMeasure;
	public float distance;
	public bool cast;
	public float boxX;
	public float boxY;
	public Transform player;
	public Boss4GettingHit1 Boss4GettingHit1;

	public float enableLatency = 0.1f;
	// Use this for initialization
	void Start () {
	boxCollider2D = GetComponent<BoxCollider2D>();
	player = GameObject.FindGameObjectWithTag("Player").transform;
	Boss4GettingHit1 = GetComponentInParent<Boss4GettingHit1>();	
	}
	
	// Update is called once per frame
	void Update () {
		cast = Physics2D.BoxCast (new Vector2 (transform.position.x, transform.position.y), new Vector2 (boxX, boxY), 0, Vector2.up*-1, 6f, playerMeasure);
		if (!Boss4GettingHit1.dead) {
			if (cast) {
				boxCollider2D.enabled = false;
				// Any hit restarts the 0.1 s delay.
				enableLatency = 0.1f;
			} else {
				enableLatency -= Time.deltaTime;
				if (enableLatency <= 0) {
					boxCollider2D.enabled = true;
					enableLatency = 0.1f;
				}
			}
		}
	}
}
