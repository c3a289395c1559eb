/*
 * Checks the player of "Walk" end to end. Each test reloads the level through Load, optionally
 * moves the player along it, then presses keys or calls the component's on-screen button methods,
 * steps Host's clock and reads position, velocity, gravity scale, layer and animator parameters.
 * Clip events that animations would send are fired by SendMessage at the points the clips would
 * reach them. RunUntil steps frame by frame until a condition holds and fails the test if it never
 * does.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player in "Walk": JM's moves, the ledge (climb), the rope (ropeMode), the slide, getting hit and the lives
// (PlayerGettingHit, playerSavePoints), and the older controller JM1. Clip events are fired as the clips would.
public class PlayerTests
{
    /// <summary>
    /// Instance fields filled by Load. xUnit creates a new instance for each test, so no test sees
    /// another's objects.
    /// </summary>
    GameObject player;
    JM jm;
    Animator anim;
    Rigidbody2D body;
    PlayerGettingHit hit;

    void Load(float x = 0f)
    {
        Play.Load("Walk");
        player = GameObject.FindGameObjectWithTag("Player");
        jm = player.GetComponent<JM>();
        anim = player.GetComponent<Animator>();
        body = player.GetComponent<Rigidbody2D>();
        hit = player.GetComponent<PlayerGettingHit>();
        // x 0 leaves the player at its spawn. Any other x puts it at height 2, the ground height
        // later tests assert, and steps once so the move takes effect.
        if (x != 0f) { player.transform.position = new Vector3(x, 2f, 0); Host.Step(); }
    }

    // Space on the ground, then the jump clip's event
    void Jump()
    {
        Host.Tap(KeyCode.Space);
        // Space sets JumpTrigger. The rise is only checked after this clip event, which the tests
        // send by hand as the jump clip would.
        player.SendMessage("AnimationMethodJump");
    }

    static void RunUntil(Func<bool> done, float seconds = 2f)
    {
        // The step count is capped at seconds * 60, reading each step as 1/60 s. For example, 0.5
        // s allows 30 steps. The closing assert fails the test if the condition was never met.
        for (int i = 0; i < seconds * 60 && !done(); i++) Host.Step();
        Assert.True(done());
    }

    // ---- the jobs ----

    [Theory]
    [InlineData(KeyCode.RightArrow, 1, 0f, 0.2f)]
    [InlineData(KeyCode.A, -1, 180f, 0.8f)]
    public void WalkingMovesAndTurnsThePlayerAndTheCameraFollows(KeyCode key, int dir, float facing, float xCamera)
    {
        Load();
        Host.Press(key);
        Host.Run(0.5f);

        // 0.5 s at 20.1 per second gives 10.05, so the range 9 to 11 covers either direction.
        Assert.InRange(player.transform.position.x * dir, 9f, 11f);  // 20.1 a second
        Assert.Equal(facing, player.transform.eulerAngles.y);
        Assert.Equal(20.1f, anim.GetFloat("Speed"));
        Camera cam = Camera.main;
        // The camera holds the player at xCamera of the screen width. Facing right (0.2), its
        // centre is player.x + 0.3 × width. Facing left (0.8), it is player.x - 0.3 × width.
        Assert.Equal(xCamera, cam.GetComponent<CameraMovement>().xCamera);
        float width = cam.orthographicSize * 2f * cam.aspect;
        Assert.Equal(player.transform.position.x + (0.5f - xCamera) * width, cam.transform.position.x, 2);

        Host.Release(key);
        Host.Run(0.1f);
        // Speed drops to 0 within 0.1 s of letting go.
        Assert.Equal(0f, anim.GetFloat("Speed"));
    }

    [Fact]
    public void TheOnScreenArrowsWalkUntilLetGo()
    {
        Load();
        jm.UIaxisHorizontalLeft();
        Host.Run(0.5f);
        // 0.5 s to the left reaches about -10 and faces 180.
        Assert.InRange(player.transform.position.x, -11f, -9f);
        Assert.Equal(180f, player.transform.eulerAngles.y);

        // Left is let go before right is pressed, so only one direction is held. Another 0.5 s to
        // the right brings the player back to about 0.
        jm.UIaxisHorizontalLeftFalse();
        jm.UIaxisHorizontalRight();
        Host.Run(0.5f);
        Assert.Equal(0f, player.transform.eulerAngles.y);
        Assert.InRange(player.transform.position.x, -1f, 1f);

        jm.UIaxisHorizontalRightFalse();
        Host.Run(0.5f);
        Assert.InRange(player.transform.position.x, -1f, 1f);
        Assert.Equal(0f, anim.GetFloat("Speed"));
    }

    [Theory]
    [InlineData(false, "pGroundHit")]
    [InlineData(true, "pGroundHit2")]
    public void AJumpGoesUpAndLandsWithAGroundHit(bool walking, string groundHit)
    {
        Load();
        if (walking) Host.Press(KeyCode.RightArrow);
        Jump();
        // The trigger is set on the key, and the clip event has already given vertical speed above
        // 40.
        Assert.True(anim.GetTrigger("JumpTrigger"));
        Assert.True(body.velocity.y > 40f);

        RunUntil(() => !jm.grounded);
        // No ground-hit trigger while airborne. Which one appears on landing depends on whether
        // the player was walking.
        Assert.False(anim.GetTrigger("pGroundHit") || anim.GetTrigger("pGroundHit2"));
        RunUntil(() => jm.grounded);
        // One more step after grounded turns true lets y settle at 2 and the trigger be set.
        Host.Step();
        Assert.Equal(2f, player.transform.position.y, 2);
        Assert.True(anim.GetTrigger(groundHit));
        Assert.True(anim.GetBool("grounded"));
    }

    [Fact]
    public void TheOnScreenJumpButtonJumpsOnlyFromTheGround()
    {
        Load();
        // On the ground the on-screen button sets JumpTrigger in the same step.
        jm.UIbuttonXtoSpaceKey();
        Host.Step();
        Assert.True(anim.GetTrigger("JumpTrigger"));
        player.SendMessage("AnimationMethodJump");
        Host.Run(0.2f);

        // Clearing the first trigger makes the next assertion see only new ones. After 0.2 s in
        // the air, neither the button nor Space sets it.
        anim.ResetTrigger("JumpTrigger");
        jm.UIbuttonXtoSpaceKey();
        Host.Tap(KeyCode.Space);
        Assert.False(anim.GetTrigger("JumpTrigger"));
    }

    [Fact]
    public void TheGroundComboHitsTheEnemyInFrontWhileTheCastIsOn()
    {
        Load();
        GameObject enemy = GameObject.Find("enemy1");
        enemy1Hit enemyHit = enemy.GetComponent<enemy1Hit>();
        Host.Run(0.3f);  // the enemy's canGetHit
        // Each X tap moves attackValue up by one, 1 to 3, setting A, AT and ATT in turn.
        string[] triggers = { "A", "AT", "ATT" };
        for (int i = 1; i <= 3; i++)
        {
            Host.Tap(KeyCode.X);
            Assert.Equal(i, jm.attackValue);
            Assert.True(anim.GetTrigger(triggers[i - 1]));
        }

        // Damage needs both the cast window and the enemy in front. In front without the cast, or
        // behind with it, leaves 100. In front with the cast takes 10. After AnimationCastStop,
        // 0.3 s more takes nothing further.
        enemy.transform.position = new Vector3(4f, 2f, 0);  // in front of the player facing right
        Host.Step();
        Assert.Equal(100, enemyHit.curHealth);  // no cast yet
        enemy.transform.position = new Vector3(-4f, 2f, 0);  // behind
        player.SendMessage("AnimationCastStart");
        Host.Step();
        Assert.Equal(100, enemyHit.curHealth);
        enemy.transform.position = new Vector3(4f, 2f, 0);
        Host.Step();
        Assert.Equal(90, enemyHit.curHealth);
        player.SendMessage("AnimationCastStop");
        Host.Run(0.3f);
        Assert.Equal(90, enemyHit.curHealth);
    }

    [Fact]
    public void TheOnScreenAttackButtonStepsTheComboAfterItsLatency()
    {
        Load();
        string[] triggers = { "A", "AT", "ATT" };
        for (int i = 1; i <= 3; i++)
        {
            // A press steps the combo, and a second press at once does not. 0.15 s between presses
            // is enough for the next step.
            jm.ButtonSPress();
            Assert.Equal(i, jm.attackValue);
            Assert.True(anim.GetTrigger(triggers[i - 1]));
            jm.ButtonSPress();  // at once: no step
            Assert.Equal(i, jm.attackValue);
            Host.Run(0.15f);
        }
    }

    [Fact]
    public void InTheAirXGivesTwoJumpAttacksAndDownTheDownAttackWithALatency()
    {
        Load();
        // 0.05 s after the jump the player is airborne. X then gives JumpAttack1 and JumpAttack2
        // in turn, counted by jumpAttackValue.
        Jump();
        Host.Run(0.05f);
        Host.Tap(KeyCode.X);
        Assert.Equal(1, jm.jumpAttackValue);
        Assert.True(anim.GetTrigger("JumpAttack1"));
        Assert.False(anim.GetTrigger("JumpAttack2"));
        Host.Tap(KeyCode.X);
        Assert.Equal(2, jm.jumpAttackValue);
        Assert.True(anim.GetTrigger("JumpAttack2"));
        anim.ResetTrigger("JumpAttack2");

        // Holding Down sets JumpAttack2 again at once. Then nothing comes for 0.5 s, and it is set
        // again by 0.65 s while still airborne.
        Host.Press(KeyCode.DownArrow);
        Host.Step();
        Assert.True(anim.GetTrigger("JumpAttack2"));
        anim.ResetTrigger("JumpAttack2");
        Host.Run(0.5f);
        Assert.False(anim.GetTrigger("JumpAttack2"));  // attackDownLatency
        Host.Run(0.15f);
        Assert.False(jm.grounded);
        Assert.True(anim.GetTrigger("JumpAttack2"));

        float vy = body.velocity.y;
        // The down-force event takes 15 off the vertical velocity. Skills mode makes it 60.
        player.SendMessage("AnimationJumpAttack2DownForce");
        Assert.Equal(vy - 15f, body.velocity.y, 2);
    }

    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, -1f)]
    public void ADashRunsTheWayThePlayerFacesUntilItsTimeIsUp(bool onScreen, float dir)
    {
        Load();
        // Tapping left and stepping turns the player to face left before the start x is taken.
        if (dir < 0) { Host.Tap(KeyCode.LeftArrow); Host.Step(); }
        float x0 = player.transform.position.x;
        if (onScreen) jm.UICircleToCKey(); else Host.Tap(KeyCode.C);
        Host.Step();
        Assert.True(jm.dashmode1);
        Assert.True(anim.GetTrigger("Dash"));
        Host.Run(0.5f);
        Assert.True(anim.GetBool("DashMode"));
        // 0.5 s at 30 per second gives 15.
        Assert.InRange((player.transform.position.x - x0) * dir, 14f, 16.5f);  // 30 a second

        // Both flags are off 1.05 s after the dash began, so it ends between 0.5 s and 1.05 s.
        Host.Run(0.55f);
        Assert.False(jm.dashmode1);
        Assert.False(anim.GetBool("DashMode"));
    }

    [Fact]
    public void NoDashInTheAir()
    {
        Load();
        Jump();
        Host.Run(0.1f);
        Host.Tap(KeyCode.C);
        Host.Run(0.1f);
        Assert.False(jm.dashmode1);
    }

    [Fact]
    public void TheLedgeHoldsThePlayerJumpingUpUntilSpaceOrDown()
    {
        Load(-183.5f);  // under the ledge's right edge
        climb climbChild = jm.climbChild;
        Vector3 edge = GameObject.Find("ledge").transform.FindChild("climbApplyerR").position;
        Jump();
        // Within 0.5 s the jump reaches the ledge. The hang freezes velocity, sets gravity to 0
        // and turns the player to 180.
        RunUntil(() => climbChild.hangMode, 0.5f);
        Assert.True(anim.GetBool("hangMode"));
        Assert.True(anim.GetTrigger("hang"));
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0f, body.gravityScale);
        Assert.Equal(180f, player.transform.eulerAngles.y);
        Host.Run(0.5f);
        // After half a second of hanging, the player sits exactly 0.8 below the climbApplyerR
        // point.
        Assert.Equal(new Vector3(edge.x, edge.y - 0.8f, 0), player.transform.position);

        // Space leaves the hang at once: gravity goes back to 9 and the jump gives vertical speed
        // above 40.
        Host.Tap(KeyCode.Space);
        Assert.False(climbChild.hangMode);
        Assert.True(anim.GetTrigger("jumpHang"));
        Assert.Equal(9f, body.gravityScale);
        Assert.True(body.velocity.y > 40f);

        // The jump carries above the edge and the fall catches it again.
        RunUntil(() => climbChild.hangMode, 2f);  // back down onto the edge
        Host.Press(KeyCode.DownArrow);
        Host.Run(0.3f);
        Assert.True(climbChild.hangMode);  // not in the first 0.4 s
        // hangFall comes between 0.3 s and 0.5 s after Down is held. Gravity 9 then brings the
        // player to the ground.
        RunUntil(() => anim.GetBool("hangFall"), 0.2f);
        Assert.False(climbChild.hangMode);
        Assert.Equal(9f, body.gravityScale);
        RunUntil(() => jm.grounded, 1f);
    }

    [Fact]
    public void TheRopeHoldsThePlayerUntilSpaceAndIsCaughtAgainOnlyAfterLeavingIt()
    {
        Load(-205f);  // under the rope
        ropeMode rope = player.GetComponentInChildren<ropeMode>();
        Vector3 pivot = GameObject.Find("courseRope").transform.position;
        Jump();
        // applyPosition marks the rope hold. After 0.5 s on it, the player hangs 6 below
        // courseRope's position with gravity 0.
        RunUntil(() => rope.applyPosition, 0.5f);
        Assert.True(anim.GetTrigger("ropeMode"));
        Host.Run(0.5f);
        Assert.Equal(new Vector3(pivot.x, pivot.y - 6f, 0), player.transform.position);
        Assert.Equal(0f, body.gravityScale);

        // Space releases the rope and sets cantRopeMode, so the rope the player is still touching
        // doesn't catch it again straight away.
        Host.Tap(KeyCode.Space);
        Assert.False(rope.applyPosition);
        Assert.True(rope.cantRopeMode);
        Assert.True(anim.GetTrigger("jumpHang"));
        Assert.Equal(9f, body.gravityScale);
        Host.Run(0.1f);
        Assert.False(rope.applyPosition);
        Assert.True(player.transform.position.y > pivot.y - 6f);

        RunUntil(() => !rope.cantRopeMode, 1f);  // out of the rope's top
        RunUntil(() => rope.applyPosition, 2f);  // falling back into it
    }

    [Fact]
    public void TheSlideTakesThePlayerWithoutAttacksUntilItJumpsOff()
    {
        // From x -211, walking left enters the slide within a second and snaps the player to pPos.
        Load(-211f);
        Vector3 pPos = GameObject.Find("pPos").transform.position;
        Host.Press(KeyCode.LeftArrow);
        RunUntil(() => jm.slideModeJm, 1f);
        Host.Release(KeyCode.LeftArrow);
        Assert.Equal(pPos, player.transform.position);
        Host.Step();
        Assert.True(anim.GetBool("slideMode"));

        // During the slide, neither X nor Down counts an attack or sets an attack trigger.
        Host.Tap(KeyCode.X);
        Host.Press(KeyCode.DownArrow);
        Host.Step();
        Host.Release(KeyCode.DownArrow);
        Assert.Equal(0, jm.attackValue + jm.jumpAttackValue);
        Assert.False(anim.GetTrigger("A") || anim.GetTrigger("JumpAttack1") || anim.GetTrigger("JumpAttack2"));

        // Space sets JumpSlide and leaves the slide at once. The clip event then lifts the player
        // and clears slideMode.
        Host.Tap(KeyCode.Space);
        Assert.True(anim.GetTrigger("JumpSlide"));
        Assert.False(jm.slideModeJm);
        player.SendMessage("AnimationMethodJump");
        Host.Step();
        Assert.False(anim.GetBool("slideMode"));
        Assert.True(body.velocity.y > 40f);
    }

    // kind, the hitter's x (the player's is 0), moveR, its tag: the way the player is knocked, the health lost
    [Theory]
    [InlineData(1, -3f, true, "Enemy", 1, 10f)]
    [InlineData(1, 3f, true, "Untagged", -1, 10f)]
    [InlineData(2, -3f, false, "Object", -1, 2f)]
    [InlineData(2, 3f, true, "Enemy", 1, 10f)]
    public void AHitKnocksThePlayerAwayAndShrinksTheHealthBar(int kind, float from, bool moveR, string tag, int dir, float loss)
    {
        Load();
        GameObject hitter = new GameObject("hitter");
        hitter.tag = tag;
        hitter.transform.position = new Vector3(from, 2f, 0);
        RectTransform bar = GameObject.Find("playerHB").GetComponent<RectTransform>();
        Host.Run(1.1f);  // canGetHitTimerSet after the start

        // Example from the first row: a loss of 10 leaves 190, and the bar's x scale becomes 190 /
        // 200 = 0.95.
        hit.Damage(kind, hitter.transform, 50f, moveR);
        Assert.True(anim.GetTrigger("Hit1"));
        Assert.Equal(200f - loss, hit.curHealth);
        Assert.Equal((200f - loss) / 200f, bar.localScale.x, 3);
        // X while knocked back counts no attack.
        Host.Tap(KeyCode.X);
        Assert.Equal(0, jm.attackValue);  // no attacks while knocked
        Host.Run(0.2f);
        // 50 a second for 0.2 s gives 10.
        Assert.InRange(player.transform.position.x * dir, 8f, 11f);  // 50 a second for 0.2 s

        hit.Damage(kind, hitter.transform, 50f, moveR); // not again until canGetHit returns
        Assert.Equal(200f - loss, hit.curHealth);
        // 1.05 s after the first hit, a hit counts again: 200 - 2 × loss, for example 180.
        Host.Run(0.85f);
        hit.Damage(kind, hitter.transform, 50f, moveR);
        Assert.Equal(200f - 2 * loss, hit.curHealth);
    }

    [Fact]
    public void AHeavyHitThrowsThePlayerUpAndItRollsAfterLanding()
    {
        Load();
        Host.Run(1.1f);
        // Kind 3 with force 100 sets FlyHit and lifts the player above y 6 within 0.25 s.
        hit.Damage(3, GameObject.Find("enemy1").transform, 100f, false);
        Assert.True(anim.GetTrigger("FlyHit"));
        Host.Run(0.25f);
        Assert.True(player.transform.position.y > 6f);
        RunUntil(() => jm.grounded, 2f);

        Host.Tap(KeyCode.X);  // before the landing clip: nothing
        Assert.False(anim.GetTrigger("Roll"));
        // After the landing clip's event, X with right held starts the roll. It moves on the
        // PlayerRolling layer at 30 per second, about 9 in 0.3 s.
        player.SendMessage("AnimationFlyGroundHitCanRoll");
        Host.Press(KeyCode.RightArrow);
        Host.Tap(KeyCode.X);
        Assert.True(anim.GetTrigger("Roll"));
        Assert.True(hit.startRoll);
        float x0 = player.transform.position.x;
        Host.Run(0.3f);
        Assert.InRange(player.transform.position.x - x0, 8f, 10f);  // 30 a second
        Assert.Equal(Layers.PlayerRolling, player.layer);

        // The stop event clears the roll, damage3Mode and GeneralHitStopMovement and restores the
        // Player layer, so the held arrow walks again at about 10 per 0.5 s.
        player.SendMessage("AnimationRollStopRoll");
        Assert.False(hit.startRoll || hit.damage3Mode || jm.GeneralHitStopMovement);
        Assert.Equal(Layers.Player, player.layer);
        x0 = player.transform.position.x;
        Host.Run(0.5f);
        Assert.InRange(player.transform.position.x - x0, 9f, 11f);  // walking again
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AHitLetsGoOfTheLedgeOrTheRope(bool ledge)
    {
        Load(ledge ? -183.5f : -205f);
        ropeMode rope = player.GetComponentInChildren<ropeMode>();
        Host.Run(1.1f);
        Jump();
        RunUntil(() => jm.climbChild.hangMode || rope.applyPosition, 0.5f);
        // A kind 1 hit while on the ledge or rope drops the hold and restores gravity 9.
        hit.Damage(1, GameObject.Find("enemy1").transform, 50f, false);
        Assert.False(jm.climbChild.hangMode || rope.applyPosition);
        Assert.Equal(9f, body.gravityScale);
    }

    [Fact]
    public void LosingAllHealthCostsALifeAndBelowZeroLivesEndsTheGame()
    {
        // Starting at -30 makes the return to p1 at (0, 2) show as a move.
        Load(-30f);
        menuButtons menu = Play.Find<menuButtons>("Events");
        Text chances = Play.Find<Text>("playerChances");
        Assert.Equal("x3", chances.text);

        // 200 takes all the health: a life goes (x3 to x2), the player returns to p1 with full
        // health and a full bar, and the death particle is parented to the player. gotStar2 stays
        // false.
        hit.ReduceHb(200f);
        Assert.Equal("x2", chances.text);
        Assert.False(menu.gotStar2);
        Assert.Equal(new Vector3(0, 2, 0), player.transform.position);  // p1
        Assert.Equal(200f, hit.curHealth);
        Assert.Equal(1f, GameObject.Find("playerHB").transform.localScale.x);
        Assert.Equal(player.transform, hit.deadParticleInstantiated.transform.parent);

        // Three more deaths go x2, x1, x0, x-1. At -1 the result screen and replay show, JM and
        // both renderers are off, the player doesn't move, and a further hit sets no Hit1.
        for (int i = 0; i < 3; i++) hit.ReduceHb(200f);
        Assert.Equal("x-1", chances.text);
        Assert.True(menu.resultScreen.activeSelf && menu.replay.gameObject.activeSelf);
        Assert.False(jm.enabled || hit.spriteRenderer.enabled || hit.swordRenderer.enabled);
        Vector3 at = player.transform.position;
        Host.Run(0.5f);
        Assert.Equal(at, player.transform.position);
        hit.Damage(1, GameObject.Find("enemy1").transform, 50f, false);
        Assert.False(anim.GetTrigger("Hit1"));
    }

    [Fact]
    public void SkillsModeRaisesTheSpeedsTheJumpAndTheDownAttack()
    {
        Load();
        // In skills mode walking is 35 per second (about 17.5 in 0.5 s) and the dash is 60 (about
        // 30). The extra 0.6 s lets the dash end before the jump.
        jm.SkillsModeMethod();
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.5f);
        Assert.InRange(player.transform.position.x, 16.5f, 18.5f);  // 35 a second
        Host.Release(KeyCode.RightArrow);
        Host.Tap(KeyCode.C);
        float x0 = player.transform.position.x;
        Host.Run(0.5f);
        Assert.InRange(player.transform.position.x - x0, 28f, 32f);  // 60 a second
        Host.Run(0.6f);

        Jump();
        // The jump speed equals a force of 100000 applied over one 0.02 s step and divided by the
        // mass. A mass of 1 would give 2000.
        Assert.Equal(100000f * 0.02f / body.mass, body.velocity.y, 1);
        Host.Run(0.1f);
        float vy = body.velocity.y;
        player.SendMessage("AnimationJumpAttack2DownForce");
        Assert.Equal(vy - 60f, body.velocity.y, 2);
    }

    // ---- JM1, the older controller, on a player of its own ----

    [Fact]
    public void TheOlderControllerAttacksWalksAndJumps()
    {
        Load();
        // Builds a second player by hand: Player layer, body, box, animator, JM1 at speed 20 with
        // jm's layerMask, a groundedEnd 2.1 below and a climb child. One step runs its start.
        GameObject old = Scenes.Obj("oldPlayer", null, -60, 2);
        old.layer = Layers.Player;
        old.AddComponent<Rigidbody2D>();
        Scenes.Box(old, 2, 4, false);
        Animator oldAnim = old.AddComponent<Animator>();
        JM1 jm1 = old.AddComponent<JM1>();
        jm1.pSpeed2 = 20f;
        jm1.layerMask = jm.layerMask;
        jm1.groundedEnd = Scenes.Obj("groundedEnd", old.transform, 0, -2.1f).transform;
        Scenes.Obj("climbCollider", old.transform, 1, 1.5f).AddComponent<climb>();
        Host.Step();

        // Enemies tagged Enemy at -55 and -70, on either side of the old player at -60.
        GameObject right = Scenes.Obj("rightEnemy", null, -55, 2), left = Scenes.Obj("leftEnemy", null, -70, 2);
        right.tag = left.tag = "Enemy";
        Host.Step();
        Assert.Same(right, jm1.rightEnemy);
        Assert.Same(left, jm1.leftEnemy);   // the nearest on each side, though the right one is nearer

        string[] combo = { "A", "AT", "ATT" };
        for (int i = 0; i < 3; i++)
        {
            Host.Tap(KeyCode.X);
            Assert.True(oldAnim.GetTrigger(combo[i]));
        }

        // 0.5 s left at 20 per second moves from -60 to about -70. Speed is back to 0 within 0.05
        // s of release.
        Host.Press(KeyCode.LeftArrow);
        Host.Run(0.5f);
        Host.Release(KeyCode.LeftArrow);
        Assert.Equal(180f, old.transform.eulerAngles.y);
        Assert.InRange(old.transform.position.x, -71f, -69f);
        Assert.Equal(20f, oldAnim.GetFloat("Speed"));
        Host.Run(0.05f);
        Assert.Equal(0f, oldAnim.GetFloat("Speed"));

        // Holding Space for one step sets JumpTrigger. After the clip event, 0.1 s later the
        // player is above 2.5, airborne, and the trigger has been used.
        Host.Press(KeyCode.Space);
        Host.Step();
        Assert.True(oldAnim.GetTrigger("JumpTrigger"));
        old.SendMessage("AnimationMethodJump");
        Host.Release(KeyCode.Space);
        Host.Run(0.1f);
        Assert.True(old.transform.position.y > 2.5f);
        Assert.False(oldAnim.GetTrigger("JumpTrigger"));
        Assert.False(jm1.grounded);
    }
}
