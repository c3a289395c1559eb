/*
 * Walks a boss toward the player and jumps it across gaps it measures in advance. Two child guides
 * are line-cast each frame. When that cast loses ground while the boss stands, the guides slide
 * forward until the cast finds ground again, which records the gap width (holeSizePrecise) and the
 * height of the far ground (yGroundPosition). Near the recorded edge the boss halts, and after
 * jumpLatencyTimer Jump sets bossJump.jump so BossJump applies the launch velocity. It also
 * attacks within 35 units on a 4-second cooldown, re-checks its facing at most every 0.2 s, and
 * stays disabled from Start until BossJump enables it.
 */
using UnityEngine;

public class Boss3Movement : MonoBehaviour {

	//Boss3 Position
	public Transform player;
	public float xDirection;
	public float speed;
//-------------------------

	//Line Of Sight Hit
	public float jumpX;
	public float jumpY;
	public float yGroundPosition;
	public Transform guideRaycast; //Linecast Start Position
	public Transform guideRaycastEnd; //Linecast End Position
	public bool stopMeasure;
	public bool savePosition;
	public float holeSize;
	public LayerMask groundMask;
	public Vector2 saveJumpPosition;
	public Vector2 saveEndPosition;
	public bool canJump;
	public Vector2 velocity;
//-----------------------


	
	//variables for check if boss3 is grounded
	public Transform groundedCast;
	public float gboxX = 1;
	public float gboxY = .1f;
	public float gCastDistance =1;
	public Transform groundedCastEnd;
	public bool grounded;
//---------------------------
//Saved Position for extra line for larger hole datection
	public Vector2 guide1StartPosition;
	public Vector2 guide1EndPosition;
//---------------------------------------------------------
//make jump a little bit more precise
	public bool startMeasure;
	public bool waitTillJump;
	 public float waitTillJump2Timer = 0.5f;
	public float holeSizePrecise;
	public bool waitTillJump2;
	public bool stopResetVelocity;
	public float stopResetVelocityTimer = 0.5f;
	public bool jumpLatency;
	public	float jumpLatencyTimer = 0.5f;
	public bool jumpLatencyOneTimeEvent;
	//-------------------------------------------------------
	//Apply Animator
	public Animator animator;
	//----------------------------------------
	//notouching
	public bool stopxDirection;
	public RaycastHit2D hit; //raycast that is used for line of sight hit
	
public float holeSizePrecisePositive;
	
public float yDiffrence;

