/*
 * Tracks the boss's health and break gauge, reacts to the player's hits, and drives its knockback,
 * health bar, flash and death sequence. Damage applies random losses to curHealth and
 * BreakModeLimit based on the JM attack values, then may call backHit, enter break mode or start
 * death. Update runs the timers that reopen the hit gates, end knockback and count down death
 * before the Win flag is shown. It writes many flags on the Boss4Movement of the same object, and
 * Boss4Movement.ResetSystem in turn refills BreakModeLimit and clears stopBreakMode here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss4GettingHit : MonoBehaviour {

	public Boss4Movement boss4Movement;
	public bool moveBack;
	public float moveBackTimer;
	public bool canGetHit1;
	public bool canGetHit2;
	public float canGetHitTimer = 0.3f;
	public GameObject hbObject;
	public Camera mainCamera;
	public Vector2 wtspoint;
	public RectTransform hb2;
	public float curHealth;
	public JM jm;
	public int BreakModeLimit;
	public bool lateStart = true;
	public float lateStartTimer = 1f;
	public Animator animator;
	public float playerXDirection;
	public bool stopXDirection;
	public bool colorChange;
	public float colorChangeTimer = 0.07f;
	public SpriteRenderer spriteRenderer;
	public bool stopBreakMode;
	public bool dead;
	public float timeScaleSaver;
	public ResourcesHolder resourcesHolder;
	/// <summary>
	/// Start fills slots 0 and 1, so the array must have at least two entries; death disables every
	/// entry.
	/// </summary>
	public BoxCollider2D[] boxColliders;
	public Win win;
	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;
	public float moveBackOneTimeTimer = .5f;
	/// <summary>
	/// Update clamps this to 2 and it regrows with time; each accepted hit while the break gauge is
	/// positive subtracts 1, and reaching 0 makes the boss disappear.
	/// </summary>
	public float timeTillComboBreak = 5;
	/// <summary>
	/// canGetHit2 starts false, so the boss cannot be hurt for the first 3 s; later windows last 1
	/// s because Update resets this to 1.
	/// </summary>
	public float canGetHit2Timer = 3;
	public float deadTimer = 2;
	public float deadBackMove = .5f;
	// Use this for initialization
	void Start () {
		playerAudioSource = GameObject.FindGameObjectWithTag ("Player").transform.FindChild ("climbCollider").GetComponent<AudioSource> ();
		playerSounds = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerSounds> ();
		win = GameObject.Find("flag").GetComponent<Win>();
		// Kept hidden until the death countdown ends.
		win.gameObject.SetActive (false);
		resourcesHolder = GameObject.Find ("Events").GetComponent<ResourcesHolder> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		animator = GetComponent<Animator> ();
		boss4Movement = GetComponent<Boss4Movement> ();
		jm = GameObject.FindGameObjectWithTag ("Player").GetComponent<JM> ();
		// Saved so the halved time scale set on death can be undone.
		timeScaleSaver = Time.timeScale;
		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		lateStart = true;
		hbObject = GameObject.Find("Image");
		// Renamed, so a later search for "Image" no longer returns this bar.
		hbObject.gameObject.name = transform.name+"HB";
		hb2 = hbObject.GetComponent<RectTransform>();
		boxColliders [0] = GetComponent<BoxCollider2D> ();
		boxColliders [1] = transform.FindChild ("GroundCollider").GetComponent<BoxCollider2D> ();

	}

	public void AnimationHitTime()
	{
		boss4Movement.ResetSystem ();
		moveBack = false;
		stopXDirection = false;
	}
	 
	public void ChangeColorHit()
	{
		spriteRenderer.color = new Color (1,1,1,.5f);
		colorChange = true;
	}
	// Update is called once per frame
	void Update () {
		if (dead) {
			// Time.timeScale is 0.5 here, so these scaled countdowns last twice as long in real
			// time: 0.5 s of knockback takes 1 s and the 2 s wait takes 4 s.
			deadBackMove -= Time.deltaTime;
			if(deadBackMove <= 0)
				moveBack = false;

			deadTimer -= Time.deltaTime;
			if (deadTimer <= 0) {
				Time.timeScale = timeScaleSaver;
				win.gameObject.SetActive (true);
				// Destroy(this) removes only this component; the boss object stays.
				Destroy (this);
			}
		}
		timeTillComboBreak += Time.deltaTime;
		if (timeTillComboBreak >= 2)
			timeTillComboBreak = 2;

		// Example: from 2, a hit drops it to 1; 0.3 s later (the canGetHit1 cooldown) it is 1.3,
		// and a hit makes it 0.3; another 0.3 s gives 0.6, and a hit gives -0.4, so this fires.
		if (timeTillComboBreak <= 0) {
			moveBack = false;
			boss4Movement.walk = false;
			boss4Movement.resetAttacks ();
			boss4Movement.ResetTrigers ();
			boss4Movement.attack2Mode = true;
			boss4Movement.attack1Mode = false;

			animator.SetTrigger ("Disappear");
			boss4Movement.stopChoosingSystem = true;
			timeTillComboBreak = 2;
			// Closes the second hit gate, so Damage ignores hits until canGetHit2Timer runs out.
			canGetHit2 = false;
		}
		if (!canGetHit2) {
			canGetHit2Timer -= Time.deltaTime;
			if (canGetHit2Timer <= 0) {
				canGetHit2Timer = 1;
				canGetHit2 = true;
			}
		}

		if (colorChange) {
			colorChangeTimer -= Time.deltaTime;
			if (colorChangeTimer <= 0) {
				colorChange = false;
				colorChangeTimer = .1f;
				spriteRenderer.color = new Color(1,1,1,1);
			}
		}
			if (!stopXDirection) {
				if (jm.transform.position.x > transform.position.x) {
					// The sign points away from the player, so moveBack pushes the boss away;
					// stopXDirection keeps it fixed during a back hit.
					playerXDirection = -1;
				} else {
					playerXDirection = 1;
				}
			}
		if (!dead) {
			wtspoint = mainCamera.WorldToScreenPoint(new Vector2(transform.position.x, transform.position.y));// uzerindeki can
			// The bar sits 100 pixels left of and 35 above the boss's projected screen position.
			hb2.position = new Vector2(wtspoint.x - 100, wtspoint.y + 35); // uzerindeki can
			// curHealth 100 gives full width; 40 gives 0.4.
			hb2.localScale = new Vector2(curHealth * .01f, 1);// uzerindeki can
		}
		if (moveBack) {
			transform.position += new Vector3((50 * playerXDirection), -5, 0) * Time.deltaTime;
		}
		if (lateStart) {
			lateStartTimer -= Time.deltaTime;
			if(lateStartTimer <=0)
			{
				// The bar's Image is shown only after a 1 s delay.
				hbObject.GetComponent<Image>().enabled = true;
				lateStart = false;
				lateStartTimer = 1;
			}
		}
		if (!canGetHit1) {
			canGetHitTimer -= Time.deltaTime;
			if(canGetHitTimer <=0)
			{
				canGetHitTimer = .3f;
				canGetHit1 = true;
			}
		}

		// In break mode the push started by Damage stops after moveBackOneTimeTimer (0.5 s);
		// ResetSystem restores that timer.
		if (BreakModeLimit <= 0) {
			moveBackOneTimeTimer -= Time.deltaTime;
			if(moveBackOneTimeTimer <= 0)
				moveBack = false;
		}
	}

	public void Damage()
	{
		// Both gates must be open: canGetHit1 closes for 0.3 s after each hit, canGetHit2 after a
		// combo break. The break and death checks below run even when the hit is ignored.
		if (canGetHit1 && canGetHit2) {
			playerAudioSource.pitch = Random.Range (1f,1.7f);
			playerAudioSource.clip = playerSounds.playrAudios[3];
			playerAudioSource.Play();
			ChangeColorHit();
			canGetHit1 = false;
			// Random.Range with ints excludes the max, so (1, 3) takes 1 or 2 from BreakModeLimit
			// and (1, 2) always takes 1. These blocks are not exclusive: attackValue 3 with
			// jumpAttackValue 2 applies both.
			if (jm.attackValue == 1  || jm.jumpAttackValue == 1) 
			{
				BreakModeLimit -= Random.Range (1, 3);
				curHealth -= Random.Range (1, 2);
			}
			if (jm.attackValue == 2)
			{
				BreakModeLimit -= Random.Range (1, 3);
				curHealth -= Random.Range (1, 2);
			}
			if (jm.attackValue == 3) 
			{
				// Takes 3 or 4 from each; backHit runs only while the gauge stays positive, so a
				// hit that empties it leads to break mode instead.
				BreakModeLimit -= Random.Range (3, 5);
				curHealth -= Random.Range (3, 5);
				if(boss4Movement.appearMode || boss4Movement.walk)
				{
					if(BreakModeLimit >0)
						backHit();
				}
			}
			if (jm.jumpAttackValue == 2)
			{
				curHealth -= Random.Range (3, 5);
				if(boss4Movement.appearMode)
				{
					if(BreakModeLimit >0)
					backHit();
				}
			}

				// Hits count toward a combo break only while the gauge is positive.
				if(BreakModeLimit > 0)
					timeTillComboBreak--;

		}
		// stopBreakMode makes this run once per break until ResetSystem clears it; the sword is
		// hidden and returned to its resting height.
		if (BreakModeLimit <= 0 && !stopBreakMode) {
			boss4Movement.stopMovement = true;
			animator.SetTrigger("Break");
			moveBack = true;
			stopBreakMode = true;
			boss4Movement.moveForward = false;
			boss4Movement.startSword = false;
			boss4Movement.startCast = false;
			boss4Movement.stopRotatingNXDirection = true;
			boss4Movement.swordCollider.enabled = false;
			boss4Movement.swordRenderer.enabled = false;
			boss4Movement.startSword = false;
			boss4Movement.sword.position = new Vector3(boss4Movement.sword.position.x, boss4Movement.swordPositionY,0);
		}
		// Colliders and sprite are turned off, the explosion is spawned one unit up at z = -1, and
		// time is halved; Update finishes the sequence.
		if (curHealth <= 0 && !dead) {

			foreach (BoxCollider2D b in boxColliders) {
				b.enabled = false;
			}
			boss4Movement.moveForward = false;
			boss4Movement.ResetTrigers ();
			animator.SetBool ("Dead", true);
			boss4Movement.stopRotatingNXDirection = true;
			boss4Movement.stopChoosingSystem = true;
			boss4Movement.stopMovement = true;
			spriteRenderer.enabled = false;
			Instantiate (resourcesHolder.lastBossExplosion, new Vector3 (transform.position.x, transform.position.y + 1, -1), Quaternion.Euler (0, 180, 0));
			dead = true;
			Destroy (hbObject, 0);
			moveBack = true;
			Time.timeScale = .5f;
		}
	}

	/// <summary>
	/// Knockback for heavy hits: gravityScale 30 pulls the boss down until
	/// Boss4Movement.ResetGravity restores it, and stopXDirection freezes the push direction.
	/// AnimationHitTime ends it by clearing moveBack and calling ResetSystem.
	/// </summary>
	public void backHit()
	{
		boss4Movement.resetAttacks ();
		rigidbody2D.gravityScale = 30;
		boss4Movement.startCast = false;
		boss4Movement.ResetTrigers ();
		animator.SetTrigger ("Hit1");
		boss4Movement.stopMovement = true;
		boss4Movement.stopRotatingNXDirection = true;
		moveBack = true;
		stopXDirection = true;
	}
}
