/*
 * Handles damage, death and the floating health bar for the enemy moved by EnemeyV3Movement.
 * Damage cancels the enemy's current attack state, plays a hit sound, removes 5 health and knocks
 * the enemy back for 0.5 s. A 0.3 s gap separates hits, and a break limit blocks hits for a while
 * after several quick ones. Dead reports to GameManager, spawns an explosion particle and destroys
 * both the enemy and its health bar image.
 */
using UnityEngine;
using UnityEngine.UI;
public class Enemy1V3GettingHit : MonoBehaviour {

    public EnemeyV3Movement enemyv3Movement;
    public bool moveBack;
    public float moveBackTimer = 0.5f;
    public GameObject hbObject;
    public Camera mainCamera;
    public Vector2 wtspoint;
    public RectTransform hb2;
    public bool canGetHit = true;
    public float canGetHitTimer = 0.3f;
    public float curHealth = 100f;
    public float maxHealth = 100f;
    public ResourcesHolder resourcesHolder;
    public GameObject particleIns;
    public GameObject particle3;
    public Animator animator;
    public bool lateStart = true;
    public float lateStartTimer = 1f;
    /// <summary>
    /// Time spent with breakLimit below 2; each full second gives back one point.
    /// </summary>
    public float breakLimitTimer;
    public bool canGetHit2 = true;
    public float canGetHit2Timer = 1f;
    /// <summary>
    /// Starts at 4 and drops by 1 per hit. Four hits in quick succession reach 0, which blocks hits
    /// for canGetHit2Timer (1 s the first time, 1.6 s afterwards) and then sets it to 2.
    /// </summary>
    public int breakLimit = 4;
    public GameManager gameManager;
    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;

    // Use this for initialization
    void Start () {
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
        gameManager = GameObject.Find("Events").GetComponent<GameManager>();
        enemyv3Movement = GetComponent<EnemeyV3Movement>();
        animator = GetComponent<Animator>();
        resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
        particle3 = resourcesHolder.particleExplosion3;
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        lateStart = true;
        // Takes the scene object named Image and renames it after this enemy, so the next enemy's
        // search finds a different bar.
        hbObject = GameObject.Find("Image");
        hbObject.gameObject.name = transform.name;
        hb2 = hbObject.GetComponent<RectTransform>();
    }
    public void Damage()
    {
        if( canGetHit && canGetHit2)
        {
            playerAudioSource.pitch = Random.Range(.8f, 1.2f);
            playerAudioSource.clip = playerSounds.playrAudios[3];
            playerAudioSource.Play();
            enemyv3Movement.cast = false;
            enemyv3Movement.stopRotating = true;
            enemyv3Movement.stopChoosingSystem = false;
            enemyv3Movement.canWalk = false;
            enemyv3Movement.canPlayGroundHit = false;
            enemyv3Movement.canPlayGroundHitLatencyTimer = .1f;
            enemyv3Movement.groundHitApply = false;
            enemyv3Movement.moveForward = false;
            enemyv3Movement.moveForwardTimer = 1f;
            moveBack = true;
            // 5 per hit from 100, so twenty accepted hits kill the enemy.
            curHealth -= 5;
            if( curHealth <= 0)
            {
                // Destroy takes effect at the end of the frame, so the lines after Dead still run
                // on this object.
                Dead();
            }
            animator.SetTrigger("Hit");
            moveBackTimer = 0.5f;
            breakLimit -= 1;
            canGetHit = false;
        }
    }
    public void Dead()
    {
        gameManager.EnemyDied();
        gameManager.EnemyKind1Died();
        Destroy(hb2.gameObject,0f);
        particleIns = Instantiate(particle3, transform.position, Quaternion.Euler(0,0,0)) as GameObject;
        Destroy(gameObject, 0f);
    }
	// Update is called once per frame
	void Update () {
        // Falling below -1500 counts as a death and is reported to GameManager like a kill.
        if( transform.position.y < -1500)
        {
            Dead();
        }
        if(breakLimit < 2 && canGetHit2)
        {
            breakLimitTimer += Time.deltaTime;
            if( breakLimitTimer >= 1f )
            {
                breakLimit += 1;
                breakLimitTimer = 0;
            }
        }
        if(breakLimit <= 0)
        {
            breakLimit = 0;
            canGetHit2 = false;
            canGetHit2Timer -= Time.deltaTime;
            if( canGetHit2Timer <= 0)
            {
                canGetHit2Timer = 1.6f;
                canGetHit2 = true;
                breakLimit = 2;
            }
        }
        if( moveBack)
        {
            // Pushes the enemy away from its facing at 20 units/s for 0.5 s, about 10 units, and
            // then resets its attack state so it can walk again.
            transform.position += new Vector3(-enemyv3Movement.xDirection*20, 0, 0) * Time.deltaTime;
            moveBackTimer -= Time.deltaTime;
            if( moveBackTimer <= 0)
            {
                moveBackTimer = 0.5f;
                moveBack = false;
                enemyv3Movement.UniversalResetAttacks();
            }
        }
        if( lateStart )
        {
            lateStartTimer -= Time.deltaTime;
            if( lateStartTimer <= 0 )
            {
                hbObject.GetComponent<Image>().enabled = true;
                lateStart = false;
                lateStartTimer = 1f;
            }
        }
        wtspoint = mainCamera.WorldToScreenPoint(new Vector2(transform.position.x, transform.position.y));//alttaki alanı ui olarak ekranda gostermek için koordinat cevriliyor
        // The bar sits 50 px left of and 35 px above the enemy's screen position.
        hb2.position = new Vector2(wtspoint.x -50 , wtspoint.y + 35);// RectTransform nesnesi hareket ettiriliyor.
        // Width follows health as a fraction of 100; for example, 50 health gives scale 0.5.
        hb2.localScale = new Vector2 (curHealth * 0.01f, 1f);
        if (!canGetHit)
        {
            canGetHitTimer -= Time.deltaTime;
            if( canGetHitTimer <= 0 )
            {
                canGetHitTimer = 0.3f;
                canGetHit = true;
            }
        }
	}
}
