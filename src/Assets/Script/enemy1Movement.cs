/*
 * Runs a melee enemy that chases the player along x. It faces the player and walks toward them
 * while 10 to 80 units away, at a speed scaled by a random factor rechosen every 3 seconds. Closer
 * than 10 units it waits waitTimeTillAttack seconds, then dashes in the direction it faced when
 * the dash began. While canHit is true, a box cast ahead that meets the player damages them and
 * ends the dash. enemy1Hit disables this component during knockback and clears attack1 on each
 * hit.
 */
using UnityEngine;

public class enemy1Movement : MonoBehaviour {
	public float eSpeed;
	public Transform player;
	public float distance;
	public float x;
	public Animator animator;
	public float waitTimeTillAttack = 1.5f;
	public float waitTimeTillAttackSaver;
	public bool attack1 = false;
	public bool applyDirectionOnce = true;
	public float attackSpeed = 10f;
	public float attack1Timer;
	public float attack1TimerSaver;
	public Vector3 applyedTransform;
	public LayerMask layerMask;
	public bool canHit;
	public bool grounded;
	public Transform groundPos;
	public LayerMask layerMaskGround;
	public float randomRangeWalk;
	public bool randomRangeChoose;
	public float randomRangeChooseTimer = 3f;
	// Use this for initialization
	void Start () {
		attack1TimerSaver = attack1Timer;
		groundPos = transform.FindChild ("lineCastGround");
		player = GameObject.FindGameObjectWithTag("Player").transform;
		animator = GetComponent<Animator>();
		waitTimeTillAttackSaver = waitTimeTillAttack;
	}
	
	// Update is called once per frame
	void Update () {
		if (randomRangeChoose == true) {
			// If randomRangeWalk is left at 0, the walk step stays zero until the first pick,
			// which comes once the 3-second timer sets randomRangeChoose.
			randomRangeWalk = Random.Range(0.6f, 1.4f);
			randomRangeChoose = false;
		}

		randomRangeChooseTimer -= Time.deltaTime;
		if (randomRangeChooseTimer <= 0) {
			randomRangeChoose = true;
			randomRangeChooseTimer = 3f;
		}

		grounded = Physics2D.Linecast (transform.position, groundPos.position, layerMaskGround);
		animator.SetBool ("Grounded", grounded);

		// Casts a 1x1 box up to 2 units in the facing direction on layerMask; the bool passed to
		// Damage is true when the enemy is not to the right of the player.
		RaycastHit2D hitInfo = Physics2D.BoxCast (transform.position, new Vector2 (1, 1), 0, new Vector2 (transform.localScale.x, 0), 2, layerMask);
		if (hitInfo.transform != null) {
			if( canHit == true) {
				if (hitInfo.collider.CompareTag ("Player")) {
					// A landed hit resets the attack at once, so the dash stops on contact.
					attack1Reset();
					Debug.DrawLine(transform.position, hitInfo.transform.position, Color.black);
					if(transform.position.x > hitInfo.transform.position.x) {
						hitInfo.transform.GetComponent<PlayerGettingHit>().Damage(2, transform, 50f, false);
					}
					else {
						hitInfo.transform.GetComponent<PlayerGettingHit>().Damage(2, transform, 50f, true);
					}
				}
			}
		}

		distance = Vector2.Distance (transform.position, player.position);
		x = transform.position.x - player.position.x;
		if (attack1 == false) {
			// x becomes ±1 and scale.x is its negative; a player to the left gives x = 1, scale.x
			// -1 and a walk step of -randomRangeWalk. Facing is frozen while attack1 is true.
			if (x > 0) {
				x = 1f;
				transform.localScale = new Vector3 (-x, 1f, 1f);
			}
			else {
				x = -1f;
				transform.localScale = new Vector3 (-x, 1f, 1f);
			}
		}
		// At exactly 10 units neither this branch nor the next runs, so the enemy neither walks
		// nor counts down.
		if (distance > 10 && distance < 80 && attack1 == false) {
			eSpeed = 5f;
			transform.position += new Vector3(-x * randomRangeWalk, 0, 0) * eSpeed * Time.deltaTime;
			animator.SetFloat ("Speed", eSpeed);
		}
		if (distance < 10) {
			eSpeed = 0;
			animator.SetFloat ("Speed", eSpeed);
			waitTimeTillAttack -= Time.deltaTime;
			if (waitTimeTillAttack <= 0 && attack1 == false) {
				waitTimeTillAttack = waitTimeTillAttackSaver;
				attack1 = true;
				animator.SetTrigger ("Attack1");
			}
		}
		if (attack1 == true) {
			if(applyDirectionOnce == true) {
			// The direction is captured once per attack, so the dash keeps its line even if the
			// player crosses over.
			applyedTransform = new Vector3(-x, 0, 0);
			applyDirectionOnce = false;
			}
			transform.position += applyedTransform * attackSpeed * Time.deltaTime;
			// attack1Timer's starting value is the dash length; if it is left at 0 the dash ends
			// on its first frame.
			attack1Timer -= Time.deltaTime;
			if (attack1Timer <= 0) {
				attack1Reset();
			}
		}
		if (grounded == false) {
			// When the ground linecast misses, the enemy is moved down by a fixed 20 units per
			// second.
			transform.position += new Vector3(0, -20, 0) * Time.deltaTime;
		}
	}

	/// <summary>
	/// Runs on a landed hit and when the dash timer ends; clearing attack1 lets facing, walking and
	/// the wait countdown resume.
	/// </summary>
	public void attack1Reset() {
		applyDirectionOnce = true;
		waitTimeTillAttack = waitTimeTillAttackSaver;
		attack1Timer = attack1TimerSaver;
		attack1 = false;
	}
}
