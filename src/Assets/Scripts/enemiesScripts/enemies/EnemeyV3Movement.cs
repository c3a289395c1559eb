/*
 * Drives a melee enemy that walks toward the player and picks between two attacks. Each frame it
 * casts for ground below and ahead and faces the player unless stopRotating is set. It walks while
 * the player is between 15 and 150 units away with ground ahead, and closer than 15 it randomly
 * starts Attack4Ready or Attack3. Animation events call the Animation* methods and Attack4Bomb to
 * start casts, lunges and jumps, and UniversalResetAttacks returns it to walking.
 * Enemy1V3GettingHit also writes these flags directly when the enemy is hit.
 */
using UnityEngine;

public class EnemeyV3Movement : MonoBehaviour {

    public GameObject player;
    public PlayerGettingHit playerGettingHit;
    public float distance;
    public float speed = 10f;
    public bool attack1Mode;
    public bool attack2Mode;
    /// <summary>
    /// True from the moment an attack is chosen until UniversalResetAttacks or a hit clears it.
    /// While true, no new attack is chosen and no walking happens.
    /// </summary>
    public bool stopChoosingSystem;
    public float randomRange1;
    public Animator animator;
    /// <summary>
    /// +1 when the y rotation is 0 (facing right) and -1 otherwise. Lunges, jumps and knockback are
    /// scaled by it.
    /// </summary>
    public float xDirection;
    public bool stopRotating;
    public bool canWalk = true;
    public Transform walkGuideCast;
    public Transform attack4GuideCast;
    public Transform walkGuideLine;
    public Transform attack4GuideCastEnd;
    public LayerMask groundMask;
    public bool groundIsFront;
    public bool groundIsFrontFar;
    public Vector2 startPoint;
    public bool moveForward;
    public float moveForwardStrength;
    public float moveForwardTimer = 0.5f;
    /// <summary>
    /// Base lunge speed: Start copies it into moveForwardStrength, and every lunge end or reset
    /// restores it.
    /// </summary>
    public float moveForwardStrengthSaver;
    public bool grounded;
    public Transform groundStart;
    public Transform groundLimit;
    public float boxX = 1f;
    public float boxY = 0.1f;
    public float groundCastRange = 1f;
    public JM jm;
    public CameraMovement cameraO;
    public bool canPlayGroundHit;
    public bool groundHitApply;
    public float jumpStrength = 10000f;
    public float sideStrength = 1000f;
    public float canPlayGroundHitLatencyTimer = 0.1f;
    public bool cast;
    public bool attack4Cast;
    public Transform attack4CastStart;
    public LayerMask playerMask;
    public float attack4Range = 5f;
    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;

