/*
 * Tracks the boss's health, hit windows and stagger state, and runs its death sequence. Damage
 * handles player hits: it applies damage only when both hit gates are open, then checks the break
 * and death thresholds on every call. Update counts down the gate timers, the combo meter, the
 * hurt flash and the knockback, and keeps the health bar over the boss on screen. It reads and
 * sets many flags on the sibling Boss4Movement1. That script's ResetSystem, called when a hit
 * reaction ends, uses BreakModeLimit to switch both scripts into GeneralBreakMode.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss4GettingHit1 : MonoBehaviour {
	public Boss4Movement1 Boss4Movement1;
	public bool moveBack;
	public float moveBackTimer;
	/// <summary>
	/// Short per-hit gate. Each landed hit clears it and Update reopens it 0.3 s later.
	/// </summary>
	public bool canGetHit1;
	public float canGetHitTimer = 0.3f;
	/// <summary>
	/// Longer gate, closed when the combo breaks. It reopens after canGetHit2Timer, which is 3 s on
	/// the first countdown and 1 s afterwards.
	/// </summary>
	public bool canGetHit2;

	public bool lateStart = true;
	public float lateStartTimer = 1f;

	public GameObject hbObject;
	public Camera mainCamera;
	public Vector2 wtspoint;
	public RectTransform hb2;
	public float curHealth;

	public JM jm;

	/// <summary>
	/// Stagger meter lowered by each hit. At zero or below, Damage starts the break state, and
	/// Boss4Movement1.ResetSystem later raises it to 999999.
	/// </summary>
	public int BreakModeLimit;
	public Animator animator;
	public float playerXDirection;

	public bool stopXDirection;
	public bool colorChange;
	public float colorChangeTimer = 0.07f;
	public SpriteRenderer spriteRenderer;
	public float moveBackOneTimeTimer = 0.5f;
	public bool stopBreakMode;
	/// <summary>
	/// Combo meter. It rises with elapsed time up to a cap of 2 and drops by 1 per landed hit.
	/// Example: three hits 0.2 s apart take it from 2 to 1, then 1.2 to 0.2, then 0.4 to -0.6,
	/// which breaks the combo.
	/// </summary>
	public float timeTillComboBreak = 5f;
	public float canGetHit2Timer = 3f;


	public bool dead;
	/// <summary>
	/// Time scale at Start. It is restored when the death sequence ends, because death slows time
	/// to 0.5.
	/// </summary>
	public float timeScaleSaver;

	public ResourcesHolder resourcesHolder;
	public BoxCollider2D[] boxColliders;
	public Win win;
	
	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;

	/// <summary>
	/// These timers run on scaled time, so at a time scale of 0.5 the 2 s and 0.5 s last about 4
	/// and 1 real seconds.
	/// </summary>
	public float deadTimer = 2f;
	public float deadBackMove = 0.5f;

	public bool GeneralBreakMode;
	// Use this for initialization
	void Start () {
		playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
		playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
		win = GameObject.Find ("flag").GetComponent<Win> ();
		// The win flag stays hidden until the death sequence reactivates it.
		win.gameObject.SetActive (false);
		resourcesHolder = GameObject.Find ("Events").GetComponent<ResourcesHolder>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		animator = GetComponent<Animator>();
		Boss4Movement1 = GetComponent<Boss4Movement1>();
		jm = GameObject.FindGameObjectWithTag ("Player").GetComponent<JM>();
		timeScaleSaver = Time.timeScale; 
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		lateStart = true;
		hbObject = GameObject.Find("Image");
		// After the rename, a later GameObject.Find("Image") will not return this bar.
		hbObject.gameObject.name = transform.name+"HB";
		hb2 = hbObject.GetComponent<RectTransform>();
		// Slot 1 holds this object's collider and slot 0 the ground-tagged collider. Damage
		// disables both on death, so the array needs at least two slots.
		boxColliders[1] = GetComponent<BoxCollider2D>();
		boxColliders[0] = GameObject.FindGameObjectWithTag("groundColidder").GetComponent<BoxCollider2D>();
		boxColliders[1] = GetComponent<BoxCollider2D>();
	
	}

	/// <summary>
	/// Ends a hit reaction. It returns control to the movement script's walk cycle and releases the
	/// knockback and facing lock set by backHit.
	/// </summary>
	public void AnimationHitTime () {
		Boss4Movement1.ResetSystem();
		moveBack = false;
		stopXDirection = false;
	}

	/// <summary>
	/// Makes the sprite half-transparent. Update restores full opacity after colorChangeTimer,
	/// which is 0.07 s the first time and 0.1 s after that.
	/// </summary>
	public void ChangeColorHit () {
		spriteRenderer.color = new Color(1, 1, 1,0.5f);
		colorChange = true;

	}
	// Update is called once per frame
	void Update () {
		if (dead) {
			deadBackMove -= Time.deltaTime ;
			if (deadBackMove <= 0) {
				moveBack = false;
			}
			deadTimer -= Time.deltaTime;
			if (deadTimer <= 0) {
				Time.timeScale = timeScaleSaver;
				win.gameObject.SetActive (true);
				Destroy (this);
			}
		}
		timeTillComboBreak += Time.deltaTime;
		if (timeTillComboBreak >= 2) {
			timeTillComboBreak = 2;
		}
		// When the combo breaks, the boss drops its current attack, plays Disappear and becomes
		// immune through canGetHit2 for about 1 s.
		if (timeTillComboBreak <= 0) {
			moveBack = false;
			Boss4Movement1.walk = false;
			Boss4Movement1.resetAttacks();
			Boss4Movement1.ResetTrigers();
			Boss4Movement1.attack2Mode = true;
			Boss4Movement1.attack1Mode = false;
			animator.SetTrigger("Disappear");
			Boss4Movement1.stopChoosingSystem = true;
			timeTillComboBreak = 2;
			canGetHit2 = false;
		}
		if (!canGetHit2) {
			canGetHit2Timer -= Time.deltaTime;
			if (canGetHit2Timer <= 0) {
				canGetHit2Timer = 1f;
				canGetHit2 = true ;
			}
		}

		if (colorChange) {
			colorChangeTimer -= Time.deltaTime;
			if (colorChangeTimer <= 0f) {
				colorChange = false;
				colorChangeTimer = .1f;
				spriteRenderer.color = new Color(1, 1, 1, 1);
			}
		}
		if (!stopXDirection) {
			// The value points away from the player, -1 when the player is to the right, so
			// moveBack pushes the boss away.
			if (jm.transform.position.x > transform.position.x) {
				playerXDirection = -1f;
			} else {
				playerXDirection = 1f;
			}
		}
		if (!dead) {
			wtspoint = mainCamera.WorldToScreenPoint(new Vector2 (transform.position.x , transform.position.y));
			// The bar sits 100 px left of and 35 px above the boss's screen point. Its width is
			// curHealth * 0.01, so 100 health is full width and 50 is half.
			hb2.position = new Vector2 (wtspoint.x - 100, wtspoint.y + 35f);
			hb2.localScale = new Vector2 (curHealth * .01f, 1f);
			
		}
		if (moveBack) {
			// Knockback moves the boss 50 units/s away from the player with a slight downward
			// drift of 5 units/s.
			transform.position += new Vector3(50 * playerXDirection,- 5f,0) * Time.deltaTime;
		}
		if (lateStart) {
			lateStartTimer -= Time.deltaTime;
			if (lateStartTimer <= 0f) {
				hbObject.GetComponent<Image>().enabled = true;
				lateStart = false;
				lateStartTimer = 1f;
			}
		}
		if (!canGetHit1) {
			canGetHitTimer -= Time.deltaTime;
			if (canGetHitTimer <= 0) {
				canGetHitTimer = 0.3f;
				canGetHit1 = true ;
			}
		}

		// While broken, the knockback lasts moveBackOneTimeTimer (0.5 s). ResetSystem refills that
		// timer.
		if (BreakModeLimit <= 0) {
			moveBackOneTimeTimer -= Time.deltaTime;
			if (moveBackOneTimeTimer <= 0) {
				moveBack = false;
			}
		}

	}
	public void Damage() {
		// The break and death checks below run even when the gates are closed.
		if (canGetHit1 && canGetHit2) {
			playerAudioSource.pitch = Random.Range (1f, 1.7f);
			playerAudioSource.clip = playerSounds.playrAudios [3];
			playerAudioSource.Play ();
			ChangeColorHit ();
			canGetHit1 = false;

			// These are separate ifs, so one call can match several of them. Integer Random.Range
			// excludes its maximum: Range(1,3) gives 1 or 2, Range(3,5) gives 3 or 4, and
			// Range(1,2) always gives 1.
			if (jm.attackValue == 1 || jm.jumpAttackValue == 1) {
				BreakModeLimit -= Random.Range (1, 3);
				curHealth -= Random.Range (1, 2);
				Debug.Log ("1");
			}
			if (jm.attackValue == 2) {
				BreakModeLimit -= Random.Range (1, 3);
				curHealth -= Random.Range (1, 2);
				Debug.Log ("2");
			}
			if (jm.attackValue == 3) {
				BreakModeLimit -= Random.Range (3, 5);
				Debug.Log ("3");
				curHealth -= Random.Range (3, 5);
				if (Boss4Movement1.appearMode || Boss4Movement1.walk ) {
					if (BreakModeLimit > 0) {
					backHit ();
					}
				}
			}
			if (jm.jumpAttackValue == 2) {
				curHealth -= Random.Range (3, 5);
				Debug.Log ("4");
				if (Boss4Movement1.appearMode   && BreakModeLimit > 0) {
					backHit ();
				}
			}
			// Only hits landed before a break lower the combo meter.
			if (BreakModeLimit > 0) {
				timeTillComboBreak -= 1f;
			}

		}
		// stopBreakMode limits this block to one run per break. It also hides the sword and
		// returns it to its rest height, which stops a rising sword strike.
		if (BreakModeLimit <= 0 && !stopBreakMode) {
			Boss4Movement1.stopMovement = true;
			animator.SetTrigger("Break");
			moveBack = true;
			stopBreakMode = true;
			Boss4Movement1.moveForward = false;
			Boss4Movement1.startSword = false;
			Boss4Movement1.startCast = false;
			Boss4Movement1.stopRotatingNXDirection = true;
			Boss4Movement1.swordCollider.enabled = false;
			Boss4Movement1.swordRenderer.enabled = false;
			Boss4Movement1.startSword = false;
			Boss4Movement1.sword.position = new Vector3(Boss4Movement1.sword.position.x,Boss4Movement1.swordPositionY,0);
		}
		if (curHealth <= 0 && !dead) {
			// This slot is set again because Boss4Movement1.Start stores the GroundCast collider
			// in it.
			boxColliders[1] = GetComponent<BoxCollider2D>();
			foreach(BoxCollider2D box in boxColliders) {
				box.enabled = false;
			}
			Boss4Movement1.moveForward = false;
			Boss4Movement1.ResetTrigers();
			animator.SetBool("Dead",true);
			Boss4Movement1.stopRotatingNXDirection = true;
			Boss4Movement1.stopChoosingSystem = true;
			Boss4Movement1.stopMovement = true;
			spriteRenderer.enabled = false;
			Instantiate(resourcesHolder.lastBossExplosion,new Vector3 (transform.position.x,transform.position.y+1f,-1f), Quaternion.Euler(0f,180f,0f));
			dead = true;
			Destroy(hbObject,0f);
			moveBack = true;
			// Slow motion for the death. Update restores timeScaleSaver and shows the flag once
			// deadTimer runs out.
			Time.timeScale = 0.5f;

			




		}
	}
	/// <summary>
	/// Knockback stagger. It cancels the attack, raises gravity to 30 (ResetGravity restores it),
	/// plays Hit1, freezes movement and facing, and starts moveBack until AnimationHitTime.
	/// </summary>
	public void backHit () {
		Debug.Log ("backHit");
		Boss4Movement1.resetAttacks();
		GetComponent<Rigidbody2D>().gravityScale = 30f;
		Boss4Movement1.startCast = false;
		Boss4Movement1.ResetTrigers();
		animator.SetTrigger("Hit1");
		Boss4Movement1.stopMovement = true;
		Boss4Movement1.stopRotatingNXDirection = true;
		moveBack = true;
		stopXDirection = true;
	}
}
