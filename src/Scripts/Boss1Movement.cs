/*
 * Chooses and runs the boss's attacks, and exposes Animation* methods that open and close attack
 * phases. Update picks by distance. Under 12 units it starts attack 3. Between 12 and 50 it arms a
 * short delay, after which attack 2 (a dash with a box cast) or attack 1 (jump mode) is picked at
 * random. Beyond 50 it walks toward the player. UniversalStopChoosingSystem locks in a choice
 * until AnimationUniversalReset clears it, and UniversalStopMovement also blocks new choices.
 * While castAttack is on, a BoxCast in the facing direction damages the player, and the damage is
 * limited per attack mode. The methods read and write fields on boss1GettingHit, and BreakCombo
 * forces attack 2.
 */
using UnityEngine;


public class Boss1Movement : MonoBehaviour {

    public GameObject player;

    public float distance;
    public Animator animator;

    public Vector3 velocity;  
    public float direction;
    
    public float x;
    
    public bool moveForwardAttack;
    public float moveForwardAttackTimer = 0.2f;
    
    public bool UniversalStopChoosingSystem;
    
    public bool attack3Mode;
    public bool stopRotating;
    public bool attack2Mode;
    public bool stopDetectingDirections;
    public int randomAttack21;
    public float speed = 1;
    public bool applyForceOnce = true;

    public bool attack1Mode;
    public float jumpStrength;
    public float forwardStrength;
    public GameObject groundLimit;
    public bool grounded;
    public LayerMask layerMask;

    public bool UniversalStopMovement;

    public LayerMask layerMaskPlayer;

    public Vector3 attackSide;
    
    public float boxX;
    public float boxY;
    public Transform startCast;
    public float castDistance;

    public PlayerGettingHit playerGettingHit;

    public bool castAttack;

    public ParticleSystem smoke;

    /// <summary>
    /// Holds the result of the latest BoxCast made during a cast window.
    /// </summary>
    RaycastHit2D hit;

    public GameObject cameraO;

    public boss1GettingHit bossGettingHit;

  public float attack2n1LatencyTimer = 0.5f;
    public bool attack2n1Latency;

    public BoxCollider2D getHitCollider;

    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;

    void Start () {
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();

        bossGettingHit = GetComponent<boss1GettingHit>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerGettingHit = player.GetComponent<PlayerGettingHit>();
        animator = GetComponent<Animator>();
        groundLimit = transform.FindChild("groundLimit").gameObject;
        startCast = transform.FindChild("startCast");
        
        smoke = transform.FindChild("smoke").GetComponent<ParticleSystem>();
        cameraO = GameObject.Find("Main Camera");
        
        getHitCollider = transform.FindChild("getHit").GetComponent<BoxCollider2D>();
    }
    /// <summary>
    /// Acts only while bossBreakLimit is below 40. It restores layer 21 and the solid hit collider
    /// that attack 1 changed, allows hits again, puffs smoke, dips the camera 0.6, and hurts a
    /// grounded player within 13 units.
    /// </summary>
    public void AnimationBossGHD()
    {
        playerAudioSource.pitch = Random.Range(0.8f, 1f);
        playerAudioSource.clip = playerSounds.playrAudios[8];
        playerAudioSource.Play();


        if (bossGettingHit.bossBreakLimit < 40)
        {
            gameObject.layer = 21;
            getHitCollider.isTrigger = false;
            bossGettingHit.canGetHit2 = true;
            // The int overload makes this 6, 7 or 8.
            smoke.maxParticles = Random.Range(6, 9);
            smoke.Play();
            cameraO.transform.position = new Vector3(cameraO.transform.position.x, cameraO.transform.position.y - 0.6f, cameraO.transform.position.z);

            if (distance < 13 && playerGettingHit.jm.grounded)
            {
                playerGettingHit.Damage(1, transform, 100, false);
            }

        }
    }

