/*
 * Runs a 2D player character each frame. It reads keyboard keys, cross-platform axes and on-screen
 * button flags, and turns them into facing, walking, dashing, ground and air jumps, wall and rope
 * jumps, and two attack combos, mirroring that state into Animator parameters and triggers. Update
 * handles input, countdown timers, the ground box cast, the nearest-enemy search and the damage
 * box cast; FixedUpdate moves the transform for walking, dashing and the push after a dash jump.
 * The public Animation*, AnimationMethodJump and SoundGroundHit methods have no caller in this
 * class apart from AnimationJumpAttackReset, so they are entry points; AnimationMethodJump applies
 * the jump force after Update has only fired "JumpTrigger". State is shared with the climb and
 * ropeMode children, every slide object, PlayerGettingHit and CameraMovement.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;


/// <summary>
/// Start needs an AudioSource, PlayerSounds, Animator, PlayerGettingHit and Rigidbody2D on this
/// object, children named "attackCastStart" and "ground2Start", climb and ropeMode components in
/// children, and scene objects "Main Camera" (with CameraMovement) and "attackRayEnd".
/// </summary>
public class JM : MonoBehaviour {

    /// <summary>
    /// Current walking speed. FixedUpdate copies pSpeed2 into it while a horizontal axis is held
    /// and zeroes it when the axis is 0; on landing it picks "pGroundHit2" when above 0 and
    /// "pGroundHit" when exactly 0.
    /// </summary>
    public float pSpeed;
    /// <summary>
    /// Speed used for walking. Every ground attack and stopMovingFast force it to 5, and while
    /// grounded without stopMovingFast it is restored from pSpeed2Saver each frame.
    /// </summary>
    public float pSpeed2 = 1;
    /// <summary>
    /// Normal walking speed. Start copies pSpeed2 into it, but each airborne, non-hanging frame
    /// overwrites it with pSpeed2Saver2, so after the first jump the air value (20.1 by default)
    /// applies.
    /// </summary>
    public float pSpeed2Saver;
    public Animator animator;
    public float axisVertical;
    public float axisHorizontal;
    public float distToGround;
    /// <summary>
    /// Written by the box cast near the end of Update, so every check earlier in Update sees the
    /// previous frame's result.
    /// </summary>
    public bool grounded;
    public Transform groundedEnd;
    public LayerMask layerMask;
    public Vector3 velocityDirection;
    public bool groundHit;
    public bool playGroundHit1;
    public bool playGroundHit2;
    /// <summary>
    /// Blocks walking, dashing and attack lunges; hang and rope resets clear it.
    /// </summary>
    public bool stopMoveHorizontal;
    /// <summary>
    /// While true, Update holds pSpeed2 at 5. AnimationcanAttackMoveTrue sets it, and
    /// AnimationResetAttackValue or leaving the ground clears it.
    /// </summary>
    public bool stopMovingFast;
    public climb climbChild;
    public bool right;
    public bool left;
    /// <summary>
    /// Ground combo counter. Values 1, 2 and 3 fire "A", "AT" and "ATT"; 4 and above fire nothing
    /// until something resets it to 0. StopMovement parks it at 10 so no step matches.
    /// </summary>
    public int attackValue;
    /// <summary>
    /// Air combo counter. 1 fires "JumpAttack1" and 2 fires "JumpAttack2"; landing resets it to 0
    /// unless the ground-hit effect is suppressed.
    /// </summary>
    public int jumpAttackValue;
    /// <summary>
    /// Rebuilt from the "Enemy" tag on every Update before the nearest enemy on each side is
    /// chosen.
    /// </summary>
    public GameObject[] enemies;
    public GameObject rightEnemy;
    public GameObject leftEnemy;
    public Vector2 distance2;
    public float distanceRight;
    public float distanceLeft;
    public float curDistance;
    public bool resetTriggers;
    public bool stopRotating;
    /// <summary>
    /// Horizontal speed of the attack lunge. Update picks it each frame from the current animator
    /// state.
    /// </summary>
    public float attackSpeed;
    /// <summary>
    /// Base lunge speed, copied from the Inspector attackSpeed in Start before any frame changes
    /// attackSpeed.
    /// </summary>
    public float attackSpeedSaver;
    /// <summary>
    /// Lunge direction flags, set from facing by AnimationcanAttackMoveTrue and cleared by jumps,
    /// the movement-reset methods, or when the nearest enemy on that side is far away.
    /// </summary>
    public bool moveRight;
    public bool moveLeft;
    /// <summary>
    /// Lunge window. While true, Update drives x velocity at attackSpeed; it expires after
    /// canAttackMoveTimer (1 s).
    /// </summary>
    public bool canAttackMove;
    public bool canReset;
    public bool attackAnimationIsPlaying;
    public float jumpStrength;
    public float gravitySaver;
    /// <summary>
    /// Blocks ground attacks, turning, ground jumps and walking. Nothing in this class sets it.
    /// </summary>
    public bool GeneralHitStopMovement;
    public bool raycastHit;
    public LayerMask layerMaskRayAttack;
    public Transform attackRayEnd;
    /// <summary>
    /// Direction of the damage box cast, derived from facing every Update.
    /// </summary>
    public Vector2 attackSide;
    /// <summary>
    /// While true, every Update sends "Damage" 25 to each box-cast hit, so a target that stays in
    /// range for N frames receives N messages.
    /// </summary>
    public bool cast;
    /// <summary>
    /// False during the short wait after a ground attack; canPress comes back with it. Only
    /// ButtonSPress checks canPress, so keyboard X presses are not throttled.
    /// </summary>
    public bool pressLatencyTime;
    public float pressLatencyTimeTimerSaver;
    /// <summary>
    /// Width and height of the damage box cast.
    /// </summary>
    public float boxX;
    public float boxY;
    public bool resetTriggersMethodBool;
    public float resetTriggersTimer = 1f;
    public string[] animatorNames = new string[5];
    public bool canPress = true;
    public bool canPressJump = true;
    public float pressLatencyTimeTimer = 0.1f;
    /// <summary>
    /// Countdown for the down-attack lockout, used only while goCDA and cantDownAttack are both
    /// set. StopMovement sets 999999 so the lockout never ends in practice; StartMovement restores
    /// 1.
    /// </summary>
    public float canDownAttackTimer = 0.25f;
    public float dashSpeed = 30f;
    /// <summary>
    /// Dash duration. The dash ends only once this reaches 0 while grounded, so a dash that leaves
    /// the ground lasts until landing.
    /// </summary>
    public float dashmode1Timer = 1f;
    public float attackDownLatencyTimer = 0.6f;
    public float castDistance = 4f;
    /// <summary>
    /// How long a C or on-screen circle press stays pending for FixedUpdate to turn into a dash
    /// (0.1 s).
    /// </summary>
    public float timeTillButtonCricleFalsed = 0.1f;
    /// <summary>
    /// Overwritten in Start with the rigidbody's gravity scale; hang and rope resets restore
    /// gravity from it.
    /// </summary>
    public float gravitySaverUniversal = 9f;
    public float downAttackSpeed = -15f;
    /// <summary>
    /// Length of the downward ground box cast.
    /// </summary>
    public float groundLimitRay = 0.1f;
    /// <summary>
    /// Walking speed used after being airborne; SkillsModeMethod raises it to 35.
    /// </summary>
    public float pSpeed2Saver2 = 20.1f;
    /// <summary>
    /// Lunge speeds used while the animator is in "a1" (attackSpeedSaver2) or "attack3"
    /// (attackSpeedSaver3).
    /// </summary>
    public float attackSpeedSaver2 = 60f;
    public float attackSpeedSaver3 = 125f;
    public float canAttackMoveTimer = 1f;
    public float gBoxX = 1f;
    public float gBoxY = 0.1f;
    /// <summary>
    /// Window after a wall jump during which landing does not fire the ground-hit reset, so
    /// touching ground while leaving the wall is not treated as a landing.
    /// </summary>
    public float timeTillCanGroundTimer = 0.3f;
    /// <summary>
    /// Duration of the sideways push after a dash jump; FixedUpdate re-arms it to 0.1 s.
    /// </summary>
    public float applyExtraJumpForceTimer = 0.1f;

    /// <summary>
    /// Freezes player control. Combo counters go to 10 so no combo step matches, down attacks are
    /// locked out indefinitely, speeds are zeroed, and the hang-fall and ground-hit reset paths are
    /// suppressed.
    /// </summary>
    public void StopMovement()
    {
        stopAttack = true;
        stopMoveHorizontal = true;
        stopRotating = true;
        attackValue = 10;
        jumpAttackValue = 10;
        canDownAttackTimer = 999999f;
        cantDownAttack = true;
        pSpeed = 0;
        pSpeed2Saver = 0;
        UniversalStopAxisVerticalDownHangReset = true;
        UniversalStopGroundHitEffect = true;
        animator.SetFloat("Speed", 0f);
    }

    /// <summary>
    /// Undoes StopMovement, but restores walking speed to a fixed 20.1 instead of the Inspector
    /// value, and the down-attack lockout timer to 1 s.
    /// </summary>
    public void StartMovement()
    {
        stopAttack = false;
        stopMoveHorizontal = false;
        stopRotating = false;
        attackValue = 0;
        jumpAttackValue = 0;
        canDownAttackTimer = 1f;
        cantDownAttack = false;
        pSpeed = 20.1f;
        pSpeed2Saver = 20.1f;
        UniversalStopAxisVerticalDownHangReset = false;
        UniversalStopGroundHitEffect = false;
        animator.SetFloat("Speed", 0f);
    }

    void Start () {
        playerAudioSource = GetComponent<AudioSource>();
        playerSounds = GetComponent<PlayerSounds>();
        attackCastStart = transform.FindChild("attackCastStart");
        // The saver values have to be captured here, before any frame or SkillsModeMethod changes
        // the live values.
        extraForce = extraForceSaver;
        downAttackSpeedSaver = downAttackSpeed;
        dashSpeedSaver = dashSpeed;
        ground2Start = transform.FindChild("ground2Start");
        slide1 = FindObjectsOfType<slide>();
        cameraMovement = GameObject.Find("Main Camera").GetComponent<CameraMovement>();
        playerGettingHit = GetComponent<PlayerGettingHit>();
        pressLatencyTimeTimerSaver = pressLatencyTimeTimer;
        attackRayEnd = GameObject.Find("attackRayEnd").transform;
        gravitySaver = rigidbody2D.gravityScale;
        animator = GetComponent<Animator>();
        climbChild = GetComponentInChildren<climb>();    //childdaki scripte erişir
        attackSpeedSaver = attackSpeed;
        pSpeed2Saver = pSpeed2;
        animatorNames = new string[5];
        animatorNames[0] = "a1";
        animatorNames[1] = "BAttacks1";
        animatorNames[2] = "AT";
        animatorNames[3] = "BAttacks2";
        animatorNames[4] = "attack3";
        ropeMode1 = GetComponentInChildren<ropeMode>();
        gravitySaverUniversal = rigidbody2D.gravityScale;

        // Boss1Movement is looked up only in the scene named "Walk", so boss1Movement stays null
        // elsewhere.
        if (Application.loadedLevelName == "Walk")
        {
            boss1Movement = GameObject.FindGameObjectWithTag("Boss1").GetComponent<Boss1Movement>();
        }

        // With a fixed timestep of exactly 0.01, jump and down-attack strength are raised.
        // jumpStrengthSaver is read afterwards, so it includes that change.
        if (Time.fixedDeltaTime == 0.01f)
        {
            downAttackSpeed = -20f;
            jumpStrength = 80000;

            if (boss1Movement != null)
            {
                boss1Movement.jumpStrength = 40000000;
            }
        }

        jumpStrengthSaver = jumpStrength;
    }

    /// <summary>
    /// Adds downAttackSpeed (negative) to vertical velocity, for example -15 by default, -20 at a
    /// 0.01 timestep, or -60 after SkillsModeMethod.
    /// </summary>
    public void AnimationJumpAttack2DownForce()
    {
        rigidbody2D.velocity += new Vector2(0, downAttackSpeed);
    }

    public void AnimationcanTransitTrue()
    {
        canTransit = true;
    }

    public void AnimationcanTransitFalse()
    {
        canTransit = false;
    }

    public void AnimationResetAttackValue()
    {
        attackValue = 0;
        stopMovingFast = false;
    }

    public void AnimationMovementReset()
    {
        moveRight = false;
        moveLeft = false;
        canAttackMove = false;
    }
    public void AnimationIdleFirst()
    {
        attackValue = 0;

        jumpAttackValue = 0;

    }
    public bool canTransit = true;
    public void AnimationcanAttackMoveFalse()
    {
        canAttackMove = false;
        moveRight = false;
        moveLeft = false;
    }
    /// <summary>
    /// Starts an attack lunge. It clears pending ground-hit triggers, slows walking to 5, and
    /// points the lunge by yaw (0 moves right, 180 moves left). Unity reports the -180 that Update
    /// writes as 180.
    /// </summary>
    public void AnimationcanAttackMoveTrue()
    {
        animator.ResetTrigger("pGroundHit");
        animator.ResetTrigger("pGroundHit2");
        stopMovingFast = true;

        pSpeed2 = 5;

        moveRight = false;
        moveLeft = false;

        if (transform.eulerAngles.y == 180)
        {
            moveLeft = true;
        }
        if (transform.eulerAngles.y == 0)
        {
            moveRight = true;
        }

        canAttackMoveTimer = 1;
        canAttackMove = true;
    }

    /// <summary>
    /// Leaves jumpAttackValue alone while StopMovement is in force, so it stays at 10 and air
    /// attacks stay disabled.
    /// </summary>
    public void AnimationJumpAttackReset()
    {
        if (!UniversalStopGroundHitEffect)
        {
            jumpAttackValue = 0;
        }
    }
    public void AnimationAT1First()
    {
        // Drops vertical velocity by a fixed 50.
        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y - 50f);
    }
    public void AnimationCastStart()
    {
        cast = true;
    }
    public void AnimationCastStop()
    {
        cast = false;
    }

    /// <summary>
    /// Leaves rope mode. It restores normal gravity, zeroes velocity, levels the rotation while
    /// keeping yaw, and sets cantRopeMode so rope mode does not re-engage at once.
    /// </summary>
    public void ropeReset()
    {
        ropeMode1.canExit = false;
        cantDownAttack = false;
        rigidbody2D.gravityScale = gravitySaverUniversal;
        rigidbody2D.velocity = new Vector2(0f, 0f);
        stopRotating = false;
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
        animator.ResetTrigger("ropeMode");
        ropeMode1.applyPosition = false;
        ropeMode1.cantRopeMode = true;
        stopMoveHorizontal = false;
        stopRotating = false;
    }

    void Update () {
       
        // Counts the post-jump window down and re-arms it to 0.12 s, which is longer than the
        // field's initial 0.02 s.
        if (latencyIfJumpedCantGroundAttack)        
        {
            latencyIfJumpedCantGroundAttackTimer -= Time.deltaTime;

            if (latencyIfJumpedCantGroundAttackTimer <= 0f)
            {
                latencyIfJumpedCantGroundAttack = false;
                latencyIfJumpedCantGroundAttackTimer = 0.12f;
            }
        }


        // xDirection is +1 facing right and -1 otherwise; the dash-jump push in FixedUpdate uses
        // it.
        if (transform.eulerAngles.y == 0) // if player right or left
        {
            xDirection = 1;
        }
        else
        {
            xDirection = -1;
        }


        animator.SetBool("DashMode", dashmode1);


        // A pending dash request expires after 0.1 s if FixedUpdate has not consumed it.
        if (buttonCircleToC)
        {
            timeTillButtonCricleFalsed -= Time.deltaTime;
            if (timeTillButtonCricleFalsed <= 0f)
            {
                timeTillButtonCricleFalsed = 0.1f;
                buttonCircleToC = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            buttonCircleToC = true;
        }

        // Raw axes are read every frame, then overridden below by on-screen button flags.
        axisVertical = CrossPlatformInputManager.GetAxisRaw("Vertical");
        axisHorizontal = CrossPlatformInputManager.GetAxisRaw("Horizontal");
        Debug.Log(CrossPlatformInputManager.GetAxis("Vertical"));

        // stopSettingAxis is recomputed after this block, so the block uses last frame's value. On
        // the frame all UI flags are released it still runs once and zeroes both axes; then
        // stopSettingAxis turns true and keyboard or joystick axes pass through.
        if (!stopSettingAxis)
        {
        // On-screen right also cancels the down flag and the vertical axis, so it stops hang falls
        // and down attacks driven by the UI. If right and left are both set, right clears left
        // first and wins.
        if (axisHorizontalRight)
        {
            axisHorizontal = 1;
            axisHorizontalLeft = false;

            axisVerticalDown = false;
            axisVertical = 0;
        }

        if (axisHorizontalLeft)
        {
            axisHorizontal = -1;
            axisHorizontalRight = false;
        }

        if (!axisHorizontalRight && !axisHorizontalLeft)
        {
            axisHorizontal = 0;
        }

        // Up clears down, so up wins when both flags are set.
        if (axisVerticalUp)
        {
            axisVertical = 1;
            axisVerticalDown = false;
        }

        if (axisVerticalDown)
        {
            axisVertical = -1;
            axisVerticalUp = false;
        }

        if (!axisVerticalUp && !axisVerticalDown)
        {
            axisVertical = 0;
        }
        }

        if (!axisHorizontalRight && !axisHorizontalLeft && !axisVerticalUp && !axisVerticalDown)
        {
            stopSettingAxis = true;
        }

        else
        {
            stopSettingAxis = false;
        }
        animator.SetBool("slideMode", slideModeJm);

        // Caps upward velocity at 50 so jump forces cannot launch the character further.
        if (rigidbody2D.velocity.y > 50)
        {
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 50);
        }

        if (dashmode1)
        {
            dashmode1Timer -= Time.deltaTime;

            if (dashmode1Timer <= 0f && grounded)
            {
                dashmode1 = false;
                dashmode1Timer = 1f;
            }
        }

        // goCDA is armed by hangModeReset. When the countdown ends, both flags clear and the timer
        // is re-armed to 0.25 s.
        if (goCDA)
        {
            if (cantDownAttack)
            {
                canDownAttackTimer -= Time.deltaTime;

                if (canDownAttackTimer <= 0f)
                {
                    canDownAttackTimer = 0.25f;
                    cantDownAttack = false;
                    goCDA = false;
                }
            }
        }




        if (resetTriggersMethodBool)
        {
            resetTriggersMethodBool = false;
        }

        animator.SetBool("grounded", grounded);

        if (stopMovingFast)
        {
            pSpeed2 = 5;
        }

        // Facing picks the attack direction and the camera's horizontal framing: 0.2 facing right,
        // 0.8 facing left.
        if (transform.eulerAngles.y == 0)
        {
            attackSide = Vector2.right;
            cameraMovement.xCamera = 0.2f;
        }
        else
        {
            attackSide = -Vector2.right;
            cameraMovement.xCamera = 0.8f;
        } 

        // Cast every frame whether or not cast is set. It sweeps a boxX by boxY box from the
        // player along attackSide for castDistance, which each attack step sets (5, 5, 8 on the
        // ground, 4, 7 in the air, 8 for the down attack).
        hits = Physics2D.BoxCastAll(transform.position, new Vector2(boxX, boxY), 0, attackSide, castDistance, layerMaskRayAttack.value); 
                                                        //layermask'ı casting objesinin kendisi de alıyor, mesela bu yüzden arkadaki ragdoll playeri taglere göre değil layerdaki değere göre denedim 15 attı gibi.
        if (cast)
        {
            foreach (RaycastHit2D hit in hits)
            {
                Debug.DrawLine(transform.position, hit.transform.position, Color.red);

                if (hit.collider.gameObject.layer != 15)
                {
                    hit.transform.SendMessage("Damage", 25, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // attackSpeed follows the animator state: "attack3" uses attackSpeedSaver3 (125), "a1"
        // uses attackSpeedSaver2 (60), and any other state uses the base.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("attack3") || animator.GetCurrentAnimatorStateInfo(0).IsName("a1"))
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("attack3"))
            {
                attackSpeed = attackSpeedSaver3;
            }
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("a1"))
            {
                attackSpeed = attackSpeedSaver2;
            }
        }
        else
        {
            attackSpeed = attackSpeedSaver;
        }




            // Finds the nearest enemy on each side by squared distance, which ranks the same as
            // real distance without a square root. An enemy at exactly the player's x counts for
            // neither side.
            enemies = GameObject.FindGameObjectsWithTag("Enemy");

            distanceRight = Mathf.Infinity;
            distanceLeft = Mathf.Infinity;
            rightEnemy = null;
            leftEnemy = null;
            foreach (GameObject enemy in enemies)
            {
                Vector2 enemyOffset = enemy.transform.position - transform.position;
                curDistance = enemyOffset.sqrMagnitude;
                if (curDistance < distanceRight)
                {
                    if (enemy.transform.position.x > transform.position.x)
                    {
                        rightEnemy = enemy;
                        distanceRight = curDistance;
                    }
                }
                if (curDistance < distanceLeft)
                {
                    if (enemy.transform.position.x < transform.position.x)
                    {
                        leftEnemy = enemy;
                        distanceLeft = curDistance;
                    }
                }
            }



        // The lunge only pushes while a horizontal axis is held. The window closes after 1 s or
        // when AnimationcanAttackMoveFalse or AnimationMovementReset runs.
        if (canAttackMove)
        {
            canAttackMoveTimer -= Time.deltaTime;

            if (canAttackMoveTimer <= 0f)
            {
                canAttackMoveTimer = 1;
                canAttackMove = false;
            }

            if ((right || left) && !stopMoveHorizontal)
            {
                if(moveRight)
                {
                    rigidbody2D.velocity = new Vector2(1f * attackSpeed, rigidbody2D.velocity.y);
                    if (rightEnemy != null)
                    {
                        // Stops the right lunge when the player is more than 5 units short of the
                        // nearest right enemy: player x 0 with the enemy at 10 gives 0 < 5, so it
                        // stops; with the enemy at 4 the lunge continues.
                        if (transform.position.x < rightEnemy.transform.position.x - 5f)
                        {
                            moveRight = false;
                        }
                    }
                }
                if (moveLeft)
                {
                    rigidbody2D.velocity = new Vector2(-1f * attackSpeed, rigidbody2D.velocity.y);
                    if (leftEnemy != null)
                    {                    
                        if(transform.position.x > leftEnemy.transform.position.x + 5f)
                        {                       
                           moveLeft = false;
                        }                    
                    }
                }
            }
        }
        else
        {
            // Outside a lunge, horizontal velocity is zeroed every frame because walking moves the
            // transform directly; stopSettingVelocity skips this.
            if (!stopSettingVelocity)
            {
                rigidbody2D.velocity = new Vector2(0f, rigidbody2D.velocity.y);
            }
        }


      
        // Ground combo. Each X press, or the on-screen flag, advances the counter: 1 fires "A"
        // with sound 1 and reach 5, 2 fires "AT" with reach 5, 3 fires "ATT" with reach 8, and 4
        // or more does nothing until a reset. Any press also cancels a dash.
        if (grounded && !GeneralHitStopMovement && !playerGettingHit.startRoll && !stopAttack && !playerGettingHit.damage3Mode)
        {          
            if(Input.GetKeyDown(KeyCode.X) || buttonStoXKey)
            {
                animator.ResetTrigger("pGroundHit");
                animator.ResetTrigger("pGroundHit2");

                dashmode1 = false;
                dashmode1Timer = 1f;
       

                pSpeed2 = 5;
                attackValue += 1;

                resetTriggers = true;
                resetTriggersTimer = 1f;

                if (attackValue == 1)
                {
                    castDistance = 5;
                    animator.SetTrigger("A");
                    playerAudioSource.pitch = Random.Range(1f, 1.7f);
                    playerAudioSource.clip = playerSounds.playrAudios[1];
                    playerAudioSource.Play();
                }

                if (attackValue == 2)
                {
                    playerAudioSource.pitch = Random.Range(1f, 1.7f);
                    playerAudioSource.clip = playerSounds.playrAudios[2];
                    playerAudioSource.Play();

                    castDistance = 5;
                    animator.ResetTrigger("A");
                    animator.SetTrigger("AT");      
                }

                if (attackValue == 3)
                {
                    playerAudioSource.pitch = Random.Range(1f, 1.7f);
                    playerAudioSource.clip = playerSounds.playrAudios[2];
                    playerAudioSource.Play();

                    castDistance = 8;
                    animator.SetTrigger("ATT");
                }

                canPress = false;
                pressLatencyTime = false;
            }
        }

        // After a ground attack, canPress returns once pressLatencyTimeTimer runs out; the timer
        // then goes back to its Start value.
        if (!pressLatencyTime)
        {
            pressLatencyTimeTimer -= Time.deltaTime;

            if (pressLatencyTimeTimer <= 0f)
            {
                pressLatencyTimeTimer = pressLatencyTimeTimerSaver;
                pressLatencyTime = true;
                canPress = true;
            }
        }

        // Air combo, blocked while hanging, sliding, on a rope, stopped or in damage3Mode. The
        // first hit adds 3 to vertical velocity as a small lift.
        if (!grounded && !climbChild.hangMode && !stopAttack && !slideModeJm && !ropeMode1.applyPosition && !playerGettingHit.damage3Mode)
        {
            if (Input.GetKeyDown(KeyCode.X) || buttonStoXKey)
            {
                animator.ResetTrigger("pGroundHit");
                animator.ResetTrigger("pGroundHit2");

                jumpAttackValue += 1;

                if (jumpAttackValue == 1)
                {
                    playerAudioSource.pitch = Random.Range(1f, 1.7f);
                    playerAudioSource.clip = playerSounds.playrAudios[1];
                    playerAudioSource.Play();
                    castDistance = 4;
                    animator.SetTrigger("JumpAttack1");
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y + 3);
                }

                if (jumpAttackValue == 2)
                {
                    playerAudioSource.pitch = Random.Range(1f, 1.7f);
                    playerAudioSource.clip = playerSounds.playrAudios[2];
                    playerAudioSource.Play();

                    castDistance = 7;
                    animator.SetTrigger("JumpAttack2");
                }
            }
        }
    
        // Holding down past -0.8 in the air fires the down attack and sets jumpAttackValue to 2,
        // so later air presses reach 3 or more and fire nothing. attackDownLatency keeps it from
        // retriggering every frame for 0.6 s.
        if (axisVertical < -0.8f && !grounded && !cantDownAttack && !slideModeJm && !attackDownLatency && !ropeMode1.applyPosition)
        {
            playerAudioSource.pitch = Random.Range(1f, 1.7f);
            playerAudioSource.clip = playerSounds.playrAudios[2];
            playerAudioSource.Play();

            castDistance = 8;
            jumpAttackValue = 2;
            animator.SetTrigger("JumpAttack2");
            attackDownLatency = true;
        }

        if (attackDownLatency)
        {
            attackDownLatencyTimer -= Time.deltaTime;

            if (attackDownLatencyTimer <= 0f)
            {
                attackDownLatencyTimer = 0.6f;
                attackDownLatency = false;
            }
        }




        // right and left are set here, so the lunge block above used last frame's values.
        right = axisHorizontal > 0;
        left = axisHorizontal < 0;

        // Turning is done through yaw, and the rest of the class reads facing back from
        // eulerAngles.y.
        if (!stopRotating && !GeneralHitStopMovement)
        {
            if (right)   //soll için basıyor mu          
            {

                  transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
            }
            if (left)  //sol için penguen basıyor mu kendisi 180 döndürüyor         
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, -180, transform.eulerAngles.z);
            }
        }

        if (right && left)  //iki butonda basılıyorsa
        {
            right = false;
            left = false;

            moveRight = false;
            moveLeft = false;
        }



        // A ground jump only fires "JumpTrigger" and zeroes velocity; the force itself comes from
        // AnimationMethodJump. The timeScale check blocks jumps while the game is paused.
        if (grounded && !GeneralHitStopMovement && Time.timeScale != 0)
        {
            if (Input.GetKeyDown(KeyCode.Space) || buttonXtoSpaceKey)    //zıplama
            {

                latencyIfJumpedCantGroundAttack = true;

                moveRight = false;
                moveLeft = false;
                playerAudioSource.pitch = Random.Range(1f, 1.7f);
                playerAudioSource.clip = playerSounds.playrAudios[0];
                playerAudioSource.Play();
                animator.ResetTrigger("pGroundHit");
                animator.ResetTrigger("pGroundHit2");
                animator.ResetTrigger("A");
                animator.ResetTrigger("AT");
                animator.ResetTrigger("JumpAttack1");
                animator.ResetTrigger("JumpAttack2");

                

                rigidbody2D.velocity = new Vector2(0f, 0f);
            
                animator.SetTrigger("JumpTrigger");
                animator.ResetTrigger("jumpHang");
            }
        }



        if(timeTillCanGround)
        {
            timeTillCanGroundTimer -= Time.deltaTime;

            if(timeTillCanGroundTimer <= 0f)
            {
                timeTillCanGroundTimer = 0.3f;
                timeTillCanGround = false;
            }
        }

        // Wall jump from hang. It leaves hang mode first so gravity is restored, opens the
        // no-landing window, then pushes up along the object's local up.
        if (climbChild.hangMode && Time.timeScale != 0)  //duvar zıplama
        {
            if (Input.GetKeyDown(KeyCode.Space) || buttonXtoSpaceKey)
            {
                playerAudioSource.pitch = Random.Range(1f, 1.7f);
                playerAudioSource.clip = playerSounds.playrAudios[0];
                playerAudioSource.Play();
                timeTillCanGround = true;
                timeTillCanGroundTimer = 0.3f;
                animator.SetTrigger("jumpHang");
                hangModeReset();
                
                
                rigidbody2D.AddForce(transform.TransformDirection(Vector2.up) * jumpStrength);

                animator.ResetTrigger("pGroundHit");
                animator.ResetTrigger("pGroundHit2");
                animator.SetTrigger("jumpHang");
            }
        }

        // Rope jump. ropeReset zeroes velocity and restores gravity before the force is added.
        if (ropeMode1.applyPosition && Time.timeScale != 0)
        {
       
            if (Input.GetKeyDown(KeyCode.Space) || buttonXtoSpaceKey)
            {
                playerAudioSource.pitch = Random.Range(1f, 1.7f);
                playerAudioSource.clip = playerSounds.playrAudios[0];
                playerAudioSource.Play();
                ropeReset();
                ropeMode1.canExit = false;
                rigidbody2D.AddForce(transform.TransformDirection(Vector2.up) * (jumpStrength - 2000));  //knockback yememesi için -2000
                animator.SetTrigger("jumpHang");
 
                animator.ResetTrigger("pGroundHit");
                animator.ResetTrigger("pGroundHit2");
            }
        }





        // Ground check: a gBoxX by gBoxY box cast downward from ground2Start for groundLimitRay
        // against layerMask.
        grounded = Physics2D.BoxCast(new Vector2(ground2Start.position.x, ground2Start.position.y), new Vector2(gBoxX, gBoxY), 0, -Vector2.up, groundLimitRay, layerMask.value);


       










        // Stops clip 12, the one FixedUpdate assigns when a dash starts, once the character leaves
        // the ground.
        if (!grounded)
            {
            if (playerAudioSource.clip == playerSounds.playrAudios[12])
            {
                playerAudioSource.Stop();
            }
        }
        // While airborne and not hanging, this arms the landing reset and switches walking speed
        // to the air value.
        if (!grounded && !climbChild.hangMode)      // uçan sürünürken geri gitme olayı
        {
            groundHit = true;  
          
        
            stopMovingFast = false;

            pSpeed2Saver = pSpeed2Saver2;
            
        }



        // Landing reset, once per landing because groundHit is cleared at the end. It is skipped
        // during a roll or the post-wall-jump window. It zeroes vertical velocity, ends the dash
        // and the air combo, and picks the landing trigger by whether pSpeed is above 0.
        if (grounded)  // groundhit parametresi modu
        {
            if (!stopMovingFast)
            {
                pSpeed2 = pSpeed2Saver;
            }

            if (groundHit && !playerGettingHit.startRoll && !timeTillCanGround)
            {
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);

                jumpAttackValue = 0;

                dashmode1 = false;
                dashmode1Timer = 1f;

                animator.ResetTrigger("Dash");
                if (pSpeed > 0)
                {
                    animator.SetTrigger("pGroundHit2");
                    AnimationJumpAttackReset();
                }
                if (pSpeed == 0)
                {
                    animator.SetTrigger("pGroundHit");
                }
                




                groundHit = false;
            }
        }



        // Slide jump. Every slide object in the scene is told to jump, then the flag clears so one
        // press triggers it once.
        if (slideModeJumpJm && Time.timeScale != 0)
        {
            if (buttonXtoSpaceKey || Input.GetKeyDown(KeyCode.Space))
            {
                playerAudioSource.pitch = Random.Range(0.9f, 1.7f);
                playerAudioSource.clip = playerSounds.playrAudios[0];
                playerAudioSource.Play();

                foreach (slide j in slide1)
                {
                    j.slideModeJumpMethod();
                }
                slideModeJumpJm = false;
            }
        }

        // Down while hanging drops off the wall unless StopMovement is in force; "hangFall" stays
        // true only on the frames this holds.
        if (axisVertical < -0.8f && !UniversalStopAxisVerticalDownHangReset && climbChild.hangMode)
        {
            animator.SetBool("hangFall", true);
            hangModeReset();
        }
        else
        {
            animator.SetBool("hangFall", false);
        }



        // On-screen press flags are cleared at the end of Update, so each press acts for exactly
        // one Update.
        if (buttonStoXKey)
        {
            buttonStoXKey = false;
        }

        if (buttonXtoSpaceKey)
        {
            buttonXtoSpaceKey = false;
        }
    }
    




    /// <summary>
    /// Leaves hang mode. It restores gravity and frees movement and turning. Off a rope it also
    /// arms the down-attack lockout countdown.
    /// </summary>
    public void hangModeReset()
    {
       if (!ropeMode1.applyPosition)
        {
            goCDA = true;
        }

        climbChild.cast = false;
        climbChild.hangMode = false;
        animator.SetBool("hangMode", false);
        animator.ResetTrigger("hang");

        rigidbody2D.gravityScale = gravitySaverUniversal;

        stopMoveHorizontal = false;
        stopRotating = false;
    }
    
    /// <summary>
    /// Returns both combos to their first step and clears the ground combo triggers; nothing in
    /// this class calls it.
    /// </summary>
    public void resetTriggersAndAttackValue()
    {
        attackValue = 0;
        jumpAttackValue = 0;
        animator.ResetTrigger("A");
        animator.ResetTrigger("AT");
        animator.ResetTrigger("ATT");

        resetTriggersTimer = 1f;

        resetTriggers = false;
    }



    void FixedUpdate () {

        // Feeds vertical velocity to the animator so rise and fall animations can switch.
        velocityDirection = rigidbody2D.velocity;
        animator.SetFloat("velocityY", velocityDirection.y);

        if (!stopMoveHorizontal && !GeneralHitStopMovement)
        {
            // Starts a dash from a pending C or circle press while grounded. It resets the ground
            // combo and consumes the request. Clip 12 is always assigned but only played when
            // timeScale equals exactly 1.7.
            if (grounded && !dashmode1 && buttonCircleToC)
            {
                playerAudioSource.pitch= 1f;
                playerAudioSource.clip = playerSounds.playrAudios[12];
                if (Time.timeScale == 1.7f)
                {
                    playerAudioSource.Play();
                }
                animator.ResetTrigger("A");
                animator.ResetTrigger("AT");
                attackValue = 0;
                dashmode1 = true;
                animator.SetTrigger("Dash");
                buttonCircleToC = false;
                timeTillButtonCricleFalsed = 0.1f;
            }

            // A dash moves the transform by dashSpeed times the step, for example 30 × 0.02 = 0.6
            // units per physics step, in the facing direction.
            if (dashmode1)
            {
                if (transform.eulerAngles.y == 0)
                {
                    transform.position += new Vector3(1f, 0f, 0f) * dashSpeed * Time.deltaTime;
                }
                else
                {
                    transform.position += new Vector3(-1f, 0f, 0f) * dashSpeed * Time.deltaTime;
                }
            }

            // Walking moves the transform directly, not the velocity: at 20.1 and a 0.02 step that
            // is about 0.4 units per step.
            if (axisHorizontal > 0 && !dashmode1)
            {
                
                pSpeed = pSpeed2;
                animator.SetFloat("Speed", pSpeed);

                transform.position += new Vector3(1f, 0f, 0f) * pSpeed * Time.deltaTime;
            }
            if (axisHorizontal < 0 && !dashmode1)
            {
                pSpeed = pSpeed2;
                animator.SetFloat("Speed", pSpeed);

                transform.position += new Vector3(-1f, 0f, 0f) * pSpeed * Time.deltaTime;
            }
        }

        // With no horizontal input, x velocity and pSpeed are zeroed and "Speed" goes to 0 for the
        // idle animation.
        if (axisHorizontal == 0)
            {
            if (!stopSettingVelocity)
            {
                rigidbody2D.velocity = new Vector2(0f, rigidbody2D.velocity.y);
            }
                pSpeed = 0;
                animator.SetFloat("Speed", pSpeed);
            }
        
        





        // Sideways push after a dash jump. Each step moves xDirection × extraForce × dt, and
        // extraForce decays by extraForceDecrease per second down to extraForceLowestLimit. For
        // example, with 100 and a decay of 200 at dt 0.02, the push moves 2 units and the force
        // drops to 96. After 0.1 s the push stops and the force is restored.
        if (applyExtraJumpForce)
        {
            transform.position += new Vector3(xDirection * extraForce, 0f, 0f) * Time.deltaTime;
            extraForce -= extraForceDecrease * Time.deltaTime;
            applyExtraJumpForceTimer -= Time.deltaTime;
            if(extraForce <= extraForceLowestLimit)
            {
                extraForce = extraForceLowestLimit;
            }

            if(applyExtraJumpForceTimer <= 0f)
            {
                applyExtraJumpForce = false;
                applyExtraJumpForceTimer = 0.1f;
                extraForce = extraForceSaver;
            }
        }
    }

    # region skillsmode settings
    /// <summary>
    /// Raises walking, dash, lunge, jump and down-attack strength; nothing in this class reverts
    /// these values.
    /// </summary>
    public void SkillsModeMethod()
    {
        pSpeed2Saver = 35;
        pSpeed2Saver2 = 35;
        dashSpeed = 60;

        attackSpeedSaver = 85;
        attackSpeedSaver2 = 100;
        attackSpeedSaver3 = 165;

        jumpStrength = 100000;
        downAttackSpeed = -60;
    }
    #endregion

    public void SoundGroundHit()
    {
        playerAudioSource.pitch = Random.Range(0.9f, 1.7f);
        playerAudioSource.clip = playerSounds.playrAudios[5];
        playerAudioSource.Play();
    }
    /// <summary>
    /// Applies jump force by case: airborne outside a slide gives full strength; a slide jump gives
    /// full strength and clears the slide flag; a grounded dash gives 1.1 times strength plus the
    /// sideways push; grounded without a dash gives full strength. It ends by clearing
    /// stopSettingVelocity.
    /// </summary>
    public void AnimationMethodJump()
    {
        
        

        if (!grounded && !slideModeJumpJm)
        {
          
            rigidbody2D.AddForce(transform.TransformDirection(Vector2.up) * jumpStrength);
        }


        if (slideModeJumpJm)
        {
            rigidbody2D.AddForce(transform.TransformDirection(Vector2.up) * jumpStrength/1f);
            slideModeJumpJm = false;
            animator.ResetTrigger("JumpSlide");
        }

        if (dashmode1 && grounded)
        {
            rigidbody2D.AddForce(transform.TransformDirection(Vector2.up) * jumpStrength * 1.1f);
            applyExtraJumpForce = true;
        }

        if (grounded && !dashmode1)
        {
            rigidbody2D.AddForce(transform.TransformDirection(Vector2.up) * jumpStrength);
        }

        stopSettingVelocity = false;
    }
    
    /// <summary>
    /// On-screen direction buttons set or clear hold flags, which Update maps onto axisHorizontal
    /// and axisVertical.
    /// </summary>
    public void UIaxisHorizontalRight()
    {
        axisHorizontalRight = true;
    }
    public void UIaxisHorizontalRightFalse()
    {
        axisHorizontalRight = false;
    }
    public void UIaxisHorizontalLeft()
    {
        axisHorizontalLeft = true;
    }
    public void UIaxisHorizontalLeftFalse()
    {
        axisHorizontalLeft = false;
    }
    public void UIaxisVerticalUp()
    {
        axisVerticalUp = true;
    }
    public void UIaxisVerticalUpFalse()
    {
        axisVerticalUp = false;
    }
    public void UIaxisVerticalDown()
    {
        axisVerticalDown = true;
    }
    public void UIaxisVerticalDownFalse()
    {
        axisVerticalDown = false;
    }



    public string animatorNamelol;

    /// <summary>
    /// One-shot jump press, consumed and cleared by the end of the next Update.
    /// </summary>
    public void UIbuttonXtoSpaceKey()
    {
        buttonXtoSpaceKey = true;
    }
    /// <summary>
    /// Queues a dash, which FixedUpdate consumes or which expires after 0.1 s.
    /// </summary>
    public void UICircleToCKey()
    {
        buttonCircleToC = true;
    }
    /// <summary>
    /// On-screen attack. It follows the same ground and air combo steps as the X key, but the
    /// ground branch also needs canPress, so presses closer together than pressLatencyTimeTimer are
    /// ignored.
    /// </summary>
    public void ButtonSPress()
    {
        if (grounded && canPress && !GeneralHitStopMovement && !playerGettingHit.startRoll && !stopAttack && !playerGettingHit.damage3Mode)
        {
            animator.ResetTrigger("pGroundHit");
            animator.ResetTrigger("pGroundHit2");

            dashmode1 = false;
            dashmode1Timer = 1f;
            pSpeed2 = 5;
            attackValue += 1;

            resetTriggers = true;
            resetTriggersTimer = 1f;
            if (attackValue == 1)
            {
                castDistance = 5;
                animator.SetTrigger("A");
                playerAudioSource.pitch = Random.Range(1f, 1.7f);
                playerAudioSource.clip = playerSounds.playrAudios[1];
                playerAudioSource.Play();
            }

            if (attackValue == 2)
            {
                playerAudioSource.pitch = Random.Range(1f, 1.7f);
                playerAudioSource.clip = playerSounds.playrAudios[2];
                playerAudioSource.Play();

                castDistance = 5;
                animator.ResetTrigger("A");
                animator.SetTrigger("AT");
            }

            if (attackValue == 3)
            {
                playerAudioSource.pitch = Random.Range(1f, 1.7f);
                playerAudioSource.clip = playerSounds.playrAudios[2];
                playerAudioSource.Play();
                castDistance = 8;
                animator.SetTrigger("ATT");
            }

            canPress = false;
            pressLatencyTime = false;
        }

        if (!grounded && !climbChild.hangMode && !stopAttack && !slideModeJm && !ropeMode1.applyPosition && !playerGettingHit.damage3Mode)
        {        
                animator.ResetTrigger("pGroundHit");
                animator.ResetTrigger("pGroundHit2");

                if (axisVertical > -6f || axisVertical == 0f)
                {
                    jumpAttackValue += 1;

                    if (jumpAttackValue == 1)
                    {
                        playerAudioSource.pitch = Random.Range(1f, 1.7f);
                        playerAudioSource.clip = playerSounds.playrAudios[1];
                        playerAudioSource.Play();

                        castDistance = 4;
                        animator.SetTrigger("JumpAttack1");
                        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y + 3);
                    }

                    if (jumpAttackValue == 2)
                    {
                        playerAudioSource.pitch = Random.Range(1f, 1.7f);
                        playerAudioSource.clip = playerSounds.playrAudios[2];
                        playerAudioSource.Play();

                        castDistance = 7;
                        animator.SetTrigger("JumpAttack2");
                    }
                }
        }
    }

    public void buttonStoXKeyRelease()
    {
        
    }

    public PlayerGettingHit playerGettingHit;
    public CameraMovement cameraMovement;
    /// <summary>
    /// Down-attack lockout; while set, holding down in the air does nothing.
    /// </summary>
    public bool cantDownAttack;
    public bool goCDA;
    public bool dashmode1;
    public bool gravityApplyStop;
    /// <summary>
    /// When true, the code that zeroes horizontal velocity is skipped; AnimationMethodJump clears
    /// it.
    /// </summary>
    public bool stopSettingVelocity;
    public bool slideModeJumpJm;
    public bool slideModeJm;
    public ropeMode ropeMode1;
    public bool attackDownLatency;
    public float groundHitTriggerExtender;

    /// <summary>
    /// Damage box-cast results, refreshed every Update.
    /// </summary>
    private RaycastHit2D[] hits;
    public bool buttonStoXKey;
    public bool buttonXtoSpaceKey;
    public bool buttonCircleToC;
    public bool axisHorizontalRight;
    public bool axisHorizontalLeft;
    public bool axisVerticalUp;
    public bool axisVerticalDown;
    public bool stopSettingAxis;
    public Boss1Movement boss1Movement;
    public slide[] slide1;
    public Transform ground2Start;
    public bool skillsMode;
    public float pSpeed2SaverSetter;
    public float dashSpeedSaver;
    public float jumpStrengthSaver;
    public float downAttackSpeedSaver;
    /// <summary>
    /// Both flags are set by StopMovement and cleared by StartMovement; they suppress the hang fall
    /// and the air-combo reset on landing.
    /// </summary>
    public bool UniversalStopAxisVerticalDownHangReset;
    public bool UniversalStopGroundHitEffect;
    /// <summary>
    /// Set by a wall jump and cleared by its timer; while set, the landing reset is skipped.
    /// </summary>
    public bool timeTillCanGround;
    public float xDirection;
    public bool applyExtraJumpForce;
    /// <summary>
    /// Live push for the dash jump, reset from extraForceSaver at Start and whenever a push ends.
    /// </summary>
    public float extraForce;
    public float extraForceSaver;
    public float extraForceDecrease;
    public float extraForceLowestLimit;
    public Transform attackCastStart;
    public bool stopAttack;
    public PlayerSounds playerSounds;
    public AudioSource playerAudioSource;
    public bool latencyIfJumpedCantGroundAttack;
    public float latencyIfJumpedCantGroundAttackTimer = 0.02f;
}
