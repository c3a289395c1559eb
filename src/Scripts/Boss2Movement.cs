/*
 * Runs a boss as a loop that chooses an attack and then walks it off. Each Update measures the
 * distance to the player, turns to face them and, while stopAttackChooseSystem is false, picks an
 * animator trigger by distance band: Attack4 after a short delay under 10, a random one of four
 * from 10 to 60, Attack3 from 60 to 80, and walking toward the player beyond 80. The Animation
 * methods carry out the attack steps and end by setting timeTillReset. Update then walks for
 * timeTillResetTimerSaver seconds and clears stopAttackChooseSystem so a new attack can be chosen.
 * UniversalStopMovement pauses choosing, charging and walking, and Boss2TriggerAttack2 reads
 * attack1Bomb to time its hit.
 */
using UnityEngine;

public class Boss2Movement : MonoBehaviour {

	public Animator animator;
	public GameObject player;
	public float distance;
	public CameraMovement cameraMovement;
	public bool stopAttackChooseSystem;
	public int xDirection;
	public bool disableMoveTest;
	public bool timeTillReset;
	public float timeTillResetTimer;
	/// <summary>
	/// Length of the walk between attacks and the reload value for timeTillResetTimer;
	/// BreakModeMethod and AnimationGroundHitLast lower it to 0.3, and nothing here raises it
	/// again.
	/// </summary>
	public float timeTillResetTimerSaver = 1.0f;
	public ParticleSystem smoke;
	public int randomAttack1N2;
	public int randomAttack3N4;
	public bool moveForwardAttack;
	/// <summary>
	/// Start overwrites this with moveForwardAttackTimerSaver, so the saver sets how long each
	/// forward charge lasts.
	/// </summary>
	public float moveForwardAttackTimer = 0.5f;
	public float moveForwardAttackTimerSaver;
	public int attack3Repeats;
	/// <summary>
	/// How many balls one Attack3 chain fires before the reset; in breakMode AnimationAttack3Bomb
	/// rerolls it to 5, 6 or 7.
	/// </summary>
	public int attack3RepeatsSaver = 3;
	public ResourcesHolder resourcesHolder;
	public Transform ball2Start;
	public JM jm;
	public PlayerGettingHit playerGettingHit;
	public bool timeTillAble2GroundHit;
	public bool grounded;
	public Transform groundCastStart;
	public LayerMask groundMask;
	public float boxX = 0.5f;
	public float boxY = 0.1f;
	public float groundCastDistance = 20.0f;
	public float jumpStrength = 10000.0f;
	public float forwardStrength = 10000.0f;
	public int randomAttack1N2N3N4;
	public float timeTillAble2GroundHitTimer = 1.0f;
	public GameObject groundChild;
	public bool stopRotating;
	public bool attack1Mode;
	public float latencyToPlayAt4 = 0.5f;
	public float latencyToPlayAT4Saver = 0.35f;
	public bool attack1Bomb;
	public bool UniversalStopMovement;
	public bool breakMode;
	public bool setTriggerMore;
	public float setTriggerMoreTimer = 0.1f;
	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;
	
	void Start () 
	{
		// Each lookup requires the tagged player, the named scene objects and the named children
		// to exist.
		playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
		playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>(); 
		ball2Start = this.transform.FindChild("ballStart");
		resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
		attack3Repeats = attack3RepeatsSaver;
		animator = GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player");
		smoke = transform.FindChild("smoke").GetComponent<ParticleSystem>();
		cameraMovement = GameObject.Find("Main Camera").GetComponent<CameraMovement>();
		timeTillResetTimer = timeTillResetTimerSaver;
		moveForwardAttackTimer = moveForwardAttackTimerSaver;
		jm = player.GetComponent<JM>();
		playerGettingHit = player.GetComponent<PlayerGettingHit>();
		groundCastStart = transform.FindChild("GroundCastStart");
		groundChild = transform.FindChild("Ground").gameObject;
	}

	/// <summary>
	/// Only the reload values change, so the running reset and Attack4 countdowns finish at their
	/// old lengths and the shorter ones apply from the next reload.
	/// </summary>
	public void BreakModeMethod()
	{
		timeTillResetTimerSaver = 0.3f;
		latencyToPlayAT4Saver = 0.27f;
	}

	public void playSmoke()
	{
		// The int overload of Random.Range excludes its upper bound, so each puff gets 9 to 12
		// particles.
		smoke.maxParticles = Random.Range(9,13);
		smoke.Play();
	}
	public void AnimationAttack1First()
	{
		attack1Bomb = true;
	}

