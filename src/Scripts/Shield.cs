/*
 * Shield carried by an armored enemy, hit through ArmoredManGetHit's SendMessage while the holder
 * is unbroken. Each hit outside the cooldown plays a sound, removes 10 health and fades the
 * sprite, and the fade is reset by ArmoredManGetHit's colour timer. Below 40 health the sprite
 * switches to a broken one. At zero or less, the shield stops the holder, sets breakMode, moves
 * the parent to layer 24, triggers "Break", starts the holder's knockback, explodes, and disables
 * itself and the semiGround sibling. Update turns the shield's collider on only when a thin cast
 * ahead finds the player or the player is well above.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

   public float curHealth;
   public float maxHealth;

    public bool canGetHit = true;
    public float canGetHitTimer = 0.1f;

   public ResourcesHolder resourcesHolder;

   public SpriteRenderer spriteRenderer;

   public Animator parentAnimator;

   public ArmoredManGetHit armoredManGetHit;
   public ArmoredManMovement armoredManMovement;
   public BoxCollider2D boxCollider;
   public Transform player;

   public bool condition1;
   public bool condition2;

    public Transform playerFrontCast;
    public LayerMask playerMask;
    public bool front;
	public Transform playerFrontCastStart;

    public Vector2 direction;

    public LayerMask armoredLayer;
    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;
	// Use this for initialization
	void Start () {
        // Unlike the holder, this plays through the player's own AudioSource.
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();

		playerFrontCastStart = transform.parent.FindChild ("playerFrontCastStart");
		playerFrontCast = transform.parent.FindChild ("playerFrontCast");
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		boxCollider = GetComponent<BoxCollider2D> ();

		armoredManMovement = GetComponentInParent<ArmoredManMovement> ();
		armoredManGetHit = GetComponentInParent<ArmoredManGetHit> ();
		parentAnimator = transform.parent.GetComponent<Animator> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		resourcesHolder = GameObject.Find ("Events").GetComponent<ResourcesHolder> ();
	}

	public void Damage(){
		if (canGetHit) {
            playerAudioSource.pitch = Random.Range(1.5f, 1.8f);
            playerAudioSource.clip = playerSounds.playrAudios[6];
            playerAudioSource.Play();
			curHealth -= 10;
			canGetHit = false;
			spriteRenderer.color = new Color (1, 1, 1, 0.5f);
			// The colour is reset by the holder's timer, which also restores this sprite's colour.
			armoredManGetHit.colorChange = true;
		}

		// The sprite and death checks run on every call, even ones blocked by the cooldown; the
		// broken sprite depends on the parent's name.
		if (curHealth < 40) {
			if (transform.parent.name == "ArmoredMan") {
				spriteRenderer.sprite = resourcesHolder.shieldBroken;
			} else {
				spriteRenderer.sprite = resourcesHolder.shieldBroken2;
			}

		}
		if (curHealth <= 0) {
			armoredManMovement.moveDirection = new Vector3 (0, 0, 0);
			armoredManMovement.breakMode = true;
			transform.parent.gameObject.layer = 24;
			parentAnimator.SetTrigger ("Break");

            armoredManGetHit.moveBack = true;
            // The knockback length is picked here, between 0.3 and 0.7 s.
            armoredManGetHit.moveBackTimer = Random.Range(0.3f, 0.7f);

            Instantiate(resourcesHolder.orangeExplosion, transform.position, Quaternion.Euler (0, 0, 0)); 
			gameObject.SetActive (false);

			transform.parent.FindChild ("semiGround").gameObject.SetActive (false);
		}

	}

	// Update is called once per frame
	void Update () {
        

        direction = transform.TransformDirection(Vector2.right);

        // Sweeps a box 0.1 wide and 15 tall for 20 units along the shield's facing; the collider
        // is off unless the player is in that path.
        boxCollider.enabled = Physics2D.BoxCast(new Vector2(transform.position.x,transform.position.y), new Vector2(0.1f, 15), 0f, direction, 20f, playerMask);

		// A player more than 8 units above always gets the collider on, whatever the cast found.
		if (player.position.y > transform.position.y + 8) {
			boxCollider.enabled = true;
		}


		if (canGetHit == false) {
			canGetHitTimer -= Time.deltaTime;
			if (canGetHitTimer <= 0) {
				// The first cooldown is 0.1 s from the field; every later one is 0.28 s.
				canGetHitTimer = 0.28f;
				canGetHit = true;
			}
		}
	}
}
