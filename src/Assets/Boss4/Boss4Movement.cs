/*
 * Runs the boss's attack cycle through flags and animator triggers. ResetSystem starts a timed
 * walk or run; when walkTimer expires, Update reopens stopChoosingSystem and picks an attack by
 * distance, then sets it again so one attack runs at a time. Attacks end by calling ResetSystem
 * again, from Attack3Value, the end of the sword's rise or Boss4GettingHit.AnimationHitTime. The
 * mode flags set how much damage the forward box cast deals, and stopMovement and
 * stopRotatingNXDirection, also set by Boss4GettingHit, freeze walking, choosing and facing.
 */
using UnityEngine;

public class Boss4Movement : MonoBehaviour {

	public Transform player;
	public Animator animator;
	public float distance;
	/// <summary>
	/// With the default walk false, no attack is chosen until ResetSystem starts a walk whose timer
	/// clears this.
	/// </summary>
	public bool stopChoosingSystem = true;

	//ground measure
	public Transform groundCast; 
	public bool grounded;
	public LayerMask groundMask;
	public float GboxX = 1;
	public float GboxY = .01f;
	public float gCastDistance = 1;

	public bool moveForward;
	public float moveForwardSpeed;
	public float moveForwardSpeedSaver;
	public float moveForwardTimer = .5f;
	public float xDirection;
	public bool walk;
	public float walkTimerSaver;
	public bool stopRotatingNXDirection;
	public float walkTimer = 1f;
	public float walkSpeed = 5;
	public SpriteRenderer spriteRenderer;
	public int randomNumber1;
	public int randomNumber2;
	public bool appearPosition;
	public float appearPositionTimer = .1f;
	public float gravitySaver;

	public  int randomRangeWalkOrRun; // walk or run random range

	public int attack3Value;
	public  int attack2Or3;
	public ResourcesHolder resourcesHolder;
	public Transform bulletPos;

	//animation event attack4
	public bool canPlayGroundHit;
	public float jumpStrength;
	public float sideStrength;
	public Vector2 velocity;
	public Transform sword;
	public bool startSword;
	/// <summary>
	/// The sword's resting height, read in Start; groundHit and the rise in Update return the sword
	/// here.
	/// </summary>
	public float swordPositionY;
	public SpriteRenderer swordRenderer;


	//box cast attackin
	public bool attackCast;
	public Transform castPosition;
	public float AboxX;
	public float AboxY;
	public float castDistance;
	public LayerMask playerMask;

	// when anim start hit1,2 etc .. but not hit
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
	public Boss4GettingHit boss43GettingHit;

	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;
	// Use this for initialization
	void Start () {
		playerAudioSource = GameObject.FindGameObjectWithTag ("Player").transform.FindChild ("climbCollider").GetComponent<AudioSource> ();
		playerSounds = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerSounds> ();
		boss43GettingHit = GetComponent<Boss4GettingHit> ();
		castPosition = transform.FindChild ("castPosition");
		sword = transform.FindChild ("Sword");
		swordCollider = sword.GetComponent<BoxCollider2D> ();
		swordRenderer = sword.GetComponent<SpriteRenderer> ();
		swordRenderer.enabled = false;
		swordPositionY = sword.position.y;
		cameraMovement = GameObject.Find("Main Camera").GetComponent<CameraMovement>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		animator = GetComponent<Animator> ();
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		jm = player.GetComponent<JM> ();
		playerGettingHit = player.GetComponent<PlayerGettingHit> ();
		groundCast = transform.FindChild ("GroundCast");
		moveForwardSpeed = moveForwardSpeedSaver;
		// Saved so ResetGravity can undo the zero gravity of AppearPosition and the 30 set by
		// backHit.
		gravitySaver = rigidbody2D.gravityScale;
		walkTimer = walkTimerSaver;
		bulletPos = transform.FindChild ("BulletPos");
		resourcesHolder = GameObject.Find ("Events").GetComponent<ResourcesHolder>();
		// Boss4GettingHit.Start fills the same slot, so the order of the two Start calls does not
		// matter.
		boss43GettingHit.boxColliders [1] = transform.FindChild ("GroundCollider").GetComponent<BoxCollider2D> ();
	}

