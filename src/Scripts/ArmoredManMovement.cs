/*
 * Moves the armored enemy by changing its transform directly rather than through physics. It turns
 * to face the player, walks toward the player within 70 units while unbroken, and walks back to
 * its start point when farther away. Once breakMode is set, it triggers "Attack1" at random
 * intervals. Each frame the rigidbody velocity is zeroed, and moveDirection is built up in layers:
 * home/chase, then the walkingGuide result, then a -20 fall when the groundLimit linecast misses.
 * AnimationAttack1Bomb plays the attack sound, damages a grounded player within 18 units, dips the
 * camera, and re-arms the attack countdown.
 */
using UnityEngine;

public class ArmoredManMovement : MonoBehaviour {

	
	public Animator animator;
	public float distance;
	public Vector3 moveDirection;
	public GameObject player;
	public float xDirection;
    public Transform groundLimit;
	public bool grounded;
	public LayerMask groundMask;
	public bool breakMode;
	public bool walkingDterminderResult;
	public Vector3 startPosition;
	public float randomAttackTime = 1;
	public bool randomAttackTimeBool;
	public CameraMovement cameraO;

	public JM jm;
	public PlayerGettingHit playerGettingHit;

	public Transform ground;
    public Transform groundB;
    public BoxCollider2D groundCollider;
	public LayerMask playerMeasure1;

    public bool stopRotating;

    public Vector3 velocity;

    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;

	void Start () {
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();

		ground = transform.FindChild ("Ground");
        groundB = transform.FindChild("Groundb");
        groundCollider = ground.GetComponent<BoxCollider2D>();
		animator = GetComponent<Animator> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		groundLimit = transform.FindChild ("groundLimit").transform;
		// This is the home point the enemy walks back to when the player is more than 70 units
		// away.
		startPosition = transform.position;

		cameraO = GameObject.Find ("Main Camera").GetComponent<CameraMovement> ();
		jm = player.GetComponent<JM> ();
		playerGettingHit = player.GetComponent<PlayerGettingHit> ();
	}

	public void AnimationAttack1Bomb(){
        playerAudioSource.pitch = Random.Range(0.8f, 1f);
        playerAudioSource.clip = playerSounds.playrAudios[7];
        playerAudioSource.Play();



        // Hits only when the player is grounded and within 18 units.
        if (jm.grounded && distance <= 18) {
			playerGettingHit.Damage (1, transform, 100, false);
		}

		// Clearing this lets Update count down to the next attack again.
		randomAttackTimeBool = false;
		cameraO.transform.position = new Vector3 (cameraO.transform.position.x, cameraO.transform.position.y - 0.6f, cameraO.transform.position.z);
	}

	void Update () {
		// Physics velocity is cancelled every frame, so knockback and motion come only from the
		// transform changes.
		if (GetComponent<Rigidbody2D> ().velocity != new Vector2 (0, 0)) {
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
		}

		// Within 1 unit horizontally, facing is frozen so the enemy does not flip back and forth
		// while the player stands over it.
		if (transform.position.x > player.transform.position.x + 1 || transform.position.x < player.transform.position.x - 1) {
			stopRotating = false;
		}
		else {
			stopRotating = true;
		}


        // The Ground child's collider is on only when the player is at or above that child's
        // height.
        if (ground.position.y > player.transform.position.y)
        {
            groundCollider.enabled = false;
        }
        else
        {
            groundCollider.enabled = true;
        }

		distance = Vector2.Distance (transform.position, player.transform.position);

		grounded = Physics2D.Linecast(transform.position, groundLimit.position, groundMask);

		distance = Vector2.Distance (transform.position, player.transform.position);
		// If the x positions are exactly equal, neither branch runs and the facing stays as it
		// was.
		if (player.transform.position.x < transform.position.x && stopRotating == false) {
			xDirection = -1;
			transform.eulerAngles = new Vector2 (0, 180);
		}
		if (player.transform.position.x > transform.position.x && stopRotating == false) {
			xDirection = 1;
			transform.eulerAngles = new Vector2 (0, 0);
		}
		// The countdown pauses while an attack is pending (randomAttackTimeBool) until
		// AnimationAttack1Bomb clears it.
		if (breakMode && distance < 150 && !randomAttackTimeBool) {
			randomAttackTime -= Time.deltaTime;
			if (randomAttackTime <= 0) {
				animator.SetTrigger ("Attack1");
				// The int overload gives a whole 0–7 s; a 0 fires on the first eligible frame
				// after the reset.
				randomAttackTime = Random.Range (0, 8);
				randomAttackTimeBool = true;
			}
		}	

		// At exactly 70 units neither this branch nor the chase branch runs, so moveDirection
		// keeps last frame's value.
		if (distance > 70 && breakMode == false) {
			transform.position = Vector3.MoveTowards (transform.position, startPosition, 10 * Time.deltaTime);
			if (transform.position != startPosition) {
				animator.SetBool ("Idle", false);
				animator.SetBool ("Walk", true);
			} else {
				animator.SetBool ("Idle", true);
				animator.SetBool ("Walk", false);
			}
			moveDirection = new Vector3 (0, 0, 0);
		}
		// In breakMode nothing sets a walking x here; Shield zeroes moveDirection on break, so the
		// broken enemy only turns, falls and attacks.
		if (distance < 70 && walkingDterminderResult && !breakMode) {
			animator.SetBool ("Idle", false);
			animator.SetBool ("Walk", true);
			moveDirection = new Vector3 (10 * xDirection, 0, 0);
		}
		// A false result from walkingGuide overrides both branches above.
		if (!walkingDterminderResult) {
			

			moveDirection = new Vector3 (0, 0, 0);
		}
		
		// Falls at a fixed 20 units/s instead of using gravity, since velocity is zeroed above.
		if (!grounded) {
			moveDirection = new Vector3 (moveDirection.x, -20, 0);
		} else {
			moveDirection = new Vector3 (moveDirection.x, 0, 0);
		}
		transform.position += moveDirection * Time.deltaTime;
	}
}
