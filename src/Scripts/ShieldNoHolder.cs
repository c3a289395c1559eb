/*
 * Shield that stands alone and affects no other object. Each hit outside the cooldown plays a
 * sound, removes 10 health and fades the sprite for 0.1 s. Below 40 health it shows a broken
 * sprite, and at zero or less it spawns a blue explosion and deactivates itself. Unlike Shield, it
 * resets its own colour in Update.
 */
using UnityEngine;

public class ShieldNoHolder : MonoBehaviour {

    public float curHealth;
    public float maxHealth;

    public bool condition1;
    public bool condition2;

    public bool canGetHit = true;
    public float canGetHitTimer = 0.1f;

    public float colorChangeTimer = 0.1f;

   public bool colorChange;

    public ResourcesHolder resourcesHolder;
    public SpriteRenderer spriteRenderer;
    public Transform player;

    public Vector2 direction;

    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;
    // Use this for initialization
    void Start()
    {
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();

        
        player = GameObject.FindGameObjectWithTag("Player").transform;
        spriteRenderer = GetComponent<SpriteRenderer>();
        resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
    }

    public void Damage()
    {
        // The cooldown blocks only the health loss; the sprite and death checks below still run on
        // each call.
        if (canGetHit == true)
        {
            spriteRenderer.color = new Color(1, 1, 1, 0.5f);
            colorChange = true;
            playerAudioSource.pitch = Random.Range(0.8f, 1.2f);
            playerAudioSource.clip = playerSounds.playrAudios[6];
            playerAudioSource.Play();
            curHealth -= 10;
            canGetHit = false;


            spriteRenderer.color = new Color(1, 1, 1, 0.5f);
        }

        // For example, 50 health shows the broken sprite after two hits (30) and is destroyed
        // after five (0).
        if (curHealth < 40)
        {

            spriteRenderer.sprite = resourcesHolder.shieldBroken3;
        }
        if (curHealth <= 0)
        {
            Instantiate(resourcesHolder.blueExplosion, transform.position, Quaternion.Euler(0, 0, 0));
            gameObject.SetActive(false);
        }
    }

    void Update () {

        direction = transform.TransformDirection(Vector2.right);


        // Restores full opacity 0.1 s after the last hit that landed.
        if(colorChange == true)
        {
            colorChangeTimer -= Time.deltaTime;
            if(colorChangeTimer <= 0)
            {
                colorChange = false;
                colorChangeTimer = 0.1f;
                spriteRenderer.color = new Color(1, 1, 1, 1);
            }
        }
        if (canGetHit == false)
        {
            canGetHitTimer -= Time.deltaTime;
            if (canGetHitTimer <= 0)
            {
                // Cooldowns after the first are 0.28 s, longer than the initial 0.1.
                canGetHitTimer = 0.28f;
                canGetHit = true;
            }
        }
    }
}