	public void groundHit()
	{
		playerAudioSource.pitch = Random.Range (1f,1.7f);
		playerAudioSource.clip = playerSounds.playrAudios[7];
		playerAudioSource.Play();
		swordRenderer.enabled = true;
		// The sword appears under the player's x at its resting height; Update then lifts it.
		sword.position = new Vector3(player.position.x, swordPositionY,0);
		startSword = true;
		swordCollider.enabled = true;
		// Extra damage only when the player is within 15 units and grounded.
		if (distance < 15 && jm.grounded)
		{
			playerGettingHit.Damage(1,transform,100,false);
		}
		cameraMovement.transform.position = new Vector3(cameraMovement.transform.position.x, cameraMovement.transform.position.y - .6f, cameraMovement.transform.position.z);
	}

	public void startCastTrue(int TorF)
	{
		// 1 turns the forward damage cast on; any other value turns it off.
		startCast = TorF == 1;
	}

	public void Attack3Value()
	{
		playerAudioSource.pitch = Random.Range (1.5f,1.9f);
		playerAudioSource.clip = playerSounds.playrAudios[13];
		playerAudioSource.Play();
		// attack3Value is set to 1–3 when Attack3 is chosen, so the boss fires that many bullets
		// before ResetSystem ends the attack.
		attack3Value--;
		Instantiate (resourcesHolder.boss4Bullet, bulletPos.position, Quaternion.Euler (0, 0, 0));
		if (attack3Value <= 0)
			ResetSystem ();
	}
	
	public void AnimationAttack4Jump()
	{
		playerAudioSource.pitch = Random.Range (1f,1.7f);
		playerAudioSource.clip = playerSounds.playrAudios[0];
		playerAudioSource.Play();
		// xDirection is -1 or 1, so the jump goes toward the side the boss faces.
		rigidbody2D.velocity = new Vector2 (sideStrength * xDirection, jumpStrength);
	}

	public void CanPlayGroundHitFalse()
	{
		canPlayGroundHit = false;
	}
	
