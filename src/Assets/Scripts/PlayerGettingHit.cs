/*
 * Handles the player taking damage: knockback, an upward "fly hit", the roll that ends it, the
 * health bar, lives and the game-over state. Damage is the entry point. It checks three hit gates,
 * picks a reaction by damageKind, then calls ReduceHb, which sends the player to a save point or
 * ends the run. FixedUpdate then counts down invulnerability and knockback, while Update simulates
 * the upward launch and runs the roll. Animation events end each phase; AnimationRollStopRoll
 * restores layer, gravity, hit gates and input flags on the JM component.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerGettingHit : MonoBehaviour
{
	public Transform damageSideApplyer;
	public bool damageTime;
	
	public bool rightHit;
	public bool leftHit;
	
	public int hitSide;
	
	public JM jm;
	
	public Animator animator;
	
	public bool triggerHitSure;
	
	public float hitSpeedApplyer;
	public bool canGetHit;

	public float canGetHitTimer = 0.5f;
	public float canGetHitTimerSet;

	public float enemyDirectionDetection;
	
	public float damageTimeTimer = 0.2f;
	
	public bool canPlayGroundFlyHit;
	
	public float hitStrength;
	
	public bool hangGravitySetter;
	
	public bool canRoll;
	
	
	public float rollDirection;
	public bool startRoll;
	
	public bool rightRoll;
	public bool leftRoll;
	
	public bool buttonStoXKey2;
	public bool buttonXtoSpaceKey2;
	
	public bool moveUp;
	public float moveUpTimer = 0.5f;
	
	public float moveUpGravitySimulator = 100;
	
	public bool moveRight;
	public bool moveLeft;
	
	public Transform boss1;
	
	public float gravitySimulatorSaver;
	
	public float maxHealth = 100;
	public float curHealth = 100;
	
	public RectTransform hbRect;
	
	public playerSavePoints playerSavePoints1;
	
	public int playerChances = 3;
	
	public Text chancesText;
	
	public ropeMode ropeMode1;
	
	public menuButtons menuButtons1;
	
	public bool damage3Mode;
	
	public PlayerSounds playerSounds;
	
	public AudioSource playerAudioSource;
	
	public Slider sliderEffects;
	
	public GameManager gameManager;
	
	public SpriteRenderer spriteRenderer;
	
	public ResourcesHolder resourcesHolder;
	
	public SpriteRenderer swordRenderer;
	
	public bool panPosition;
	
	public Vector2 panPositionPosition;
	
	public bool canGetHit2 = true;
	
	public bool lateStart = true;
	public float lateStartTimer = 0.01f;
	
	public AudioSource climbSource;
	
	public GameObject deadParticle;
	
	public GameObject deadParticleInstantiated;
	
	public bool canGetHit3 = true;
	
	public bool canGetHit4NoTimer = true;
	
	void Start()
	{
		// Objects are found by name, tag and child name: Events, SliderE, playerChances, playerHB,
		// climbColidder, Sword and ropeCollider. If any one is missing, Start stops on a null
		// reference.
		spriteRenderer = GetComponent<SpriteRenderer>();
		swordRenderer = transform.FindChild("Sword").GetComponent<SpriteRenderer>();
		
		gameManager = GameObject.Find("Events").GetComponent<GameManager>();
		
		sliderEffects = GameObject.FindGameObjectWithTag("SliderE").GetComponent<Slider>();
		
		playerAudioSource = transform.FindChild("ropeCollider").GetComponent<AudioSource>();
		
		playerSounds = GetComponent<PlayerSounds>();
		
		
		resourcesHolder = gameManager.GetComponent<ResourcesHolder>();
		
		
		menuButtons1 = GameObject.Find("Events").GetComponent<menuButtons>();
		ropeMode1 = GetComponentInChildren<ropeMode>();
		

		chancesText = GameObject.Find("playerChances").GetComponent<Text>();
		chancesText.text = "x" + playerChances;
		
		
		playerSavePoints1 = GetComponent<playerSavePoints>();
		

		hbRect = GameObject.Find("playerHB").GetComponent<RectTransform>();
		
		
		// Boss1 is only looked up when the loaded level is named "Walk"; elsewhere boss1 stays as
		// assigned.
		if(Application.loadedLevelName == "Walk")
		{
			boss1 = GameObject.FindGameObjectWithTag("Boss1").transform;
		}


		jm = GetComponent<JM>();
		
		animator = GetComponent<Animator>();

		// The 0.5 initializer of canGetHitTimer only lasts until here; the invulnerability length
		// really comes from canGetHitTimerSet. The same applies to moveUpGravitySimulator and
		// gravitySimulatorSaver.
		canGetHitTimer = canGetHitTimerSet;
		
		moveUpGravitySimulator = gravitySimulatorSaver;
		
		// Bar width is curHealth / 200: starting health 100 gives scale 0.5, and the 200 given on
		// respawn gives 1.0.
		hbRect.transform.localScale = new Vector3(((curHealth / 2) * 0.01f), 1f, 1f);
		
		
		climbSource = GameObject.FindGameObjectWithTag("climbColidder").GetComponent<AudioSource>();
		
		gameManager.climbASource = climbSource;
		
	}
	
	public void AnimationFallingHangFall2()
	{
		animator.SetBool("HangFall2",false);
	}
	
	public void UIbuttonStoXKey2()
	{
		buttonStoXKey2 = true;
	}
	
	public void UIbuttonXtoSpaceKey2()
	{
		buttonXtoSpaceKey2 = true;
	}
	
	
	/// <summary>
	/// Animation event at the end of the roll. It undoes everything the fly hit and roll set: it
	/// allows rope mode again, restores gravity from jm.gravitySaverUniversal, moves the layer from
	/// 20 back to 8, reopens canGetHit and canGetHit2, and gives input back to JM. It then resets
	/// leftover triggers so they cannot fire after the roll.
	/// </summary>
	public void AnimationRollStopRoll()
	{
		
	ropeMode1.cantRopeMode2 = false;
	
	damage3Mode = false;
	
	GetComponent<Rigidbody2D>().gravityScale = jm.gravitySaverUniversal;
	
	gameObject.layer = 8;
	
	jm.stopSettingVelocity = false;
	
	canRoll = false;
	
	GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
	
	jm.stopMoveHorizontal = false;
	
	startRoll = false;
	
	
	
	hangGravitySetter = false;
	
	canGetHit = true;
	
	canGetHit2 = true;
	
	jm.canPress = true;
	jm.canPressJump = true;

	jm.GeneralHitStopMovement = false;
	damageTime = false;
	damageTimeTimer = 0.2f;
	
	GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
	
		animator.ResetTrigger("Roll");
		animator.ResetTrigger("pGroundHit");
		animator.ResetTrigger("pGroundHit2");

		animator.ResetTrigger("A");
		animator.ResetTrigger("AT");
		animator.ResetTrigger("JumpAttack1");
		animator.ResetTrigger("JumpAttack2");

		GameObject.Find("Events").GetComponent<GameManager>().sliderEffects = sliderEffects;
		sliderEffects.gameObject.SetActive(false);
	
	}
	
	public void AnimationFlyGroundReset()
	{
	canPlayGroundFlyHit = false;
	animator.SetBool("CanPlayFlyGround", canPlayGroundFlyHit);
	}
	
	public void AnimationFlyGroundSet()
	{
	canPlayGroundFlyHit = true;
	animator.SetBool("CanPlayFlyGround", canPlayGroundFlyHit);
	}
	
	public void AnimationFlyHitGravity()
	{
	GetComponent<Rigidbody2D>().gravityScale = 50;
	}
	
	/// <summary>
	/// Landing from a fly hit plays clip 5 and opens the roll window that Update checks while
	/// grounded.
	/// </summary>
	public void AnimationFlyGroundHitCanRoll()
	{
		
	playerAudioSource.pitch = Random.Range(1f,1.7f);
	playerAudioSource.clip = playerSounds.playrAudios[5];
	playerAudioSource.Play();
	
	canRoll = true;

	
	}
	
	/// <summary>
	/// Starts the roll without input, in the direction the player faces: Y rotation 0 rolls right
	/// (1), and any other angle rolls left (-1).
	/// </summary>
	public void AnimationGroundHitStand()
	{
		
	if(transform.eulerAngles.y == 0f)
	{
	rollDirection = 1f;
	}
	else
	{
	rollDirection = -1f;
	}
	
	animator.SetTrigger("Roll");
	
	startRoll = true;
	}

	
	void Update()
	{
		
		// After game over, this pins the player to the stored position every frame.
		if(panPosition)
		{
		
		transform.position = panPositionPosition;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
		
		}
		
		// Applies the saved effects volume once lateStartTimer runs out, then hides the effects
		// slider.
		if(lateStart)
		{
		lateStartTimer -= Time.deltaTime;
		if(lateStartTimer <= 0f)
		{
		climbSource.volume = GameManager.SliderEVolume;
		sliderEffects.gameObject.SetActive(false);
		playerAudioSource.volume = GameManager.SliderEVolume;
		jm.playerAudioSource.volume = GameManager.SliderEVolume;
		
		lateStart = false;
		}
		}
		
		// While the game is paused (timeScale 0), both audio sources follow the slider live.
		if(Time.timeScale == 0)
		{
		playerAudioSource.volume = sliderEffects.value;
		jm.playerAudioSource.volume = sliderEffects.value;
		}
		
		// Simulated launch: the player rises at moveUpGravitySimulator units per second, which
		// drops by 80 each second for 0.5 s. With a start of 40, speed reaches 0 at the end and
		// the rise is about 10 units. The speed and timer are then restored for the next hit.
		if(moveUp)
		{
			
		transform.position += new Vector3(0f,moveUpGravitySimulator,0f)* Time.deltaTime;
		
		moveUpGravitySimulator -= Time.deltaTime * 80;
		
		moveUpTimer -= Time.deltaTime;
		
		if(moveUpTimer <= 0f)
		{
		moveUpGravitySimulator = gravitySimulatorSaver;
		moveUpTimer = 0.5f;
		moveUp = false;
		}
		}
		
		
		// The roll direction comes from the held axis. With no direction held, both flags are
		// false, so a roll keeps the previous rollDirection and rotation.
		if(jm.axisHorizontal > 0)
		{
		rightRoll = true;
		leftRoll = false;
		}
		else
		{
		rightRoll = false;
		}
		
		
		if(jm.axisHorizontal < 0)
		{
		leftRoll = true;
		rightRoll = false;
		}
		else
		{
		leftRoll = false;
		}
		
		
		// In the roll window the body is held still each frame. The first press of X, or either UI
		// button, starts the roll. startRoll is set even with no direction held, so one press is
		// enough.
		if(canRoll && jm.grounded)
		{
			
		GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		
		if(!startRoll)
		{
		
		
			if(Input.GetKeyDown(KeyCode.X) || buttonStoXKey2 || buttonXtoSpaceKey2)
			{
			
			playerAudioSource.pitch = Random.Range(1f,1.7f);
			playerAudioSource.clip = playerSounds.playrAudios[0];
			playerAudioSource.Play();
			
				
				
				if(!startRoll)
				{
				animator.SetTrigger("Roll");
				}
				
				if(rightRoll)
				{
				rollDirection = 1f;
				
				transform.eulerAngles = new Vector2(0f,0f);
				
				startRoll = true;
				}
				
				if(leftRoll)
				{
				rollDirection = -1f;
				
				transform.eulerAngles = new Vector2(0f,180f);
				
				startRoll = true;
				}
				
				
			jm.hangModeReset();

				
				
					startRoll = true;
			}
		
		}
		
		}
	
		// For the whole roll the player sits on layer 20 and moves at a fixed velocity of 30
		// sideways and 20 down, until AnimationRollStopRoll ends it.
		if(startRoll)
		{
		gameObject.layer = 20;
		
		
		GetComponent<Rigidbody2D>().velocity = new Vector2(30f * rollDirection, -20);
		}
		
		// The UI button flags last a single frame: the button callbacks set them, the roll check
		// above reads them, and they are cleared here.
		if(buttonStoXKey2)
		{
		buttonStoXKey2 = false;
		}
		
		if(buttonXtoSpaceKey2)
		{
		buttonXtoSpaceKey2 = false;
		}
		
	}
	
	void FixedUpdate()
	{
		
		// The invulnerability countdown runs in FixedUpdate; when it expires, canGetHit reopens
		// and the timer is reloaded from canGetHitTimerSet.
		if(!canGetHit)
		{
			canGetHitTimer -= Time.deltaTime;
			
			
			if(canGetHitTimer <= 0f)
			{
			canGetHit = true;
			canGetHitTimer = canGetHitTimerSet;
			}
			
		}
		
		if(damageTime)
		{

		    // Knockback lasts 0.2 s at velocity (hitSide, -0.01) times hitSpeed: with hitSide -1
		    // and hitSpeed 20 that is (-20, -0.2). Afterwards the body is stopped and JM input is
		    // restored.
		    GetComponent<Rigidbody2D>().velocity = new Vector2(hitSide, -0.01f) * hitSpeedApplyer;
		    damageTimeTimer -= Time.deltaTime;
		
			if(damageTimeTimer <= 0f)
			{
				moveRight = false;
				moveLeft = false;
				jm.canPress = true;
			    jm.canPressJump = true;
				GetComponent<Rigidbody2D>().velocity = new Vector2(0, -0.01f);
				jm.GeneralHitStopMovement = false;
				damageTime = false;
				damageTimeTimer = 0.2f;
			}
		}
		
		
		
	}

	/// <summary>
	/// Does nothing unless all three gates are open. canGetHit closes after every hit, canGetHit2
	/// closes on a fly hit until the roll ends, and canGetHit4NoTimer closes at game over. A
	/// damageKind other than 1, 2 or 3 still resets triggers, stops movement and reduces health,
	/// but plays no reaction.
	/// </summary>
	public void Damage(int damageKind, Transform damageSide,float hitSpeed, bool moveR)
	{
		if(canGetHit && canGetHit2 && canGetHit4NoTimer)
			{
				
			jm.playerAudioSource.Stop();
			
			// A positive value means the source is to the left, so the player is pushed right. For
			// example, player x 5 and source x 3 give 2, so hitSide is 1. At exactly 0, hitSide
			// keeps its previous value.
			enemyDirectionDetection = transform.position.x - damageSide.position.x;
			
			animator.ResetTrigger("jumpHang");
			animator.ResetTrigger("JumpAttack1");
			
			
				
			jm.hangModeReset();
		
			triggerHitSure = true;
			hitSpeedApplyer = hitSpeed;
		    rightHit = false;
		    leftHit = false;
		
			jm.moveLeft = false;
			jm.moveRight = false;
		    
			GetComponent<Rigidbody2D>().velocity = new UnityEngine.Vector3 (0,0,0);
			
			if(ropeMode1.applyPosition)
			{
			jm.ropeReset();
			}
			
			if(damageKind == 1)
			{
			
			playerAudioSource.pitch = Random.Range(1f,1.7f);
			playerAudioSource.clip = playerSounds.playrAudios[23];
			playerAudioSource.Play();
			
		    if(enemyDirectionDetection > 0f)
		    {
		    rightHit = true;
			hitSide = 1;
		    }
		    
		    if(enemyDirectionDetection < 0f)
		    {
		    leftHit = true;
			hitSide = -1;
		    }
			
			damageTime = true;
		    animator.SetTrigger("Hit1");
			
			
		    }
			
			if(damageKind == 2)
			{
			
			playerAudioSource.pitch = Random.Range(1f,1.7f);
			playerAudioSource.clip = playerSounds.playrAudios[23];
			playerAudioSource.Play();
			
			// For kind 2, the caller's moveR sets the push direction instead of the relative
			// positions.
			if(moveR)
			{
			hitSide = 1;
			}
			else
			{
			hitSide = -1;
			}
			
			damageTime = true;
		    animator.SetTrigger("Hit1");
			}
			
			if(damageKind == 3)
			{
			playerAudioSource.pitch = Random.Range(1f,1.7f);
			playerAudioSource.clip = playerSounds.playrAudios[8];
			playerAudioSource.Play();
			
			ropeMode1.cantRopeMode2 = true;
			
			damage3Mode = true;
			
			jm.stopSettingVelocity = true;
			
			// Both checks can pass, and the second wins. Y 0 gives moveLeft, Y 180 gives
			// moveRight, and Y 90 passes both and ends as moveLeft.
			if(damageSide.eulerAngles.y > 0f)
			{
			moveRight = true;
			moveLeft = false;
			}
			
			if(damageSide.eulerAngles.y < 180f)
			{
			moveLeft = true;
			moveRight = false;
			}
			
			
			moveUp = true;
			
			jm.stopMoveHorizontal = true;
			
			hangGravitySetter = true;
			
			GetComponent<Rigidbody2D>().gravityScale =  10;
			
		    animator.SetTrigger("FlyHit");
			
			canGetHit2 = false;
			}

			jm.resetTriggersAndAttackValue();

			
			jm.GeneralHitStopMovement = true;
				
			canGetHit = false;
				
			// Sources tagged "Object" take 2 health; every other source takes 10.
			if(damageSide.tag == "Object")
			{
			ReduceHb(2f);
			}
			else
			{
			ReduceHb(10f);
			}
			}
	}
	
	/// <summary>
	/// After game over, canGetHit4NoTimer is false, which blocks all further damage. At zero health
	/// or below, one chance is spent. With the default of 3 chances, the fourth death brings
	/// playerChances to -1 and triggers game over; earlier deaths respawn the player with a
	/// particle. Both paths call GetToSavePoint.
	/// </summary>
	public void ReduceHb(float damage)
	{
		if(canGetHit4NoTimer)
		{
			
		curHealth -= damage;
		hbRect.transform.localScale = new Vector3(((curHealth / 2) * 0.01f), 1f, 1f);
		
		if(curHealth <= 0)
		{
			
		menuButtons1.star2FalseDied();
		
		playerChances--;
		
		chancesText.text = "x" + playerChances;
		
		if(playerChances < 0)
		{
				
			jm.enabled = false;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			GetComponent<Rigidbody2D>().gravityScale = 0f;
			GetComponent<Rigidbody2D>().mass = 0f;
			GetComponent<BoxCollider2D>().enabled = false;

				canGetHit4NoTimer = false;


			menuButtons1.winMode = true;
			
			hbRect.transform.localScale = new Vector3(0,0,0);
			spriteRenderer.enabled = false;
				Instantiate(resourcesHolder.lastBossExplosion,new Vector3(transform.position.x,transform.position.y + 1 ,-1f), Quaternion.Euler(0,180,0));
			swordRenderer.enabled = false;
			menuButtons1.resultScreen.SetActive(true);
			menuButtons1.replay.gameObject.SetActive(true);
			
panPositionPosition = transform.position;
			
			panPosition = true;
			
			canGetHit4NoTimer = false;
		}
		
		if(playerChances >= 0)
		{
			
		deadParticleInstantiated = Instantiate(deadParticle, new Vector3(transform.position.x, transform.position.y + 4 ,0f), Quaternion.Euler(0,0,0)) as GameObject;
		deadParticleInstantiated.transform.parent = transform;	
		
		hbRect.sizeDelta = new Vector2(0,0);
		// The respawn sets health to 200, twice the starting 100. This fills the bar to scale 1.0,
		// and at 10 per hit it lasts 20 hits.
		curHealth = 200f;
		hbRect.transform.localScale = new Vector3(((curHealth / 2) * 0.01f), 1f, 1f);
		}
		
		playerSavePoints1.GetToSavePoint();
		}
		}
	}
}
