/*
 * A projectile that flies horizontally from the second boss and damages the player on contact. At
 * Start it copies the boss's xDirection, and it is removed after 10 seconds if nothing else
 * destroys it first.
 */
using UnityEngine;

public class Boss2Ball : MonoBehaviour {
    /// <summary>
    /// Static, so every ball shares one value; Start raises it to 70 in break mode, and no code
    /// here lowers it again.
    /// </summary>
    public static float speed = 40;
    public ResourcesHolder resourcesHolder;
    public GameObject boss2;
    public Boss2Movement boss2Movement;
    public int xDirection;
    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;

    void Start () {
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").
        GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
        boss2 = GameObject.FindGameObjectWithTag("Boss2");
        Destroy(gameObject, 10f);
        resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
        boss2Movement = boss2.GetComponent<Boss2Movement>();
        if (boss2Movement.breakMode)
            speed = 70;
        xDirection = boss2Movement.xDirection;

    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            // Deals 1 damage to the player and removes the ball at once.
            col.GetComponent<PlayerGettingHit>().Damage(1, transform, 50, false);
            Destroy(gameObject,0);
        }
    }

    /// <summary>
    /// Plays a hit sound, spawns an explosion at the ball and removes it.
    /// </summary>
    public void Damage()
    {
        playerAudioSource.pitch = Random.Range(0.8f, 1.2f);
        playerAudioSource.clip = playerSounds.playrAudios[4];
        playerAudioSource.Play();
        Instantiate(resourcesHolder.particleExplosion2,transform.position,Quaternion.Euler(0,0,0));
        Destroy(gameObject, 0);

    }

    void Update()
    {
        // The ball moves xDirection × speed units per second, which is 40 units a second at the
        // default speed.
        transform.position += new Vector3(xDirection, 0) * Time.deltaTime * speed;
    }
}
