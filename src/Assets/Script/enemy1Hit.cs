/*
 * Handles an enemy taking hits. Damage removes 10 health, starts a knockback that disables
 * enemy1Movement for damageTimer seconds, and closes a cooldown window that ignores further hits.
 * Each frame Update keeps a screen-space health bar over the enemy and counts down both timers.
 * The enemy is killed when health reaches zero or it falls below y -1500; died reports to
 * GameManager, removes the bar, spawns an explosion and destroys the enemy.
 */
using UnityEngine;

public class enemy1Hit : MonoBehaviour {
	public bool damage = false;
	public float damageTimer = 0.5f;
	public float damageTimerSaver;
	public Vector3 backVectorSave;
	public float hitSpeed;
	public Animator animator;
	public enemy1Movement enemyMovement;
	public bool canGetHit;
	/// <summary>
	/// canGetHit starts false; with canGetHitTimer at 0 the first Update already reopens it.
	/// </summary>
	public float canGetHitTimer;
	public float canGetHitTimerSaver;
	public GameObject particle;
	public GameObject particleIns;
	public int maxHealth = 100;
	public int curHealth = 100;
	public Canvas canvas1;
	public Texture hb;
	public GameObject hbObject;
	public Camera mainCamera;
	public Vector2 wtspoint;
	public RectTransform hb2;
	public GameManager gameManager;
	public bool lateStart = true;
	public float lateStartTimer = 1f;
	public ResourcesHolder resourcesHolder;
	public PlayerSounds playerSounds;
	public AudioSource playerAudioSource;
	// Use this for initialization
	void Start () {
		playerAudioSource = GameObject.FindGameObjectWithTag ("Player").transform.FindChild ("climbCollider").GetComponent<AudioSource>();
		playerSounds = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerSounds>();
		resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
		lateStart = true;
		gameManager = GameObject.Find ("Events").GetComponent<GameManager> ();
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		particle = resourcesHolder.particleExplosion2;
		damageTimerSaver = damageTimer;
		canGetHitTimerSaver = canGetHitTimer;
		animator = GetComponent<Animator>();
		enemyMovement = GetComponent<enemy1Movement>();
		// Takes the first object named Image and renames it after this enemy, so a later Find for
		// Image no longer returns this one.
		hbObject = GameObject.Find("Image");
		hbObject.gameObject.name = transform.name;
		hb2 = hbObject.GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y < -1500) {
			died();		
		}

		// The bar's Image is enabled only after a one-second delay.
		if(lateStart == true) {
			lateStartTimer -= Time.deltaTime;
			if(lateStartTimer <= 0) {
				hbObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
				lateStart = false;
				lateStartTimer = 1f;
			}
		}

		wtspoint = mainCamera.WorldToScreenPoint(new Vector2(transform.position.x, transform.position.y));
		// The bar sits 50 pixels left and 25 up from the enemy's screen point; its x scale is
		// health over 100, so 70 health gives 0.7.
		hb2.position = new Vector2 (wtspoint.x - 50, wtspoint.y + 25);
		hb2.localScale = new Vector2 (curHealth * 0.01f, 1f);

		if (canGetHit == false) {
			canGetHitTimer -= Time.deltaTime;
			if (canGetHitTimer <= 0) {
				canGetHit = true;
				canGetHitTimer = canGetHitTimerSaver;
			}
		}

		if (damage == true) {
			enemyMovement.enabled = false;
			damageTimer -= Time.deltaTime;
			// Pushes along backVectorSave, set in Damage, at hitSpeed units per second until
			// damageTimer runs out.
			transform.position += backVectorSave * hitSpeed * Time.deltaTime;
			if (damageTimer <= 0) {
				enemyMovement.enabled = true;
				damageTimer = damageTimerSaver;
				damage = false;
			}
		}

	}
	public void Damage(float hitSpd) {
		if (canGetHit == true) {
			playerAudioSource.pitch = Random.Range (0.8f, 1.2f);
			playerAudioSource.clip = playerSounds.playrAudios [3];
			playerAudioSource.Play ();
			curHealth -= 10;
			hb2.localScale = new Vector2 (curHealth * 0.01f, 1f);
			hitSpeed = hitSpd;
			damageTimer = damageTimerSaver;
			// localScale.x is kept at ±1 by enemy1Movement, so a scale.x of 1 gives a push of (-1,
			// 0).
			backVectorSave = new Vector2 (-transform.localScale.x, 0);
			damage = true;
			animator.SetTrigger ("Hit");
			enemyMovement.attack1 = false;
			canGetHit = false;
			// Ten hits take the default 100 health to 0.
			if (curHealth <= 0) {
				died();
			}
		}
	}
	/// <summary>
	/// Also reached from Update on a fall below y -1500; the health bar is destroyed before the
	/// enemy itself.
	/// </summary>
	public void died() {
		gameManager.EnemyDied ();
		gameManager.SendMessage ("EnemyKind1Died");
		Destroy (hb2.gameObject, 0f);
		particleIns = Instantiate(particle, transform.position, Quaternion.Euler(0,0,0)) as GameObject;
		Destroy (gameObject, 0f);
	}
}