	public void AnimationAttack2Bomb()
	{
		// Damage lands only if the player is within 25 units, jm.grounded is true and the player
		// is less than 4 units above the boss; the sound, smoke and 0.6-unit camera drop happen
		// either way.
		if(distance < 25 && jm.grounded == true)
		{
			if(player.transform.position.y < transform.position.y + 4)
			{
				playerGettingHit.Damage(1,transform,100,false);
			}
		}
		playerAudioSource.pitch = Random.Range(0.8f,0.9f);
		playerAudioSource.clip = playerSounds.playrAudios[7];
		playerAudioSource.Play();
		playSmoke();
		cameraMovement.transform.position = new Vector3(cameraMovement.transform.position.x,cameraMovement.transform.position.y -0.6f,cameraMovement.transform.position.z );
	}
	public void AnimationAttack2Last()
	{
		timeTillReset = true;
	}

	/// <summary>
	/// Starts the forward charge that Update runs and freezes turning, so the charge keeps the
	/// direction the boss faced when it began.
	/// </summary>
	public void AnimationAttack1BLast()
	{
		moveForwardAttack = true;
		stopRotating = true;
	}
	public void AnimationAttack1Last()
	{
		attack1Bomb = false;
		timeTillReset = true;
		stopRotating = false;
		attack1Bomb = false;
	}

	public void AnimationAttack1BeforeLast()
	{
		attack1Bomb = false;
	}

	public void AnimationAttack3Last()
	{
		
	}

	/// <summary>
	/// Each call spawns one ball while the player is farther than 15 units and counts a repeat
	/// down. With the saver at 3, the first call leaves 2 and retriggers Attack3, and the second
	/// leaves 1 and retriggers. The third reaches 0, starts the reset and reloads the count, so the
	/// chain fires three balls.
	/// </summary>
	public void AnimationAttack3Bomb()
	{
		
		if(breakMode == true)
		{
		// Rerolling the saver leaves the running count alone; the new value applies at the next
		// reload.
		attack3RepeatsSaver = Random.Range(5,8);
		}
		if(distance>15)
		{
			Instantiate(resourcesHolder.boss2Ball,ball2Start.position,Quaternion.Euler(0,0,0));
			attack3Repeats -= 1;
			if(attack3Repeats > 0)
			{
				playerAudioSource.pitch = Random.Range(0.8f,1.2f);
				playerAudioSource.clip = playerSounds.playrAudios[13];
				playerAudioSource.Play();
				animator.SetTrigger("Attack3");
			}
			if(attack3Repeats <= 0)
			{
				timeTillReset = true;
				attack3Repeats = attack3RepeatsSaver;
			}
		}
		// Once the player is within 15 units the ball chain gives way to Attack2, and the count is
		// reloaded for the next chain.
		if(distance<15)
		{
			attack3Repeats = attack3RepeatsSaver;
			animator.SetTrigger("Attack2");
			stopAttackChooseSystem = true;
		}
	}
	/// <summary>
	/// Moves the body and its Ground child to layer 28 for the jump, and AnimationGroundHitLast
	/// sets them to 30 and 15. The forces push up along the boss's own up axis and forward along
	/// xDirection.
	/// </summary>
	public void AnimationAttack4JumpFirst()
	{
		gameObject.layer = 28;
		groundChild.layer = 28;
		rigidbody2D.AddForce(transform.TransformDirection(Vector2.up)* jumpStrength);
		rigidbody2D.AddForce(new Vector2(xDirection * forwardStrength,0));
		playerAudioSource.pitch = Random.Range(0.7f,0.9f);
		playerAudioSource.clip = playerSounds.playrAudios[0];
		playerAudioSource.Play();
	}

	public void AnimationAttack4JumpMiddle()
	{
		animator.SetTrigger("GroundHit");
	}
	/// <summary>
	/// Besides ending the jump, this shortens every later post-attack walk to 0.3 seconds.
	/// </summary>
	public void AnimationGroundHitLast()
	{
		timeTillAble2GroundHit = false;
		timeTillAble2GroundHitTimer = 0.1f;
		gameObject.layer = 30;
		groundChild.layer = 15;
		timeTillResetTimerSaver = 0.3f;
		timeTillReset = true;
	}
		
