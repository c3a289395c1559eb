/*
 * Handles damage for the armored enemy and keeps a health bar over it on screen. While
 * ArmoredManMovement.breakMode is false, hits go to the shield child. Once it is true, each hit
 * outside the cooldown plays a sound, fades the sprite and removes 10 health. Update runs several
 * timers: a one-second delay before the health bar shows, a 0.1 s colour reset for both body and
 * shield, the hit cooldown, and the knockback slide that Shield starts when it breaks. Dead tells
 * GameManager, spawns an explosion and destroys both this object and its health-bar image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoredManGetHit : MonoBehaviour {

	public float moveBackTimer = 1;
	public bool moveBack;

	public ArmoredManMovement armoredManMovement;
	public Transform shieldChild;

	public float curHealth;
	public float maxHealth;
	public bool canGetHit;
	public float canGetHitTimer = 0.5f;
	public ResourcesHolder resourcesHolder;

	public float colorChangeTimer = 0.1f;
	public bool colorChange;
	public SpriteRenderer shieldSpriteRenderer;

	public SpriteRenderer spriteRenderer;

	public GameObject hbObject;
	public Camera mainCamera;
	public Vector2 wtspoint;
	public RectTransform hb2;

	public GameManager gameManager;

	public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;
	// Use this for initialization
	void Start () {
        // Sounds for this enemy play through the AudioSource on the player's climbCollider child,
        // so each new clip replaces whatever that source was playing.
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();

		gameManager = GameObject.Find ("Events").GetComponent<GameManager> ();

		armoredManMovement = GetComponent<ArmoredManMovement> ();


		shieldChild = transform.FindChild ("shield").transform;


		resourcesHolder = GameObject.Find ("Events").GetComponent<ResourcesHolder> ();

		spriteRenderer = GetComponent<SpriteRenderer> ();
		shieldSpriteRenderer = shieldChild.GetComponent<SpriteRenderer> ();
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera> ();

		lateStart = true;
		// After the rename, this object no longer matches GameObject.Find("Image"), so the next
		// enemy's Start takes a different image.
		hbObject = GameObject.Find ("Image");
		hbObject.gameObject.name = transform.name;
		hb2 = hbObject.GetComponent<RectTransform> ();
	}

	public void Damage(){
		
		// SendMessage calls the Damage method on components of the shield child, such as Shield,
		// which counts the shield's health and sets breakMode when it breaks.
		if (!armoredManMovement.breakMode) {
			shieldChild.SendMessage ("Damage");
		}
		// canGetHit starts false, so the first hit lands only after Update has waited the initial
		// 0.5 s; later waits are 0.3 s.
		if (armoredManMovement.breakMode && canGetHit) {
			playerAudioSource.pitch = Random.Range (1f, 1.7f);
            playerAudioSource.clip = playerSounds.playrAudios[3];
            playerAudioSource.Play();
            spriteRenderer.color = new Color (1, 1, 1, 0.5f);
			colorChange = true;
			// A fixed 10 per hit, so 50 health takes five hits, and reaching exactly 0 counts as
			// death.
			curHealth -= 10;
			canGetHit = false;
			if (curHealth <= 0) {
				Dead ();
			}
		}
	}
	public float lateStartTimer = 1;
	 public bool lateStart = true;
	public void Dead(){
		gameManager.EnemyDied ();

        Instantiate(resourcesHolder.particleExplosion3, transform.position, Quaternion.Euler (0, 0, 0)); 

		// The health bar is a separate UI object, so it has to be destroyed as well or it would
		// stay on screen.
		Destroy (hb2.gameObject, 0);
		Destroy (gameObject, 0);
	}

    void Update()
    {
        // This also catches an enemy that has fallen out of the level.
        if (transform.position.y < -1500)
        {
            Dead();

        }

        if (lateStart == true)
        {
            lateStartTimer -= Time.deltaTime;
            if (lateStartTimer <= 0)
            {
                hbObject.GetComponent<Image>().enabled = true;
                lateStart = false;
                lateStartTimer = 1;
            }
        }

        // The bar sits 50 px left of and 35 px above the enemy's screen point.
        wtspoint = mainCamera.WorldToScreenPoint(new Vector2(transform.position.x, transform.position.y + 0));
        hb2.position = new Vector2(wtspoint.x - 50, wtspoint.y + 35);
        // Bar width scales as curHealth * 0.01, e.g. 60 health gives 0.6 and 100 gives full width.
        hb2.localScale = new Vector2(curHealth * 0.01f, 1);

        if (colorChange == true)
        {
            colorChangeTimer -= Time.deltaTime;
            if (colorChangeTimer <= 0)
            {
                colorChange = false;
                colorChangeTimer = 0.1f;
                // The shield's colour is also reset here because Shield.Damage sets this
                // colorChange flag instead of running its own timer.
                shieldSpriteRenderer.color = new Color(1, 1, 1, 1);
                spriteRenderer.color = new Color(1, 1, 1, 1);
            }
        }
        if (canGetHit == false)
        {
            canGetHitTimer -= Time.deltaTime;
            if (canGetHitTimer <= 0)
            {
                // Later cooldowns use 0.3, not the 0.5 set in the field.
                canGetHitTimer = 0.3f;
                canGetHit = true;
            }
        }

        if (moveBack == true)
        {
            moveBackTimer -= Time.deltaTime;
            // Slides away from the player at 50 units/s, e.g. xDirection 1 (player to the right)
            // moves it left, for the 0.3–0.7 s chosen by Shield.
            transform.position += new Vector3(-armoredManMovement.xDirection * 50, 0) * Time.deltaTime;
            if (moveBackTimer <= 0)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                // Resets to 0.5, but Shield overwrites this before the next slide.
                moveBackTimer = 0.5f;
                moveBack = false;
            }
        }
    }
}