	public void CanPlayGroundHitTrue()
	{
		animator.SetTrigger ("GroundHit");
		// Sends the boss down at 50 units/s and keeps its horizontal speed.
		rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, -50f);
		canPlayGroundHit = true;
	}

	/// <summary>
	/// Animator triggers stay set until consumed, so clearing them keeps a stale trigger from
	/// firing a later transition.
	/// </summary>
	public void ResetTrigers()
	{
		animator.ResetTrigger ("Attack2");
		animator.ResetTrigger ("Attack1");
		animator.ResetTrigger ("Disappear");  
		animator.ResetTrigger ("Attack3");
		animator.ResetTrigger ("Attack4");
		animator.ResetTrigger ("Hit1");
	}

	public void ChooseMove1() // 1 or 2 choose
	{
		attack2Mode = true;
		attack1Mode = false;

		randomNumber1 = Random.Range (0, 2);

		// Close range slashes; otherwise the boss disappears.
		if (distance < 10) {
			playerAudioSource.pitch = Random.Range (1.5f,1.9f);
			playerAudioSource.clip = playerSounds.playrAudios[10];
			playerAudioSource.Play();
			animator.SetTrigger ("Attack2");
		} else {
			animator.SetTrigger ("Disappear");
		}
	}


	public void AnimationAppearAppearMode()
	{
		appearMode = true;
	}

	public void DisableSpriteRenderer()
	{
		spriteRenderer.enabled = false;
		// Starts the 0.1 s timer in Update that calls AppearPosition.
		appearPosition = true;
		appearPositionTimer = .1f;
	}

	public void ResetGravity()
	{
		rigidbody2D.gravityScale = gravitySaver;
	}

	public void AppearPosition()
	{
		spriteRenderer.enabled = true;
		randomNumber1 = Random.Range (0, 2); // appear position random range -2 or 2 (2 place)
		if (randomNumber1 == 0) {
			randomNumber2 = 2;
		}
		if (randomNumber1 == 1) {
			randomNumber2 = -2;
		}
		// Example: with the player at x = 10, the boss lands at 12 or 8 at the player's height;
		// gravity 0 holds it there until ResetGravity.
		transform.position = new Vector3 (player.position.x + randomNumber2, player.position.y, 0);
		rigidbody2D.gravityScale = 0;
		animator.SetTrigger ("Appear");
		animator.SetTrigger ("Attack2");
	}
	
	public void AnimationAppearLast() // Disappear,Appear,Attack2 Animation last frame
	{
		playerAudioSource.pitch = Random.Range (1f,1.7f);
		playerAudioSource.clip = playerSounds.playrAudios[11];
		playerAudioSource.Play();
	}

	public void EnableSpriteRenderer()
	{
		spriteRenderer.enabled = true;
	}
	
	 
	public void AnimationMoveForwardTrue()
	{
		stopRotatingNXDirection = true;
		moveForward = true;
		moveForwardSpeed = moveForwardSpeedSaver;
	}

	public void AnimationMoveForwardFalse()
	{
		stopRotatingNXDirection = false;
		moveForward = false;
	}

	/// <summary>
	/// Clears only the attack flags and forward movement; unlike ResetSystem, it leaves walking,
	/// break state and movement locks alone.
	/// </summary>
	public void resetAttacks()
	{
		attack1Mode = false;
		attack2Mode = false;
		attack3Mode = false;
		attack4Mode = false;
		appearMode = false;
		moveForward = false;
	}

	public void ResetSystem()
	{
		// Leaving break mode refills the gauge to 50 and re-arms both the break trigger and its
		// 0.5 s push.
		if (boss43GettingHit.BreakModeLimit <= 0) {
			boss43GettingHit.BreakModeLimit = 50;
			boss43GettingHit.moveBackOneTimeTimer = .5f;
			boss43GettingHit.stopBreakMode = false;
		}
		stopRotatingNXDirection = false;
		stopMovement = false;

		attack1Mode = false; 
		attack2Mode = false; 
		attack3Mode = false; 
		attack4Mode = false;
		appearMode = false;
		// Range(0, 3) yields 0–2: two of three cases walk at 7, the third fires a bullet and runs
		// at 27; either lasts 0.3–3 s.
		randomRangeWalkOrRun = Random.Range (0, 3);
		walk = true;
		walkTimer = Random.Range (.3f, 3f);

		if (randomRangeWalkOrRun == 0 || randomRangeWalkOrRun == 1) {
			animator.SetTrigger ("Walk");
			walkSpeed = 7; 
		} else {
			Instantiate (resourcesHolder.boss4Bullet, bulletPos.position, Quaternion.Euler (0, 0, 0));
			animator.SetTrigger ("Run");
			walkSpeed = 27;

		}
	}

	public void attack1()
	{
		resetAttacks ();
		attack1Mode = true;
		ResetTrigers ();
		// Blocks re-choosing, so attack1 is not triggered again every frame while the player is
		// near.
		stopChoosingSystem = true;
		moveForward = true;
		moveForwardSpeed = moveForwardSpeedSaver;
		playerAudioSource.pitch = Random.Range (1f,1.7f);
		playerAudioSource.clip = playerSounds.playrAudios[10];
		playerAudioSource.Play();
		animator.SetTrigger ("Attack1");
		stopRotatingNXDirection = true;
	}
	// Update is called once per frame
	void Update () {


	
		if(startCast)
		{
		// TransformDirection follows the Y rotation, so the cast points where the boss faces.
		// Damage is called on every frame the cast touches the player: attack2Mode deals 3, the
		// other modes 1.
		attackCast =  Physics2D.BoxCast (new Vector2 (castPosition.position.x, castPosition.position.y), new Vector2(AboxX,AboxY), 0, transform.TransformDirection(Vector2.right), castDistance, playerMask);
		if (attackCast) {
			if(attack1Mode)
 				playerGettingHit.Damage(1,transform,100,false);
			if(attack2Mode)
				playerGettingHit.Damage(3,transform,100,false);
			if(attack3Mode)
				playerGettingHit.Damage(1,transform,100,false);
			if(attack4Mode)
				playerGettingHit.Damage(1,transform,100,false);
			}

		}
		if (startSword) {
			// Detached so the rise is not carried along by the boss's own motion.
			sword.parent = null;
			sword.position += new Vector3(0,60,0) * Time.deltaTime;
			// At 60 units/s the 25-unit rise takes about 0.42 s; then the sword is hidden and
			// reset, and the cycle restarts.
			if(sword.position.y >= swordPositionY +25)
			{
				swordCollider.enabled = false;
				swordRenderer.enabled = false;
				startSword = false;
				ResetSystem();
				sword.position = new Vector3(sword.position.x, swordPositionY,0);
			}
				
		}
		velocity = rigidbody2D.velocity;
		// Uses the previous frame's grounded, since the cast below updates it afterwards.
		animator.SetBool ("Grounded", grounded);
		distance = Vector2.Distance(transform.position, player.position);
		grounded = Physics2D.BoxCast (new Vector2 (groundCast.position.x, groundCast.position.y), new Vector2(GboxX,GboxY), 0, -Vector2.up, gCastDistance, groundMask);
		if (appearPosition) { // disappear to appear transition
			appearPositionTimer -= Time.deltaTime;
			if(appearPositionTimer <=0)
			{
				appearPosition = false;
				appearPositionTimer = .1f;
				AppearPosition();
			}
		}

		if (moveForward) { //attacks move forward
			rigidbody2D.MovePosition(rigidbody2D.position+new Vector2(moveForwardSpeed * xDirection,0) * Time.deltaTime);
			// Speed drops by 20 per second; for example, 10 reaches zero after 0.5 s.
			moveForwardSpeed -= Time.deltaTime * 20;
		}

		// Within 15 units the boss always uses attack1; the random choice below applies only
		// beyond 15 and under 500.
		if (distance < 15 && !stopChoosingSystem && !stopMovement) {
			attack1();
		}

		if (distance < 500 && distance > 15 && !stopChoosingSystem && !stopMovement) { //choosing attack when not try to attack player
			// Range(0, 4) yields 0–3: half the time attack2 through ChooseMove1, a quarter
			// attack3, a quarter attack4.
			attack2Or3 = Random.Range(0,4);
			ResetTrigers();
			resetAttacks();
			stopChoosingSystem = true;
			if(attack2Or3 == 0 || attack2Or3 == 1)
			{
				attack2Mode = true;
				ChooseMove1();
			}
			if(attack2Or3 == 2)
			{
				attack3Value = Random.Range(1,4); // random attack options when use attack3
				animator.SetTrigger("Attack3");
				attack3Mode = true;
			}
			if(attack2Or3 == 3)
			{
				attack4Mode = true;
				animator.SetTrigger("Attack4");
			}
		}

		if (walk && !stopMovement) { // when walk or run moving
			// Moves the transform directly, not through the rigidbody as moveForward does.
			transform.position += new Vector3(walkSpeed * xDirection , 0,0) *Time.deltaTime;
			walkTimer -= Time.deltaTime;
			if(walkTimer <= 0)
			{
				// The end of the walk reopens attack choosing.
				stopChoosingSystem = false;
				walk = false;
				walkTimer = walkTimerSaver;
			}
		}
			
		// A Y rotation of 180 mirrors the boss to face left; xDirection gives the matching sign
		// for movement, jumps and bullets.
		if(!stopRotatingNXDirection) // idle position rotation
		{
			if(player.position.x < transform.position.x)
			{
				xDirection = -1;
				transform.eulerAngles = new Vector3(0,180,0);
			}
			else
			{
				xDirection = 1;
				transform.eulerAngles = new Vector3(0,0,0);
			}
		}
	}
}