	void Update()
	{
		// Sets GroundHit on every frame for setTriggerMoreTimer seconds (0.1), then reloads the
		// timer and stops; the timeTillAble2GroundHit countdown below turns it on.
		if(setTriggerMore == true)
		{
		setTriggerMoreTimer -= Time.deltaTime;
		animator.SetTrigger("GroundHit");
			if(setTriggerMoreTimer <= 0)
			{
				setTriggerMoreTimer = 0.1f;
				setTriggerMore = false;
			}
		}

		distance = Vector2.Distance(transform.position, player.transform.position);
		grounded = Physics2D.BoxCast(new Vector2(groundCastStart.position.x ,groundCastStart.position.y), new Vector2(boxX,boxY),0, -Vector2.up, groundCastDistance,groundMask);
		animator.SetBool("Grounded", grounded);
		// A player strictly to the right gives yaw 0 and xDirection 1; any other case, including
		// equal x, gives yaw 180 and xDirection -1. stopRotating holds both during the charge.
		if(player.transform.position.x > transform.position.x)
		{
			if(stopRotating == false){
			transform.eulerAngles = new Vector3(0,0,0);
			xDirection = 1;
			}
		}
		else
		{
			if(stopRotating == false){
			transform.eulerAngles = new Vector3(0,180,0);
			 xDirection = -1;
			}
		}
		if(timeTillAble2GroundHit == true)
		{
			timeTillAble2GroundHitTimer -= Time.deltaTime;
			if(timeTillAble2GroundHitTimer <= 0)
			{
				setTriggerMore = true;
				timeTillAble2GroundHitTimer = 0.05f;
				timeTillAble2GroundHit = false;
			}
		}
		if(moveForwardAttack == true){
						 if(UniversalStopMovement == false){
		moveForwardAttackTimer -= Time.deltaTime;
		// Velocity is reset each frame to xDirection times 10000 scaled by frame time; at 60
		// frames per second that is 10000 / 60, about 167 units per second.
		rigidbody2D.velocity = new Vector2((xDirection*10000),0) * Time.deltaTime;
				
		if(moveForwardAttackTimer <= 0)
				{
				 				
				rigidbody2D.velocity = new Vector2(0,0);
				moveForwardAttack = false;
				moveForwardAttackTimer = moveForwardAttackTimerSaver;
				}
		}}

		// The delay runs down only over consecutive frames within 10 units with no attack active,
		// and leaving the range reloads it. With the saver at 0.35, the boss fires Attack4 after
		// staying close for 0.35 s.
		if(distance < 10 && stopAttackChooseSystem == false && UniversalStopMovement == false)
		{
			latencyToPlayAt4 -= Time.deltaTime;
			if(latencyToPlayAt4 <= 0)
			{
			animator.SetTrigger("Attack4");
			stopAttackChooseSystem = true;
			latencyToPlayAt4 = latencyToPlayAT4Saver;
			}
		}
		else
		{
			latencyToPlayAt4 = latencyToPlayAT4Saver;
		}	
		
		if(distance <= 60 && distance > 10 && stopAttackChooseSystem == false)
		{
						 if(UniversalStopMovement == false){
			// Random.Range(0,4) yields 0 to 3 with equal chance, so each attack gets a quarter of
			// the picks; every branch sets stopAttackChooseSystem, so only one pick happens per
			// cycle.
			randomAttack1N2N3N4 = Random.Range(0,4);
			if(randomAttack1N2N3N4 == 0)
			{
				animator.SetTrigger("Attack2");
				stopAttackChooseSystem = true;
			}
			if(randomAttack1N2N3N4 == 1)
			{
				attack1Mode = true;
				animator.SetTrigger("Attack1B");
				stopAttackChooseSystem = true;
			}
			if(randomAttack1N2N3N4 == 2)
			{
			animator.SetTrigger("Attack3");
			stopAttackChooseSystem = true;
			}
			if(randomAttack1N2N3N4 == 3)
			{
			animator.SetTrigger("Attack4");
			stopAttackChooseSystem = true;
			}
		}}
		if(distance < 80 && distance > 60 && stopAttackChooseSystem == false)
		{
				 		if(UniversalStopMovement == false){
			animator.SetTrigger("Attack3");
			stopAttackChooseSystem = true;
		}}
		if(distance > 80 && stopAttackChooseSystem == false)
		{
						 		if(UniversalStopMovement == false){
		transform.position += new Vector3((xDirection) * 10,0,0) * Time.deltaTime;
		}}
	
		// Runs once an attack has both started (stopAttackChooseSystem) and finished
		// (timeTillReset). It walks at 10 units per second and keeps setting Walk until the timer
		// ends, then resets that trigger and reopens attack choice. With the default 1.0 s the
		// boss walks about 10 units between attacks.
		if(timeTillReset == true && stopAttackChooseSystem == true)
		{
						 		if(UniversalStopMovement == false){
			attack1Mode = false;
			stopRotating = false;
			attack1Bomb = false;
			timeTillResetTimer -= Time.deltaTime;
			animator.SetTrigger("Walk"); 
		transform.position += new Vector3((xDirection) * 10,0,0) * Time.deltaTime;
			if(timeTillResetTimer <= 0)
			{
				animator.ResetTrigger("Walk");
				timeTillReset = false;
				timeTillResetTimer = timeTillResetTimerSaver;
				stopAttackChooseSystem = false;
			}
		}}
		
	}
}
