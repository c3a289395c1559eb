/*
 * Drives the boss's behaviour loop: walk or run for a random time, pick an attack by distance to
 * the player, then walk again. Update does the per-frame work: attack hitbox cast, rising sword,
 * ground check, delayed teleport, lunges, the choosing step, walking and facing. The other public
 * methods set the flags and animator triggers that Update reads. ResetSystem restarts the walk and
 * is called after the last bullet, when the sword finishes and on hit recovery. Boss4GettingHit1
 * shares this state and halts movement on hits and breaks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss4Movement1 : MonoBehaviour {

	/// <summary>
	/// Starts true, so nothing is chosen until a walk runs out and clears it. It is set again as
	/// soon as a choice is made, so each walk leads to at most one pick.
	/// </summary>
	public bool stopChoosingSystem =true;
	

	public Transform player;
	public Animator animator;
	public float distance;

	public Transform groundCast;
	public bool grounded;
	public float GboxX = 1f;
	public float GboxY = 0.01f;
	public float gCastDistance = 1f;
	public LayerMask groundMask;

	public bool moveForward;
	public float moveForwardSpeed;
	public float moveForwardSpeedSaver;
	public float moveForwardTimer = 0.5f;


	public float xDirection;


	public bool walk ;
	public float walkTimer = 1f;
	public float walkSpeed = 5f;
	/// <summary>
	/// Refills walkTimer at Start and at the end of each walk. ResetSystem overrides it with a
	/// random duration.
	/// </summary>
	public float walkTimerSaver;
	public bool stopRotatingNXDirection;


	public SpriteRenderer spriteRenderer;

	public int randomNumber1;
	public int randomNumber2;

	public bool appearPosition;
	public float appearPositionTimer = 0.1f;

	/// <summary>
	/// Gravity at Start. ResetGravity restores it after AppearPosition sets 0 or backHit sets 30.
	/// </summary>
	public float gravitySaver;
	public int randomRangeWalkOrRun;
	public int attack3Value;
	public int attack2Or3;

	public ResourcesHolder resourcesHolder;
	public Transform bulletPos;

	public bool canPlayGroundHit;
	public float jumpStrength;
	public float sideStrength;
	public Vector2 velocity;

	public Transform sword;
	public bool startSword;
	/// <summary>
	/// The sword's rest height at Start. The sword rises from this height and is put back at it.
	/// </summary>
	public float swordPositionY;
	public SpriteRenderer swordRenderer;

	public bool attackCast;
	public Transform castPosition;
	public float AboxX;
	public float AboxY;
	public float castDistance;
	public LayerMask playerMask;

	public bool attack1Mode;
	public bool attack2Mode;
	public bool attack3Mode;
	public bool attack4Mode;
	public JM jm;
	public PlayerGettingHit playerGettingHit;
	public CameraMovement cameraMovement;
	public BoxCollider2D swordCollider;
	public bool startCast;
	public bool stopMovement;
	public bool disAppearMode;
	public bool appearMode;

	public Boss4GettingHit1 boss43GettingHit;

	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;
	public bool GeneralBreakMode;
	// Use this for initialization
	void Start () {
		playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
		playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
		boss43GettingHit = GetComponent<Boss4GettingHit1>();
		castPosition = transform.FindChild("castPosition");
		sword = transform.FindChild("Sword");
		swordCollider = sword.GetComponent<BoxCollider2D>();
		swordRenderer = sword.GetComponent<SpriteRenderer>();
		swordRenderer.enabled = false;
		swordPositionY = sword.position.y;
		cameraMovement  = GameObject.Find("Main Camera").GetComponent<CameraMovement>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		animator = GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		jm = player.GetComponent<JM>();
		playerGettingHit = player.GetComponent<PlayerGettingHit>();
		groundCast = transform.FindChild("GroundCast");
		moveForwardSpeed= moveForwardSpeedSaver;
		gravitySaver = GetComponent<Rigidbody2D> ().gravityScale;
		walkTimer = walkTimerSaver;
		bulletPos = transform.FindChild("BulletPos");
		resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
		// Overwrites slot 1 of the hit script's collider array. Damage puts its own collider back
		// in that slot before disabling colliders on death.
		boss43GettingHit.boxColliders[1] = groundCast.GetComponent<BoxCollider2D>();



	}
	/// <summary>
	/// Sword strike from below. The sword is placed at the player's x at rest height and activated,
	/// then Update raises it. The player takes 1 damage only if within 15 units and grounded, and
	/// the camera drops 0.6 units.
	/// </summary>
	public void groundHit () {
		playerAudioSource.pitch = Random.Range (1f, 1.7f);
		playerAudioSource.clip = playerSounds.playrAudios [7];
		playerAudioSource.Play ();
		swordRenderer.enabled = true;
		sword.position = new Vector3 (player.position.x, swordPositionY, 0);
		startSword = true;
		swordCollider.enabled = true;
		if (distance < 15 && jm.grounded) {
			playerGettingHit.Damage (1,transform,100f,false);
		}
		cameraMovement.transform.position = new Vector3 (cameraMovement.transform.position.x, cameraMovement.transform.position.y - 0.6f , cameraMovement.transform.position.z);
		
	}
	/// <summary>
	/// A value of 1 turns the forward hitbox cast on; any other value turns it off.
	/// </summary>
	public void startCastTrue (int TorF) {
		startCast = TorF ==1;
	}
	/// <summary>
	/// Each call fires one bullet and counts down attack3Value, which is 1 to 3 when Attack3 is
	/// chosen. After the last bullet, the boss goes back to walking.
	/// </summary>
	public void Attack3Value () {
		playerAudioSource.pitch = Random.Range (1.5f, 1.9f);
		playerAudioSource.clip = playerSounds.playrAudios[13];
		playerAudioSource.Play ();
		attack3Value -= 1;
		Instantiate (resourcesHolder.boss4Bullet2,bulletPos.position,Quaternion.Euler(0,0,0));
		if (attack3Value <= 0) {
			ResetSystem();
		}
	}
	public void AnimationAttack4Jump () {
		playerAudioSource.pitch = Random.Range (1f, 1.7f);
		playerAudioSource.clip = playerSounds.playrAudios [0];
		playerAudioSource.Play ();
		// Leaps along the facing direction with horizontal speed sideStrength * xDirection and
		// vertical speed jumpStrength.
		GetComponent<Rigidbody2D>().velocity = new Vector2(sideStrength * xDirection,jumpStrength);
	}

	public void CanPlayGroundHitFalse (){
		canPlayGroundHit = false;
	}
	public void CanPlayGroundHitTrue () {
		animator.SetTrigger("GroundHit");
		// Slams down at 50 units/s and keeps the current horizontal velocity.
		GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -50f);
		canPlayGroundHit = true;
	}

	/// <summary>
	/// Triggers stay set until the animator consumes them, so clearing them stops an old trigger
	/// from firing a later transition.
	/// </summary>
	public void ResetTrigers () {
		animator.ResetTrigger("Attack2");
		animator.ResetTrigger("Attack1");
		animator.ResetTrigger("Disappear");
		animator.ResetTrigger("Attack3");
		animator.ResetTrigger("Attack4");
		animator.ResetTrigger("Hit1");
	}


	/// <summary>
	/// Within 10 units the boss strikes in place with Attack2; farther away it plays Disappear. In
	/// both cases attack2Mode stays on for the hitbox.
	/// </summary>
	public void ChooseMove1 () {
		attack2Mode = true;
		attack1Mode = false;
		randomNumber1 = Random.Range(0,2) ;
		if (distance < 10) {
			playerAudioSource.pitch = Random.Range (1.5f, 1.9f);
			playerAudioSource.clip = playerSounds.playrAudios[10];
			playerAudioSource.Play ();
			animator.SetTrigger("Attack2");
		} else {
		animator.SetTrigger("Disappear");
		}
	}
		
	public void AnimationAppearAppearMode () {
		appearMode = true;
	}
	/// <summary>
	/// Hides the boss. Update calls AppearPosition 0.1 s later.
	/// </summary>
	public void DisableSpriteRenderer () {
		spriteRenderer.enabled = false;
		appearPosition = true;
		appearPositionTimer = 0.1f;
		
	}
	public void ResetGravity () {
		GetComponent<Rigidbody2D>().gravityScale = gravitySaver;
	}
	/// <summary>
	/// Teleports 2 units left or right of the player (50/50) at the player's height. Gravity is set
	/// to zero so the boss hangs there, then Appear and Attack2 are queued.
	/// </summary>
	public void AppearPosition () {
		spriteRenderer.enabled = true;
		randomNumber1 = Random.Range(0,2) ;
		if (randomNumber1 == 0) {
			randomNumber2 = 2;
		}
		else {
			randomNumber2 = -2;
		}
		transform.position = new Vector3(player.position.x +randomNumber2 ,player.position.y,0);
		GetComponent<Rigidbody2D>().gravityScale = 0;
		animator.SetTrigger("Appear");
		animator.SetTrigger("Attack2");
		
	}
	public void AnimationAppearLast () {
		playerAudioSource.pitch = Random.Range (1f, 1.7f);
		playerAudioSource.clip = playerSounds.playrAudios[11];
		playerAudioSource.Play ();
	}

	public void EnableSpriteRenderer () {
		spriteRenderer.enabled = true;
	}

	public void AnimationMoveForwardTrue () {
		stopRotatingNXDirection = true;
		moveForward = true;
		// The lunge restarts at full speed with facing locked.
		moveForwardSpeed = moveForwardSpeedSaver;
	}

	public void AnimationMoveForwardFalse () {
		stopRotatingNXDirection = false;
		moveForward = false;
	}

	public void resetAttacks () {
		attack1Mode = false;
		attack2Mode = false;
		attack3Mode = false;
		attack4Mode = false;
		appearMode = false;
		moveForward = false;
	}

	/// <summary>
	/// If the stagger meter reached zero, switches both scripts into GeneralBreakMode: red bar
	/// sprite, limit raised to 999999 and break flags rearmed. It then clears all attack state and
	/// starts a walk.
	/// </summary>
	public void ResetSystem () {
		if (boss43GettingHit.BreakModeLimit <= 0) {
			GeneralBreakMode = true;
			boss43GettingHit.GeneralBreakMode = true;
			boss43GettingHit.hbObject.GetComponent<Image>().sprite = resourcesHolder.hbRed;
			boss43GettingHit.BreakModeLimit = 999999;
			boss43GettingHit.moveBackOneTimeTimer = 0.5f;
			boss43GettingHit.stopBreakMode = false;
		}
		stopRotatingNXDirection = false;
		stopMovement = false;
		attack1Mode = false;
		attack2Mode = false;
		attack3Mode = false;
		attack4Mode = false;
		appearMode = false;
		// Range(0,3) gives 0, 1 or 2. Outside GeneralBreakMode, 0 or 1 (two in three) walks at 7
		// and 2 runs at 45. In GeneralBreakMode the boss always runs, for 0.1 to 1 s instead of
		// 0.3 to 3 s.
		randomRangeWalkOrRun = Random.Range(0,3) ;
		walk = true;
		if (!GeneralBreakMode) {
			walkTimer = Random.Range(0.3f , 3f) ;
		} else {
			walkTimer = Random.Range(0.1f , 1f) ;
		}
		if ((randomRangeWalkOrRun == 0 || randomRangeWalkOrRun == 1) && !GeneralBreakMode) {
			animator.SetTrigger("Walk");
			walkSpeed = 7f;
		} else {
			animator.SetTrigger("Run");
			walkSpeed = 45f;
		}


	}
	/// <summary>
	/// Close-range lunge. It takes the choosing step for itself, moves forward at
	/// moveForwardSpeedSaver and locks facing.
	/// </summary>
	public void attack1 () {
		resetAttacks();
		attack1Mode = true;
		ResetTrigers();
		stopChoosingSystem = true;
		moveForward = true;
		moveForwardSpeed= moveForwardSpeedSaver;
		playerAudioSource.pitch = Random.Range (1f, 1.7f);
		playerAudioSource.clip = playerSounds.playrAudios[10];
		playerAudioSource.Play ();
		animator.SetTrigger("Attack1");
		stopRotatingNXDirection = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (startCast) {
			// TransformDirection turns Vector2.right into left when the boss is rotated 180
			// degrees, so the cast follows the facing. Damage is called on every frame the cast
			// hits. Attack2 deals 3 and the other modes deal 1, and the damage adds up if several
			// mode flags are on.
			attackCast = Physics2D.BoxCast (new Vector2(castPosition.position.x,castPosition.position.y),new Vector2(AboxX,AboxY),0,transform.TransformDirection(Vector2.right) ,castDistance , playerMask);
			if (attackCast) {
				if (attack1Mode){
					playerGettingHit.Damage (1,transform,100f,false);
				}
				if (attack2Mode) {
					playerGettingHit.Damage (3,transform,100f,false);
				}
				if (attack3Mode) {
					playerGettingHit.Damage (1,transform,100f,false);
				}
				if (attack4Mode) {
					playerGettingHit.Damage (1,transform,100f,false);
				}
			}
		} 
		if (startSword) {
			Debug.Log("fi2n");
			// Detached, the sword rises in world space at 60 units/s and reaches 25 units above
			// rest in about 0.42 s. It is then hidden and put back, and ResetSystem runs.
			sword.parent = null;
			sword.position += new Vector3(0,60f,0) * Time.deltaTime;
			if (sword.position.y >= swordPositionY + 25) {
				Debug.Log("fin");
				swordCollider.enabled = false;
				swordRenderer.enabled = false;
				startSword= false;
				ResetSystem();
				sword.position= new Vector3 (sword.position.x,swordPositionY,0);
			}
		}
		velocity =  GetComponent<Rigidbody2D>().velocity ;
		// The animator gets the previous frame's grounded value, because the cast below updates it
		// afterwards.
		animator.SetBool("Grounded",grounded);
		distance = Vector2.Distance(transform.position,player.position);
		grounded = Physics2D.BoxCast (new Vector2 (groundCast.position.x, groundCast.position.y), new Vector2 (GboxX, GboxY), 0, Vector2.up*-1, gCastDistance, groundMask);
		if (appearPosition ) {
			appearPositionTimer -= Time.deltaTime;
			if (appearPositionTimer <= 0) {
				appearPosition = false;
				appearPositionTimer = 0.1f;
				AppearPosition();
			}
		
		}
		if(moveForward) {
			// Speed drops by 20 units/s every second during the lunge. For example, starting at 30
			// it reaches zero after 1.5 s.
			GetComponent<Rigidbody2D>().MovePosition(GetComponent<Rigidbody2D>().position + new Vector2(moveForwardSpeed * xDirection,0)* Time.deltaTime);
			moveForwardSpeed -= Time.deltaTime*20f;
		}
		// Under 15 units the boss lunges, and between 15 and 500 it picks at random. At exactly
		// 15, or at 500 and beyond, nothing is chosen.
		if (distance <15f && !stopChoosingSystem && !stopMovement) {
			attack1();
		}
		if (distance <500 && distance >15f && !stopChoosingSystem && !stopMovement) {
			// Range(0,4) picks Attack2 through ChooseMove1 half the time (0 or 1), Attack3 with 1
			// to 3 bullets on 2, and the Attack4 jump on 3.
			attack2Or3 = Random.Range(0,4) ;
			ResetTrigers();
			resetAttacks();
			stopChoosingSystem = true;
			if (attack2Or3 == 0 || attack2Or3 == 1) {
				attack2Mode = true;
				ChooseMove1();
			}
			if (attack2Or3 == 2 ) {
				attack3Value = Random.Range(1,4) ;
				animator.SetTrigger("Attack3");
				attack3Mode = true;
			}
			if (attack2Or3 == 3) {
				attack4Mode = true;
				animator.SetTrigger("Attack4");
			}
		}
		// Walking moves the transform directly. When walkTimer runs out, the choosing step
		// reopens.
		if (walk && !stopMovement) {
			transform.position += new Vector3(walkSpeed * xDirection,0,0) *Time.deltaTime;
			walkTimer -= Time.deltaTime;
			if (walkTimer <= 0) {
				stopChoosingSystem = false;
				walk = false;
				walkTimer = walkTimerSaver;
			}
		}
	
		// The boss faces the player by rotating 180 degrees around y. xDirection is the sign used
		// by walking, lunges, jumps and BossBullet1.
		if (!stopRotatingNXDirection) {
			if (player.position.x < transform.position.x) {
				xDirection = -1f;
				transform.eulerAngles = new Vector3(0,180,0);
			} else {
				xDirection = 1f;
				transform.eulerAngles = new Vector3(0,0,0);
			}
		}
	}
}