    // Use this for initialization
    void Start()
    {
        // Enemy sounds play through the audio source on the player's climbCollider child.
        playerAudioSource = GameObject.FindGameObjectWithTag("Player").transform.FindChild("climbCollider").GetComponent<AudioSource>();
        playerSounds = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerSounds>();
        moveForwardStrength = moveForwardStrengthSaver;
        player = GameObject.FindGameObjectWithTag("Player");
        playerGettingHit = player.GetComponent<PlayerGettingHit>();
        animator = GetComponent<Animator>();
        walkGuideCast = transform.FindChild("walkGuideCast");
        walkGuideLine = transform.FindChild("walkGuideLine");
        groundStart = transform.FindChild("groundStart");
        groundLimit = transform.FindChild("groundLimit");
        cameraO = GameObject.Find("Main Camera").GetComponent<CameraMovement>();
        jm = player.GetComponent<JM>();
        attack4GuideCast = transform.FindChild("attack4GuideCast");
        attack4GuideCastEnd = transform.FindChild("attack4GuideCastEnd");
        startPoint = this.transform.position;
        attack4CastStart = transform.FindChild("attack4CastStart");
    }
    public void ResetTriggers()
    {
        animator.ResetTrigger("Attack4");
        animator.ResetTrigger("Attack3");
    }
    /// <summary>
    /// Plays clip 10 at a random pitch from 1 to 1.7 and locks facing for the rest of the attack.
    /// </summary>
    public void AnimationstopRotating()
    {
        playerAudioSource.pitch = Random.Range(1f, 1.7f);
        playerAudioSource.clip = playerSounds.playrAudios[10];
        playerAudioSource.Play();
        stopRotating = true;
    }
    public void AnimationMoveForward()
    {
        moveForward = true;
    }
    public void UniversalResetAttacks()
    {
        canWalk = true;
          cast = false;
        stopRotating = false;
        stopChoosingSystem = false;
         attack1Mode = false;
        attack2Mode = false;
        moveForward = false;
        moveForwardTimer = 1f;
        moveForwardStrength = moveForwardStrengthSaver;

    }
    /// <summary>
    /// Launches the jump attack along the facing and arms the landing hit. Update waits 0.1 s
    /// before setting groundHitApply, so the ground under the enemy at takeoff cannot trigger the
    /// landing at once.
    /// </summary>
    public void AnimationAttack3Jump()
    {
        stopRotating = true;
        rigidbody2D.velocity = new Vector2(xDirection*sideStrength, jumpStrength);
        canPlayGroundHit = true;
    }
    /// <summary>
    /// Landing impact: it hurts the player only if the player is grounded and within 18 units. It
    /// nudges the camera down 0.6 and ends the attack.
    /// </summary>
    public void Attack4Bomb()
    {
        playerAudioSource.pitch = Random.Range(1f, 1.7f);
        playerAudioSource.clip = playerSounds.playrAudios[7];
        playerAudioSource.Play();
        if (jm.grounded && distance <= 18)
        {
            playerGettingHit.Damage(1, transform, 100,false);
            
        }
        cameraO.transform.position = new Vector3(cameraO.transform.position.x, cameraO.transform.position.y - .6f, cameraO.transform.position.z);
        UniversalResetAttacks();
    }
    public void AnimationCastTrue()
    {
        cast = true;
    }
    public void AnimationCastFalse()
    {
        cast = false;
    }
	// Update is called once per frame
	void Update () {
        if (cast)
        {

            // A 0.1 by 0.1 box is cast forward along the facing for attack4Range on the player
            // layer. The first hit deals 3 and clears cast, so each cast window hits at most once.
            attack4Cast = Physics2D.BoxCast(new Vector2(attack4CastStart.position.x, attack4CastStart.position.y), new Vector2(.1f, .1f), 0, transform.TransformDirection(Vector2.right), attack4Range, playerMask);
            if (attack4Cast)
            {
                playerGettingHit.Damage(3, transform, 100, false);
                cast = false;
            }
        }
        if( canPlayGroundHit )
        {
            canPlayGroundHitLatencyTimer -= Time.deltaTime;
            if( canPlayGroundHitLatencyTimer <= 0)
            {
                groundHitApply = true;
                canPlayGroundHitLatencyTimer = 0.1f;
                canPlayGroundHit = false;
            }
        }
        // grounded is updated only below, so this landing check uses the previous frame's value.
        if( grounded )
        {
            if( groundHitApply )
            {
                animator.SetTrigger("Walk");
                Attack4Bomb();
                groundHitApply = false;
            }
        }

        grounded = Physics2D.BoxCast( new Vector2(groundStart.position.x, groundStart.position.y), new Vector2(boxX, boxY), 0, -Vector2.up,groundCastRange, groundMask);
        animator.SetBool("Grounded", grounded);
        if(moveForward)
        {
            // The lunge speed moves toward zero by 150 units/s; for example, from 100 it is 25
            // after 0.5 s. Once it crosses zero the else branch pushes it back, so it hovers near
            // zero until the timer ends the lunge.
            if (groundIsFront)
            {
                transform.position += new Vector3(moveForwardStrength * xDirection, 0, 0) * Time.deltaTime;
                if (moveForwardStrength > 0)
                {
                    moveForwardStrength -= 150 * Time.deltaTime;
                }
                else
                {
                    moveForwardStrength += 150 * Time.deltaTime;
                }
                 moveForwardTimer -= Time.deltaTime;
                if (moveForwardTimer <= 0)
                {
                    moveForwardStrength = moveForwardStrengthSaver;
                    moveForwardTimer = 1f;
                    moveForward = false;
                }
            }
        }
        // With no ground ahead, horizontal velocity is zeroed and any lunge is cancelled, so the
        // enemy stops at ledges.
        if( !groundIsFront )
        {
            rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
            moveForward = false;
            moveForwardTimer =1f;
            moveForwardStrength = moveForwardStrengthSaver;

        }
        distance = Vector2.Distance(transform.position, player.transform.position);
        groundIsFront = Physics2D.Linecast(walkGuideCast.position, walkGuideLine.position, groundMask);
        groundIsFrontFar = Physics2D.Linecast(attack4GuideCast.position, attack4GuideCastEnd.position, groundMask);
        // Walking needs the player strictly between 15 and 150 units away and ground ahead. At
        // exactly 15 the enemy neither walks nor attacks.
        if (distance > 15 && distance < 150)
        {
            if (groundIsFront)
            {
                canWalk = true;
            }
            else
            {
                canWalk = false;
            }
        }
        else
        {
            canWalk = false;
        }
        if ( distance < 15 &&  !stopChoosingSystem)
        {
            // The integer form of Random.Range excludes the maximum, so the result is 0 or 1. Case
            // 1 uses the jump attack only when the far cast finds ground to land on and otherwise
            // falls back to the same attack as case 0.
            randomRange1 = Random.Range(0, 2);
            if (randomRange1 == 0)
            {
                ResetTriggers();
                attack1Mode = true;
                animator.SetTrigger("Attack4Ready");
                stopChoosingSystem = true;


            }
            if (randomRange1 == 1)
            {
                if (groundIsFrontFar)
                {
                    ResetTriggers();
                    attack2Mode = true;
                    animator.SetTrigger("Attack3");
                    stopChoosingSystem = true;

                }
                else
                {
                    ResetTriggers();
                     attack1Mode = true;
                    animator.SetTrigger("Attack4Ready");

                    stopChoosingSystem = true;
                }
            }
        }
        // Exact comparison works because facing is only ever set to 0 or 180 below.
        if (transform.eulerAngles.y == 0)
        {
            xDirection = 1;
        }
        else
        {
            xDirection = -1;
        }
        if (player.transform.position.x > transform.position.x)
        {
            if (!stopRotating)
            {
                transform.eulerAngles = new Vector2(0, 0);
            }
            

        }
        else
        {
            if (!stopRotating)
            {
            transform.eulerAngles = new Vector2(0, 180);
            }
        }

        if (canWalk && !stopChoosingSystem && distance < 150)
        {
            transform.position += new Vector3(speed * xDirection, 0, 0) * Time.deltaTime;
        }
	}
}
