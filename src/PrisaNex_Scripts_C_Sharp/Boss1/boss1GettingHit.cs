/*
 * Tracks the first boss's health and stagger, turning player hits into damage, knockback, combo
 * interruption, a timed break state and finally a slow-motion death. Damage is the entry point: it
 * reads the player's JM attack values, lowers curHealth, raises bossBreakLimit and starts the
 * combo and hit-cooldown timers. Update then runs every timer-driven reaction. Both it and the hit
 * handlers drive Boss1Movement through its UniversalStop flags and AnimationUniversalReset, and
 * set Animator parameters directly. The health bar is a UI Image found by name at Start, renamed
 * after this object and moved over the boss each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class boss1GettingHit : MonoBehaviour {
    public GameObject player;
    public JM jm;
    /// <summary>
    /// Per-hit cooldown gate: Damage clears it and Update sets it again after canGetHitTimerSaver
    /// seconds.
    /// </summary>
    public bool canGetHit;
    /// <summary>
    /// Damage needs this true as well as canGetHit; Dead clears it so no further hits land.
    /// </summary>
    public bool canGetHit2;
    public float colorChangeTimer = 0.05f;
    public float canGetHitTimer;
    public float canGetHitTimerSaver;
    public SpriteRenderer spriteRenderer;
    public bool colorChange;
    public Boss1Movement boss1Movement;
    public Animator animator;
    public bool moveBackHit1;
    public float playerDirection;
    public float moveBackHit1Timer = 0.5f;
    public bool breakApplyOnce = true;
    public int curHealth = 100;
    public int maxHealth = 100;
    /// <summary>
    /// Stagger meter: hits add to it, and reaching 40 while grounded puts the boss into the break
    /// state; it returns to 0 when the break times out.
    /// </summary>
    public int bossBreakLimit;
    /// <summary>
    /// Seconds a break lasts: 6 before BreakDownMode is set, 2 after; each hit during a break cuts
    /// it by 0.3 or 0.5.
    /// </summary>
    public float bossBreakLimitTimer;
    public GameObject hbObject;
    public Camera mainCamera;
    public Vector2 wtspoint;
    public RectTransform hb2;
    /// <summary>
    /// Set at the first break and never cleared in this class, shortening later break and combo
    /// windows.
    /// </summary>
    public bool BreakDownMode;
    public float comboBreakTimer = 1;
    public bool comboBreak;
    public float comboTimeLimitTimer = 3;
    /// <summary>
    /// While true, Damage ignores every hit; BreakCombo sets it.
    /// </summary>
    public bool comboBreakCantGetHit;
    public float comboTimeLimitTimerSaver;
    public bool slowMotionLastHit;
    public float slowMotionLastHitTimer = 1.6f;
    public bool dead;
    public Image hbRed;
    public GameObject flag;
    public GameManager gameManager;
    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;

    void Start ()
    {
        // References are looked up by tag and object name, so the scene needs a Player-tagged
        // object with a climbCollider child, an Events object, an hbRed image, an object named
        // Image and a Main Camera.
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").
        GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
        gameManager = GameObject.Find("Events").GetComponent<GameManager>();

        hbRed = GameObject.Find("hbRed").GetComponent<Image>();
        comboTimeLimitTimer = comboTimeLimitTimerSaver;
        spriteRenderer = GetComponent<SpriteRenderer>();
        player = GameObject.FindGameObjectWithTag("Player");
        jm = player.GetComponent<JM>();
        canGetHitTimer = canGetHitTimerSaver;
        boss1Movement = GetComponent<Boss1Movement>();
        animator = GetComponent<Animator>();
        // Takes the object currently named Image and renames it after this boss, so a later search
        // for Image will not return it again.
        hbObject = GameObject.Find("Image");
        hbObject.gameObject.name = this.transform.name;
        hb2 = hbObject.GetComponent<RectTransform>();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        hbObject.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Lets Boss1Movement choose its next action again and resets its animation state.
    /// </summary>
    public void AnimationIdleFixFreeze()
    {
        boss1Movement.UniversalStopChoosingSystem = false;
        boss1Movement.AnimationUniversalReset();
    }

    /// <summary>
    /// Closes a break cycle by re-arming the break setup through breakApplyOnce, clearing the
    /// stagger meter and resetting the break duration. The next break's one-time setup only runs
    /// after this has been called.
    /// </summary>
    public void AnimationBAttacksLoop()
    {
        if (!BreakDownMode)
            bossBreakLimitTimer = 6;
        else
            bossBreakLimitTimer = 2;
        breakApplyOnce = true;
        bossBreakLimit = 0;
        boss1Movement.UniversalStopChoosingSystem = false;
        boss1Movement.AnimationUniversalReset();

    }

    /// <summary>
    /// Interrupts a player combo that ran too long: it freezes boss movement and action choice,
    /// clears attack and hit animations, cancels any knockback and makes the boss immune through
    /// comboBreakCantGetHit.
    /// </summary>
    public void BreakCombo()
    {
        boss1Movement.UniversalStopMovement = true;
        boss1Movement.UniversalStopChoosingSystem = true;
        animator.SetBool("Attack3B", false);
        animator.SetBool("Attack2", false);
        animator.ResetTrigger("Attack3");
        animator.SetBool("Attack1", false);
        animator.ResetTrigger("Idle2");
        animator.SetBool("Hit1B", false);
        moveBackHit1 = false;
        moveBackHit1Timer = 0.5f;
        boss1Movement.BreakCombo();
        comboBreakCantGetHit = true;
    }

    /// <summary>
    /// Starts the death sequence, which Damage calls once when health reaches 0 or below. It knocks
    /// the boss away from the player, disables Boss1Movement, slows time to 0.3 and hides the
    /// health bar; Update finishes the sequence.
    /// </summary>
    public void Dead()
    {
        canGetHit2 = false;
        boss1Movement.AnimationUniversalReset();
        moveBackHit1 = true;
        boss1Movement.UniversalStopMovement = true;
        boss1Movement.UniversalStopChoosingSystem = true;
        animator.SetBool("Attack3B", false);
        animator.SetBool("Attack2", false);
        animator.SetBool("Attack1", false);
        animator.ResetTrigger("Idle2");
        animator.SetBool("Hit1B", true);
        // A player y rotation of exactly 0 pushes the boss along +x, and any other value along -x.
        if (player.transform.eulerAngles.y == 0)
        {
            playerDirection = 1;
        }
        else
        {
            playerDirection = -1;
        }
        boss1Movement.enabled = false;
        animator.SetBool("BreakMode", true);
        dead = true;
        slowMotionLastHit = true;
        Time.timeScale = 0.3f;
        boss1Movement.smoke.maxParticles = Random.Range(6, 9);
        boss1Movement.smoke.Play();
        CameraMovement.bossMode = false;
        hb2.GetComponent<Image>().enabled = false;
    }

    void Update ()
    {
        // Time.deltaTime is scaled, so at 0.3 time scale the 1.6-second timer lasts about 1.6 /
        // 0.3 ≈ 5.3 real seconds. After that the boss fades, the manager is told and this
        // component disables itself.
        if (slowMotionLastHit)
        {
            slowMotionLastHitTimer -= Time.deltaTime;
            if (slowMotionLastHitTimer <= 0)
            {
                spriteRenderer.color = new Color(1, 1, 1, 0.5f);
                gameManager.bossDied();
                Time.timeScale = 1.7f;
                slowMotionLastHit = false;
                slowMotionLastHitTimer = 1;
                this.enabled = false;
            }
        }
        // The bar sits 70 pixels left of and 45 pixels above the boss's screen position, and its
        // width follows health: 100 health gives scale 1, and 35 gives 0.35.
        wtspoint = mainCamera.WorldToScreenPoint(new Vector2(transform.position.x,transform.position.y));
        hb2.position = new Vector2(wtspoint.x - 70, wtspoint.y + 45);

        hb2.localScale = new Vector2(curHealth * 0.01f, 1);
        // Every hit resets comboBreakTimer to 1, so a combo ends after a second with no hits. Hits
        // do not reset comboTimeLimitTimer, so with the saver at 3, hitting every half second runs
        // it out after 3 seconds and BreakCombo fires. Tracking pauses while the boss is broken.
        if (comboBreak && bossBreakLimit < 40)
        {
            comboBreakTimer -= Time.deltaTime;
            comboTimeLimitTimer -= Time.deltaTime;
            if (comboBreakTimer <= 0)
            {
                comboBreakTimer = 1;

                if (!BreakDownMode)
                    comboTimeLimitTimer = comboTimeLimitTimerSaver;
                else
                    comboTimeLimitTimer = 1;
                comboBreak = false;
            }
            if (comboTimeLimitTimer <= 0)
            {
                comboBreakTimer = 1;
                if (!BreakDownMode)
                    comboTimeLimitTimer = comboTimeLimitTimerSaver;
                else
                    comboTimeLimitTimer = 1;
                BreakCombo();
                comboBreak = false;
            }


        }
        // The break state is entered only once bossBreakLimit reaches 40 and the boss is grounded.
        if (bossBreakLimit >= 40 && boss1Movement.grounded)
        {
            // One-time setup per break, blocked by breakApplyOnce until AnimationBAttacksLoop
            // re-arms it.
            if (breakApplyOnce)
            {
                animator.SetBool("Attack1", false);
                animator.SetBool("Attack2", false);
                animator.SetBool("Attack3B", false);
                GetComponent<Rigidbody2D>().AddForce(transform.TransformDirection(-Vector2.up) * 10000);
                gameObject.layer = 22;
                boss1Movement.attack1Mode = false;
                comboBreak = false;
                comboBreakTimer = 1;
                // BreakDownMode is still false here on the first break, so that break uses the
                // saver value for the combo window; after it, the window is 1.
                if (!BreakDownMode)
                    comboTimeLimitTimer = comboTimeLimitTimerSaver;

                else
                    comboTimeLimitTimer = 1;
                BreakDownMode = true;

                boss1Movement.AnimationUniversalReset();
                moveBackHit1 = true;
                moveBackHit1Timer = 0.5f;
                boss1Movement.UniversalStopMovement = true;
                boss1Movement.UniversalStopChoosingSystem = true;
                animator.SetBool("Hit1B", true);
                if (player.transform.eulerAngles.y == 0)
                {
                    playerDirection = 1;
                }
                else
                {
                    playerDirection = -1;
                }
                GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
                breakApplyOnce = false;
            }
            // These flags are reapplied every frame of the break so Boss1Movement cannot resume on
            // its own.
            boss1Movement.stopRotating = true;
            boss1Movement.UniversalStopChoosingSystem = true;
            boss1Movement.UniversalStopMovement = true;
            bossBreakLimitTimer -= Time.deltaTime;
            // When the break runs out, the bar takes hbRed's sprite and the meter resets, which
            // ends this block. BreakMode stays on if the boss is dead.
            if (bossBreakLimitTimer <= 0)
            {
                hbObject.GetComponent<Image>().sprite = hbRed.sprite;
                if (!BreakDownMode)
                    bossBreakLimitTimer = 6;
                else
                    bossBreakLimitTimer = 2;
                bossBreakLimit = 0;
                if (!dead)
                {
                    animator.SetBool("BreakMode", false);
                }
            }
        }
        

        // Knockback adds 300 × playerDirection to x velocity per second (200 while broken) for 0.5
        // seconds, about 150 in total at normal strength.
        if (moveBackHit1)
        {
            if (bossBreakLimit < 40)
                GetComponent<Rigidbody2D>().velocity += new Vector2(300 * playerDirection, -1) * Time.deltaTime;
            if (bossBreakLimit >= 40)
                GetComponent<Rigidbody2D>().velocity += new Vector2(200*playerDirection, -1) * Time.deltaTime;
            moveBackHit1Timer -= Time.deltaTime;
            if (moveBackHit1Timer <= 0)
            {
                moveBackHit1Timer = 0.5f;
                moveBackHit1 = false;
                animator.SetBool("Hit1B", false);
                // Outside a break the boss returns to idle and may choose actions again; inside
                // one it smokes and switches to the break animation instead.
                if (bossBreakLimit < 40)
                {
                    animator.SetTrigger("Idle2");
                    boss1Movement.UniversalStopChoosingSystem = false;
                    boss1Movement.AnimationUniversalReset();
                }
                if(bossBreakLimit >= 40)
                {
                    boss1Movement.smoke.maxParticles = Random.Range(6, 9);
                    boss1Movement.smoke.Play();
                    if (!dead)
                    {
                        animator.SetBool("BreakMode", true);
                    }
                }
            }
        }
        
        if (!canGetHit)
        {
            canGetHitTimer -= Time.deltaTime;
            if (canGetHitTimer <= 0)
            {
                canGetHitTimer = canGetHitTimerSaver;
                canGetHit = true;
            }
        }
        // Ends the half-transparent hit flash after 0.05 seconds.
        if (colorChange) {
            colorChangeTimer -= Time.deltaTime;
            if(colorChangeTimer <= 0)
            {
                colorChange = false;
                colorChangeTimer = 0.05f;
                spriteRenderer.color = new Color(1, 1, 1, 1);
            }
        }
    }

    void ChangeColorHit()
    {
        spriteRenderer.color = new Color(1, 1, 1, 0.5f);
        colorChange = true;
    }

    /// <summary>
    /// Applies one player hit. The four attack checks are separate ifs, so one call applies every
    /// block whose JM value matches. Integer Random.Range excludes its upper bound, so Range(1, 4)
    /// adds 1 to 3 to the meter.
    /// </summary>
    public void Damage()
    {
        if (canGetHit && canGetHit2 && !comboBreakCantGetHit)
        {
            playerAudioSource.pitch = Random.Range(0.8f, 1.2f);
            playerAudioSource.clip = playerSounds.playrAudios[3];
            playerAudioSource.Play();
            if (jm.attackValue == 1 || jm.jumpAttackValue == 1)
            {
                comboBreak = true;
                comboBreakTimer = 1;
                curHealth -= Random.Range(1, 2);
                ChangeColorHit();
                canGetHit = false;
                bossBreakLimit += Random.Range(1, 4);
                if (bossBreakLimit >= 40)
                {
                    bossBreakLimitTimer -= 0.3f;
                }
            }
            if (jm.attackValue == 2)
            {
                comboBreak = true;
                comboBreakTimer = 1;
                curHealth -= Random.Range(1, 2);
                ChangeColorHit();
                canGetHit = false;
                bossBreakLimit += Random.Range(1, 4);
                if (bossBreakLimit >= 40)
                {
                    bossBreakLimitTimer -= 0.3f;
                }
            }
            // The third ground attack does 4 to 7 damage and knocks the boss back only during
            // attack2Mode or attack3Mode.
            if (jm.attackValue == 3)
            {
                comboBreak = true;
                comboBreakTimer = 1;
                curHealth -= Random.Range(4, 8);
                bossBreakLimit += Random.Range(2, 4);
                if (boss1Movement.attack2Mode || boss1Movement.attack3Mode)
                {
                    boss1Movement.AnimationUniversalReset();
                    moveBackHit1 = true;
                    boss1Movement.UniversalStopMovement = true;
                    boss1Movement.UniversalStopChoosingSystem = true;
                    animator.SetBool("Attack3B", false);
                    animator.SetBool("Attack2", false);
                    animator.SetBool("Attack1", false);
                    animator.ResetTrigger("Idle2");
                    animator.SetBool("Hit1B", true);
                    if (player.transform.eulerAngles.y == 0)
                    {
                        playerDirection = 1;
                    }
                    else
                    {
                        playerDirection = -1;
                    }
                }
                ChangeColorHit();
                canGetHit = false;
                if (bossBreakLimit >= 40)
                    bossBreakLimitTimer -= 0.5f;

            }
            // The break check comes before the meter is raised, so the hit that first reaches 40
            // does not shorten that break.
            if(jm.jumpAttackValue == 2)
            {
                comboBreak = true;
                comboBreakTimer = 1;
                curHealth -= Random.Range(4, 6);
                if (bossBreakLimit >= 40)
                    bossBreakLimitTimer -= 0.5f;
                bossBreakLimit += Random.Range(4, 8);
                    ChangeColorHit();
                canGetHit = false;


            }
        }
        // This check runs even when the hit was blocked; the dead flag keeps Dead from running
        // twice.
        if (curHealth <= 0 && !dead)
        {
            Dead();
            dead = true;
        }
    }

    

}
