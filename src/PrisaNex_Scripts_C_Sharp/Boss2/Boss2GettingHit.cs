/*
 * Handles damage, stagger, knockback and death for the second boss. Damage subtracts from both
 * curHealth and BreakModeLimit. When the limit reaches 0, the boss is pushed back and then enters
 * break mode through Boss2Movement.BreakModeMethod; when health reaches 0, the same push leads to
 * death instead. Update runs the timed parts: the break push, the backHit knockback, the hit
 * cooldown, the delayed health bar and the hit flash.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss2GettingHit : MonoBehaviour {
    public Boss2Movement boss2Movement;
    public int curHealth = 150;
    public int maxHealth = 150;
    public GameObject hbObject;
    public Camera mainCamera;
    public Vector2 wtspoint;
    public RectTransform hb2;
    public bool lateStart = true;
    public float lateStartTimer = 1;
    public bool hitMove;
    public Transform player;
    public bool canGetHit;
    public bool canGetHit2;
    public float canGetHitTimer = 0.5f;
    public float canGetHitTimerSaver;
    public JM jm;
    public bool colorChange;
    public float colorChangeTimer = 0.07f;
    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public int playerDirection;
    public float hitBackupTimer = 0.5f;
    public bool BreakMode;
    /// <summary>
    /// Stagger meter counting down from 40; reaching 0 starts break mode.
    /// </summary>
    public int BreakModeLimit = 40;
    public bool breakMove;
    public float breakMoveTimer = 0.5f;
    /// <summary>
    /// Extra wait after the push ends. It starts at 0 for the first break and is set to 0.6 on
    /// death.
    /// </summary>
    public float breakMoveTimer2;
    public ResourcesHolder resourcesHolder;
    public bool dead;
    public GameManager gameManager;
    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;

    void Start ()
    {
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").
        GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
        resourcesHolder = GameObject.Find("Events").GetComponent<ResourcesHolder>();
        gameManager = GameObject.Find("Events").GetComponent<GameManager>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        boss2Movement = GetComponent<Boss2Movement>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        hbObject = GameObject.Find("Image");
        hbObject.gameObject.name = this.transform.name;
        hb2 = hbObject.GetComponent<RectTransform>();
        lateStart = true;
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        jm = player.GetComponent<JM>();
        animator = GetComponent<Animator>();
        canGetHitTimer = canGetHitTimerSaver;
    }

    public void AnimationHitLast()
    {
        ResetAfterHit();
    }

    /// <summary>
    /// Hands control back to Boss2Movement: rotation and attack choice resume, attack state clears,
    /// velocity stops and timeTillReset is set.
    /// </summary>
    public void ResetAfterHit()
    {
        boss2Movement.stopRotating = false;
        boss2Movement.attack1Bomb = false;
        hitBackupTimer = 0.5f;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        hitMove = false;
        boss2Movement.timeTillReset = true;
        boss2Movement.stopAttackChooseSystem = false;
        boss2Movement.attack1Mode = false;
    }

    public void ChangeColorHit()
    {
        spriteRenderer.color = new Color(1, 1, 1, 0.5f);
        colorChange = true;
    }

    public void Damage()
    {
        // Hits count only when the cooldown is over and canGetHit2 is true. The break and death
        // checks below run on every call.
        if(canGetHit && canGetHit2)
        {
            playerAudioSource.pitch = Random.Range(0.8f, 1.2f);
            playerAudioSource.clip = playerSounds.playrAudios[3];
            playerAudioSource.Play();
            if (jm.attackValue == 1 || jm.jumpAttackValue == 1)
            {
                // Integer Random.Range excludes its maximum, so light hits lower the meter by 1 or
                // 2.
                BreakModeLimit -= Random.Range(1, 3);
                curHealth -= Random.Range(1,2);
            }
            if (jm.attackValue == 2)
            {
                BreakModeLimit -= Random.Range(1, 3);
                curHealth -= Random.Range(1, 2);
            }
            if (jm.attackValue == 3)
            {
                BreakModeLimit -= Random.Range(3, 5);
                curHealth -= Random.Range(3, 5);
                // A third ground attack knocks the boss back only during attack1Mode.
                if (boss2Movement.attack1Mode)
                {
                    backHit();

                }
            }
            if (jm.jumpAttackValue == 2)
            {
                BreakModeLimit -= Random.Range(4, 6);
                curHealth -= Random.Range(4, 6);
            }
            canGetHit = false;
            ChangeColorHit();
        }
        if (BreakModeLimit <= 0)
        {
            animator.ResetTrigger("Attack2");
            animator.ResetTrigger("Attack3");
            animator.ResetTrigger("Attack4");
            animator.ResetTrigger("Attack1B");
            animator.ResetTrigger("GroundHit");
            animator.SetTrigger("BreakMode");
            boss2Movement.stopRotating = true;
            boss2Movement.attack1Mode = false;
            boss2Movement.attack1Bomb = false;
            boss2Movement.stopAttackChooseSystem = true;
            boss2Movement.UniversalStopMovement = true;
            breakMove = true;
            BreakMode = true;
            boss2Movement.breakMode = true;
            // Set far out of reach so later hits cannot start break mode again.
            BreakModeLimit = 99999999;
        }
        // Death reuses the break push but adds a 0.6-second wait after it, slows time to 0.5 and
        // destroys the health bar object.
        if (curHealth <= 0 && !dead)
        {
            animator.ResetTrigger("Attack2");
            animator.ResetTrigger("Attack3");
            animator.ResetTrigger("Attack4");
            animator.ResetTrigger("Attack1B");
            animator.SetTrigger("BreakMode");
            boss2Movement.stopRotating = true;
            boss2Movement.attack1Mode = false;
            boss2Movement.attack1Bomb = false;
            boss2Movement.stopAttackChooseSystem = true;
            boss2Movement.UniversalStopMovement = true;
            Destroy(hbObject, 0);
            dead = true;
            breakMoveTimer2 = 0.6f;
            breakMove = true;
            BreakMode = true;
            Time.timeScale = 0.5f;

        }
    }


    /// <summary>
    /// Interrupts the boss: it stops attack choice and the reset countdown, clears attack state,
    /// plays Hit1 and turns on hitMove. Update then pushes the boss against its xDirection for
    /// hitBackupTimer seconds.
    /// </summary>
    public void backHit()
    {
        boss2Movement.stopAttackChooseSystem = true;
        boss2Movement.timeTillReset = false;
        boss2Movement.timeTillResetTimer = boss2Movement.timeTillResetTimerSaver;
        animator.ResetTrigger("Attack2");
        animator.ResetTrigger("Attack3");
        animator.ResetTrigger("Attack4");
        animator.ResetTrigger("Attack1B");
        boss2Movement.stopRotating = true;
        boss2Movement.attack1Mode = false;
        boss2Movement.attack1Bomb = false;
        hitMove = true;
        animator.SetTrigger("Hit1");
        if(player.transform.eulerAngles.y == 0)
        {
            playerDirection = 1;
        }
        else
        {
            playerDirection = -1;
        }
    }

    void Update () {
        wtspoint = mainCamera.WorldToScreenPoint(new Vector2(transform.position.x,transform.position.y));
        // The bar moves only while the boss is alive, because death destroys its object.
        if (!dead)
        {
            hb2.position = new Vector2(wtspoint.x - 70, wtspoint.y + 50);
            hb2.localScale = new Vector2(curHealth * 0.01f, 1);
        }
        // For 0.5 seconds the boss smokes and its velocity is set to 4000 × deltaTime against
        // xDirection, about 67 units per second at 60 frames per second. Once breakMoveTimer2 has
        // also run out, the boss either enters break mode or, if dead, finishes dying.
        if (breakMove)
        {
            if (breakMoveTimer > 0)
            {
                boss2Movement.playSmoke();
                GetComponent<Rigidbody2D>().velocity = new Vector2(-boss2Movement.xDirection * 4000,0) * Time.deltaTime;
            }
            breakMoveTimer -= Time.deltaTime;
            if (breakMoveTimer <= 0 )
            {
                breakMoveTimer2 -= Time.deltaTime;
                if (breakMoveTimer2 <= 0)
                {
                    if (!dead)
                    {
                        hb2.GetComponent<Image>().sprite = resourcesHolder.hbRed;
                        boss2Movement.BreakModeMethod();
                        animator.SetTrigger("Scream");
                        animator.SetBool("BreakModeBool", true);
                        ResetAfterHit();
                        boss2Movement.UniversalStopMovement = false;
                        breakMoveTimer = 0.5f;
                        breakMoveTimer2 = 0.5f;
                        breakMove = false;
                    }
                    // Restores normal time speed, fades the boss and removes its movement
                    // component and this one, so no more updates run here.
                    if (dead)
                    {
                        gameManager.bossDied();
                        gameObject.layer = 0;
                        Time.timeScale = 1.7f;
                        spriteRenderer.color = new Color(1, 1, 1, 0.5f);
                        Destroy(boss2Movement, 0);
                        Destroy(this, 0);

                    }
                }
            }
        }
        // Knockback from backHit: velocity of 1000 × deltaTime against xDirection for 0.5 seconds,
        // after which ResetAfterHit returns control.
        if (hitMove)
        {
            
            GetComponent<Rigidbody2D>().velocity = new Vector2(-boss2Movement.xDirection * 1000, 0) * Time.deltaTime;
            hitBackupTimer -= Time.deltaTime;
            if (hitBackupTimer <= 0)
            {
                hitBackupTimer = 0.5f;
                hitMove = false;
                ResetAfterHit();
            }
        }
        if (!canGetHit)
        {
            canGetHitTimer -= Time.deltaTime;
            if (canGetHitTimer <= 0)
            {

                canGetHit = true;
                canGetHitTimer = canGetHitTimerSaver;
            }
        }
        // Shows the health bar one second after Start.
        if (lateStart)
        {
            lateStartTimer -= Time.deltaTime;
            if (lateStartTimer <= 0)
            {
                hbObject.GetComponent<Image>().enabled = true;
                lateStart = false;
                lateStartTimer = 1;
            }
        }
        // The first flash lasts 0.07 seconds from the field default; later flashes last 0.05.
        if (colorChange)
        {
            colorChangeTimer -= Time.deltaTime;
            if(colorChangeTimer <= 0)
            {
                colorChange = false;
                colorChangeTimer = 0.05f;
                spriteRenderer.color = new Color(1, 1, 1, 1);
            }
        }
    }
}