	public bool testStopMove;
	public BossJump bossJump;
	public float distance;
	public PlayerGettingHit playerGettingHit;
	public bool attackMode = false;
	public bool stopMove = false;
	public climb climbPlayer;
	public bool canAttack = true;
	public float canAttackTimer = 2;
	public bool rotationLatency;
 	public float  rotationLatencyTimer = 0.2f;
	public bool triggerEventUp;
	public ParticleSystem gate;
	public bool goUp;
	public Transform point;
	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;
	public AudioSource audioSource2;
	public bool lateStart = true;
	public float goUpTimer=4f;
	public float lateStartTimer=0.05f;
	public float startMeasureBugTimer = 4.0f;
	void Start () {
		playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
		audioSource2 = GetComponent<AudioSource>();
		
		playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>(); 
		gate = GameObject.Find("gateParticle").GetComponent<ParticleSystem>();
		bossJump = GetComponent<BossJump>();
		animator = GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		playerGettingHit = player.GetComponent<PlayerGettingHit>();
		climbPlayer = player.GetComponentInChildren<climb>();
		guideRaycast = transform.FindChild("GuideRaycast");
		guideRaycastEnd = transform.FindChild("GuideRaycastEnd");
		groundedCast = transform.FindChild("GroundedCast");
		// The guides' starting local positions are kept so each slide can return them.
		guide1StartPosition = guideRaycast.localPosition;
		guide1EndPosition = guideRaycastEnd.localPosition;
		point = transform.FindChild("Point");
		// Update stays off until BossJump.AnimationScreamLast sets enabled back to true.
		enabled = false;
	}

//Sound Methods----
	//1
	public void step1()
	{
		playerAudioSource.pitch = Random.Range(0.7f,0.9f);
		playerAudioSource.clip = playerSounds.playrAudios[18];
		playerAudioSource.Play();
	}
	//1
	public void step2()
	{
		playerAudioSource.pitch = Random.Range(0.7f,0.9f);
		playerAudioSource.clip = playerSounds.playrAudios[19];
		playerAudioSource.Play();
	}
	//1
	public void AnimationAttackOpenMouth()
	{
		playerAudioSource.pitch = Random.Range(0.7f,0.9f);
		playerAudioSource.clip = playerSounds.playrAudios[17];
		playerAudioSource.Play();
	}
	//1
	public void AnimationScreamSound()
	{
		playerAudioSource.pitch = Random.Range(0.7f,0.9f);
		playerAudioSource.clip = playerSounds.playrAudios[14];
		playerAudioSource.Play();
	}
	//1
	public void AnimationGroundHitFirst()
	{
		audioSource2.pitch = Random.Range(0.8f,0.9f);
		audioSource2.clip = playerSounds.playrAudios[20];
		audioSource2.Play();
	}
	//--------------------
//Animation Methods
//1	
	public void AnimationPosition()
	{
		// Snaps the boss to height 190 and z 0, keeping its x.
		transform.position = new Vector3(transform.position.x,190,0);	
	}

//--------------------------
//Jump Method ( main method)
	public void Jump()
	{
	
	testStopMove = true;
	
		holeSizePrecisePositive = holeSizePrecise * holeSizePrecise / holeSizePrecise;

		
		// Height of the Point child above the far ground; BossJump makes it positive before
		// choosing vY.
		yDiffrence = point.position.y  - yGroundPosition  ;
		stopResetVelocity = true;
		// During an attack no launch is requested, but the bookkeeping below still runs.
		if(attackMode == false){
		bossJump.jump = true;
		playerAudioSource.pitch = Random.Range(0.7f,0.9f);
		
		playerAudioSource.clip = playerSounds.playrAudios[0];
		playerAudioSource.Play();
		}
		canJump = false;
		//for same Spots or to turn of sudden disable Line of sight for next jump
		waitTillJump2 = true;
		waitTillJump = false;
	}
//-------------------------------
	//After Jump for ground hit on landing
	public void AnimationJumpLastGroundTrigger()
	{
		animator.SetTrigger("GroundHit");	
	}
	public void AnimationGroundHitLast()
	{
		stopxDirection = false;
	}
	public void AnimationAttackBomb()
	{
		playerAudioSource.pitch = Random.Range(0.7f,0.9f);

		playerAudioSource.clip = playerSounds.playrAudios[7];
		playerAudioSource.Play();
		// Hits only within 32 units. A player not hanging takes ReduceHb(40) and Damage when both
		// canGetHit flags are true. A hanging player is hit unless more than 3 units below the
		// boss, with no flag check. attackMode is cleared only inside this range; otherwise it
		// waits for the cooldown in Update.
		if(distance < 32)
	 {if(climbPlayer.hangMode == false && playerGettingHit.canGetHit == true && playerGettingHit.canGetHit2 == true){
		
			playerGettingHit.ReduceHb(40);	
			playerGettingHit.Damage(3,transform,100,false);
			 
		}

	  if(climbPlayer.hangMode == true)
		{
			if(!(player.position.y < transform.position.y -3))
		{
			playerGettingHit.ReduceHb(40);	
			playerGettingHit.Damage(3,transform,100,false);
		}
		
		}
		attackMode = false;
		}
	}
	