    public void AnimationMoveForwardTrue()
    {
        moveForwardAttack = true;
    }
    /// <summary>
    /// Clears every mode flag and its animator bool, stops the rigidbody and unlocks choosing. It
    /// also undoes attack 1's layer 22 and trigger collider. The next attack-2-or-1 delay is 0.5 s
    /// normally and 0.001 s in BreakDownMode, so in that mode the next pick is almost immediate.
    /// </summary>
    public void AnimationUniversalReset()
    {
        bossGettingHit.comboBreakCantGetHit = false;
        gameObject.layer = 21;       
        getHitCollider.isTrigger = false;
        bossGettingHit.canGetHit2 = true;


        attack1Mode = false;
        animator.SetBool("Attack1",attack1Mode);
        castAttack = false;
    
        stopRotating = false;
        stopDetectingDirections = false;

        UniversalStopChoosingSystem = false;
        attack2Mode = false;
        animator.SetBool("Attack2", attack2Mode);
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        UniversalStopMovement = false;
        attack3Mode = false;
        animator.SetBool("Attack3B", attack3Mode);
        attack2n1Latency = false;
        if(bossGettingHit.BreakDownMode == false)
        {       
            attack2n1LatencyTimer = 0.5f;
        }
        else
        {
            attack2n1LatencyTimer = 0.001f;
        }
      

    }
    /// <summary>
    /// Resets only the animator and applyForceOnce, not the script's mode flags. Update calls it
    /// every frame while UniversalStopMovement is set and bossBreakLimit is under 40.
    /// </summary>
    public void UniversalResetTriggers()
    {
        applyForceOnce = true;
        animator.ResetTrigger("Idle");
        animator.SetBool("Attack3B", false);
        animator.ResetTrigger("Attack3");
        animator.SetBool("Attack2", false);   
        animator.SetBool("Attack1", false);
    }
    public void AnimationAttack3Mode()
    {
        attack3Mode = true;    
        animator.SetBool("Attack3B", attack3Mode);
       
    }
    /// <summary>
    /// x is -1, 0 or 1 here, so -x * forwardStrength pushes toward the player, e.g. player to the
    /// right gives x -1 and a rightward force.
    /// </summary>
    public void AnimationAttack1()
    {
     
        GetComponent<Rigidbody2D>().AddForce(transform.TransformDirection(Vector2.up) * jumpStrength); 
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-x * forwardStrength, 0));

        playerAudioSource.pitch = Random.Range(0.7f, 0.9f);
        playerAudioSource.clip = playerSounds.playrAudios[0];
        playerAudioSource.Play();
    }
    
    /// <summary>
    /// Opening or closing a cast window re-arms applyForceOnce, so attack 2 can hit once per
    /// window.
    /// </summary>
    public void AnimationAttackCastTrue()
    {
        castAttack = true;
        applyForceOnce = true;
    }
    public void AnimationAttackCastFalse()
    {
        castAttack = false;
        applyForceOnce = true;
    }
    /// <summary>
    /// Freezes both x and facing so the coming attack keeps its direction even if the player
    /// crosses over.
    /// </summary>
    public void AnimationStopDetectingAndRotating()
    {
        stopDetectingDirections = true;
        stopRotating = true;
        playerAudioSource.pitch = Random.Range(0.9f, 1.7f);
        playerAudioSource.clip = playerSounds.playrAudios[5];
        playerAudioSource.Play();
    }

    /// <summary>
    /// Starts from a full reset, then sets up attack 2 as the latency branch does but with a taller
    /// box (4 instead of 3.5) and no sound, and locks choosing.
    /// </summary>
    public void BreakCombo()
    {
        AnimationUniversalReset();
        castDistance = 6;
            boxY = 4;
            attack3Mode = false;
            animator.SetBool("Attack3B", attack3Mode);
            attack1Mode = false;
            animator.SetBool("Attack1", attack1Mode);
            stopDetectingDirections = true;
            attack2Mode = true;
            stopRotating = true;
            animator.SetBool("Attack2", attack2Mode);

            UniversalStopChoosingSystem = true;
    }
    
    void Update () {

        // Forces Idle every frame for as long as both conditions hold.
        if (UniversalStopMovement == true && bossGettingHit.bossBreakLimit < 40)
        {
            animator.SetTrigger("Idle");

            UniversalResetTriggers();
        }
        
        if (castAttack == true )
        {
            // Sweeps a boxX by boxY box from startCast along attackSide for castDistance units,
            // against the player layer only.
            hit = Physics2D.BoxCast(startCast.position, new Vector2(boxX,boxY), 0f, attackSide, castDistance, layerMaskPlayer.value);

            if (hit.collider != null)
            {
                


                // Clearing attack3Mode makes attack 3 deal its 1 damage at most once. The animator
                // bool stays set until a reset.
                if (attack3Mode == true)
                {
                    playerGettingHit.Damage(1, transform, 100, false);
                    attack3Mode = false;
                }
              

                // Attack 2 deals 3 damage once per cast window, because applyForceOnce is re-armed
                // only by the cast and reset methods.
                if (attack2Mode == true && applyForceOnce == true)
                {
                    playerGettingHit.Damage(3, transform, 100, false);
                    applyForceOnce = false;
                }
                
            }
            
        }
        
       

        // Facing is only ever set to 0 or 180 degrees, so y == 0 means the boss faces right.
        if (transform.eulerAngles.y == 0)
        {
            attackSide = Vector2.right;
        }
        else
        {
            attackSide = -Vector2.right;
        }

        grounded = Physics2D.Linecast(transform.position, groundLimit.transform.position, layerMask);

        animator.SetBool("Grounded", grounded);
        animator.SetFloat("Distance", distance);
        animator.SetBool("UniversalStopChoosing", UniversalStopChoosingSystem);

        if (stopDetectingDirections == false)
        {
            // This is the raw horizontal gap, e.g. boss at 10 and player at 4 gives 6. The branch
            // below turns it into 1.
            x = transform.position.x - player.transform.position.x;
            
        }    
        if (attack2Mode == true)
        {
            // Dashes at 50 units/s toward the player, using the -x frozen when attack 2 began.
            transform.position += new Vector3(50 * -x, 0) * Time.deltaTime;
        }
        if (x > 0)
        {
            if (stopDetectingDirections == false){
                x = 1;
            }
            if (stopRotating == false)
            {
                transform.eulerAngles = new Vector2(0, 180);
            }
            
        }
        if (x < 0)
        {
            if (stopDetectingDirections == false)
            {
                x = -1;
            }
              
            if (stopRotating == false)
            {
                transform.eulerAngles = new Vector2(0, 0);
            }
        }
        // direction follows facing (180 degrees gives -1) and sets the walk direction used beyond
        // 50 units.
        if (transform.eulerAngles.y > 0)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }
        velocity = GetComponent<Rigidbody2D>().velocity;
        // For 0.2 s the horizontal velocity is forced to 100 toward the player while vertical
        // velocity is kept, then the boss stops and its facing is unlocked.
        if (moveForwardAttack == true)
        {
            stopRotating = true;
            GetComponent<Rigidbody2D>().velocity = new Vector2(100 * -x, GetComponent<Rigidbody2D>().velocity.y);
            moveForwardAttackTimer -= Time.deltaTime;

            if (moveForwardAttackTimer <= 0)
            {
                stopRotating = false;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                moveForwardAttack = false;
                moveForwardAttackTimer = 0.2f;
            }
        }

        distance = Vector2.Distance(transform.position, player.transform.position);

        // Close range picks attack 3 with a longer, taller cast box (8 by 5.5).
        if(distance < 12)
        {
            if(UniversalStopChoosingSystem == false && UniversalStopMovement == false)
            {
                castDistance = 8;
                boxY = 5.5f;
                attack3Mode = true;
                animator.SetBool("Attack3B", attack3Mode);
                UniversalStopChoosingSystem = true;
                animator.SetTrigger("Attack3");
            }
        }



        // Both bounds are exclusive, so a distance of exactly 12 or 50 starts nothing.
        if (distance < 50 && distance > 12)
        {
            if (UniversalStopChoosingSystem == false && UniversalStopMovement == false)
            {
                // Only arms the delay; the actual choice between attacks 2 and 1 is made once
                // attack2n1LatencyTimer runs out.
                attack2n1Latency = true;
                UniversalStopChoosingSystem = true;
                attack2Mode = false;
                animator.SetBool("Attack2", attack2Mode);
                attack3Mode = false;
                animator.SetBool("Attack3B", attack3Mode);
            }
        }

        if (distance > 50 )
        {
            if (UniversalStopChoosingSystem == false && UniversalStopMovement == false)
            {
                // Walking is skipped while a choice is locked or movement is stopped.
                transform.position += new Vector3(direction * speed * Time.deltaTime, 0,0);
            }
        }

       
        if (attack2n1Latency == true)
        {
            attack2n1LatencyTimer -= Time.deltaTime;
            if (attack2n1LatencyTimer <= 0)
            {
                // The int overload returns 0 or 1 with equal chance.
                randomAttack21 = Random.Range(0, 2);
                if (randomAttack21 == 0)
                {
                    // Attack 2 freezes direction and facing so the dash in Update keeps its
                    // heading.
                    attack1Mode = false;
                    animator.SetBool("Attack1", attack1Mode);
                    castDistance = 6;
                    boxY = 3.5f;
                    stopDetectingDirections = true;
                    attack2Mode = true;
                    playerAudioSource.pitch = 1;
                    playerAudioSource.clip = playerSounds.playrAudios[13];
                    playerAudioSource.Play();
                    stopRotating = true;
                    animator.SetBool("Attack2", attack2Mode);

                    UniversalStopChoosingSystem = true;
                }
                if (randomAttack21 == 1)
                {
                    // Attack 1 switches to layer 22 and makes the hit collider a trigger;
                    // AnimationUniversalReset or AnimationBossGHD switch them back.
                    attack2Mode = false;
                    animator.SetBool("Attack2", attack2Mode);
                    animator.ResetTrigger("Idle");
                    getHitCollider.isTrigger = true;
                    gameObject.layer = 22;
                    attack1Mode = true;
                    animator.SetBool("Attack1", attack1Mode);
                    UniversalStopChoosingSystem = true;
                }
                
                // Re-armed here as well as in AnimationUniversalReset, using the same 0.5 s or
                // 0.001 s rule.
                if(bossGettingHit.BreakDownMode == false)
                {
                    attack2n1LatencyTimer = 0.5f;
                }
                else
                {

                    attack2n1LatencyTimer = 0.001f;

                }
                attack2n1Latency = false;
            }
        }

    }
}