	void Update () {
	// After 0.05 s the boss's own volume is set once from GameManager.SliderEVolume; while paused
	// (timeScale 0) it follows the slider tagged SliderE every frame.
	if(lateStart == true){
		lateStartTimer -= Time.deltaTime;
			if(lateStartTimer <=0){
				audioSource2.volume = GameManager.SliderEVolume;
				lateStart = false;
			}
	}
		if(Time.timeScale == 0){
		audioSource2.volume = GameObject.FindGameObjectWithTag("SliderE").GetComponent<UnityEngine.UI.Slider>().value;
		}

		velocity = rigidbody2D.velocity;
		// True when the segment between the guides touches groundMask, so false means a gap lies
		// ahead at the guides.
		stopMeasure = Physics2D.Linecast(guideRaycast.position,guideRaycastEnd.position,groundMask);
		animator.SetBool("Grounded", grounded);
		//for multible save measurements
		if(jumpLatency == true)
		{
			// The first wait is 0.5 s, but the timer reloads to 1, so later pauses before a jump
			// last a second.
			jumpLatencyTimer-= Time.deltaTime;
			if(jumpLatencyTimer <= 0)
			{
				Jump();
				jumpLatency = false;
				jumpLatencyTimer = 1;
				if(jumpLatencyOneTimeEvent == true)
				{
					if(attackMode == false){
					animator.SetTrigger("Jump");}
					jumpLatencyOneTimeEvent = false;
				}
			}
		}
		//for same spots or to turn off  sudden line of sigh time sensition
		if(waitTillJump2 == true)
		{
			waitTillJump = false;
			waitTillJump2Timer-= Time.deltaTime;
			if(waitTillJump2Timer <= 0)
			{
				waitTillJump2 = false;
				waitTillJump2Timer = 0.5f;
			}
		}
		//sudden jump hit in air stopper // boss3 somethimes jumps higher than normal for no reason
		//->on Landing velocity is reseted
		if(stopResetVelocity == true)
		{
			stopResetVelocityTimer-= Time.deltaTime;
			if(stopResetVelocityTimer <= 0)
			{
				stopResetVelocity = false;
				stopResetVelocityTimer = 0.5f;
			}
		}
		if(stopMeasure == true)
		{
			if(savePosition == false)
			{
				jumpX = 0;
				hit = Physics2D.Linecast(guideRaycast.position,guideRaycastEnd.position,groundMask);
				// Takes the y of the hit collider's transform, not the contact point.
				yGroundPosition = hit.transform.position.y;
				saveEndPosition = guideRaycast.position;
				guideRaycast.localPosition = guide1StartPosition;
				guideRaycastEnd.localPosition = guide1EndPosition;
				// The width is the absolute x difference between the edge and where ground was
				// found; an edge at x 120 and ground at x 185 give 65.
				if(saveEndPosition.x > saveJumpPosition.x)
				{
				holeSizePrecise = saveEndPosition.x - saveJumpPosition.x;
				}				
				if(saveJumpPosition.x > saveEndPosition.x)
				{
				holeSizePrecise = saveJumpPosition.x - saveEndPosition.x;
				}
			savePosition = true;
				
			}
			// Finding ground ends a measurement and rearms the 4-second fallback.
			startMeasureBugTimer = 4.0f;
			startMeasure = false;

		}
		//on maximize distance get end position as many times necessary 
		//-> than Jump method ( main method ) is called
		if(stopMeasure == false)
		{
			// When ground is lost under the guides after a finished measurement, the current guide
			// position becomes the jump edge and jumping is armed.
			if(savePosition == true && grounded == true)
				{
					saveJumpPosition = guideRaycast.position;
					//enable jump
					canJump = true;
					savePosition = false;
				}
			// A new measurement starts only when grounded and no measurement or post-jump wait is
			// running; it also stops turning and refreshes the attack so it can fire at once.
			if(waitTillJump == false && grounded == true && waitTillJump2 == false)
			{
				stopxDirection = true;
				canAttackTimer = 4;
				canAttack = true;
				attackMode = false;
				startMeasure = true;
				waitTillJump = true;
			}
		}
		//Velocity too high Measurement Failure Method
		if(startMeasure == true)
		{
			startMeasureBugTimer-= Time.deltaTime;
			// If sliding finds no ground within 4 s, the boss jumps anyway with the last measured
			// values and the guides are pulled back.
			if(startMeasureBugTimer <= 0)
			{
				startMeasureBugTimer = 4.0f;
				if(attackMode == false){
				bossJump.jump = true;
				playerAudioSource.pitch = Random.Range(0.7f,0.9f);
				
				playerAudioSource.clip = playerSounds.playrAudios[0];
				playerAudioSource.Play();
				}
				canJump = false;
				waitTillJump2 = true;
				waitTillJump = false;
				startMeasure = false;
				guideRaycast.localPosition = guide1StartPosition;
				guideRaycastEnd.localPosition = guide1EndPosition;
			}
			// The guides advance 1700 units per second in the facing direction, about 28 units per
			// frame at 60 frames per second.
			guideRaycast.position += new Vector3(1700 * xDirection,0,0) * Time.deltaTime;
			guideRaycastEnd.position += new Vector3(1700 * xDirection,0,0) * Time.deltaTime;
			holeSize += Time.deltaTime * 1000;
		}
		//preparation for jump close to save jump position -> bool for multiple save measure
		//-> jumpLatency -> Jump Method (main method) -> few moments there ( 0.5 s ) after close to jumping position boss stops
		//( when hole is too far away only jumping and no stop )
		if(transform.position.x > saveJumpPosition.x -14 && canJump == true && waitTillJump == true && grounded == true)
		{
			jumpLatencyOneTimeEvent = true;
			stopxDirection = true;
		    jumpLatency = true;
		}

		if(canAttack == false)
		{
			canAttackTimer -= Time.deltaTime;
			if(canAttackTimer <= 0)
			{
				canAttack = true;
				canAttackTimer = 4;
			attackMode = false;
			}
		}

		distance = Vector2.Distance(transform.position,player.transform.position);
		if(distance < 35 && canAttack == true)
		{
			attackMode = true;
			canAttackTimer = 4;
			canAttack = false;
			animator.SetTrigger("Attack");
			
		}
		if(startMeasure && attackMode == true)
		{
			stopMove = true;
		}
		else
		{
			stopMove = false;
		}

		grounded = Physics2D.BoxCast(new Vector2(groundedCast.position.x ,groundedCast.position.y), new Vector2(gboxX,gboxY),0, -Vector2.up, gCastDistance,groundMask);
		//disable jump height change
		if(grounded == true)
		{
		if(stopResetVelocity == false){
		rigidbody2D.velocity = new Vector2(0, 0);		}
		}
		// Facing is re-checked once per 0.2 s, and only while grounded with stopxDirection false;
		// AnimationGroundHitLast clears stopxDirection after landing.
		if(rotationLatency == true)
		{
				
			rotationLatencyTimer -=Time.deltaTime;
			if(rotationLatencyTimer <= 0)
			{
				rotationLatencyTimer = 0.2f;
				rotationLatency = false;
			}
		}
		if(rotationLatency == false)
		{
			//rotate boss depending on player position
			//disable by hit in the air ( stopxDirection always true until landing)
			if(player.position.x > transform.position.x)
			{
				
				if(stopxDirection == false&& grounded == true){
				xDirection = 1;
				transform.eulerAngles = new Vector3(0,0,0);
				}
	
			}
			else
			{
				
				if(stopxDirection == false && grounded == true){
				xDirection = -1;
				transform.eulerAngles = new Vector3(0,180,0);
				}
		
			}
			rotationLatency = true;
		}
		//Disable Movement by ( time or attacking )
		if(!jumpLatency && !startMeasure &&stopMove == false && waitTillJump2 == false)
		{
		transform.position += new Vector3(speed * xDirection,0,0) * Time.deltaTime;
		}
	}

}
