/*
 * Loads the "Walk" or "Jog" level through Play.Load and checks Boss 1 and Boss 2 by driving the
 * Host with keys and steps, sending by hand the animation event messages that clips would send.
 * Load fills the shared fields that every helper reads, so it runs first in each test, directly or
 * through Arena or Close. Arena walks the player into the boss trigger, which wakes the boss, then
 * places the boss at a chosen gap and seeds Random so its choice of attack repeats. Strike and
 * Combo swing the player's sword; Close sets up a fight at close range. Tests also read static
 * state that the game sets, such as CameraMovement.bossMode, Random.seed and Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Bosses 1 ("Walk") and 2 ("Jog") fought as a player would: keys, the clips' animation events sent as the clips
// would, and player or boss placed where the fight would bring them.
public class Boss12Tests
{
    GameObject player;
    JM jm;
    PlayerGettingHit playerHit;
    /// <summary>
    /// Filled by Load for the loaded level: boss1 and boss1Hit stay null on "Jog", and boss2 and
    /// boss2Hit stay null on "Walk".
    /// </summary>
    Boss1Movement boss1;
    boss1GettingHit boss1Hit;
    Boss2Movement boss2;
    Boss2GettingHit boss2Hit;

    /// <summary>
    /// The boss lookups go by level name, so only "Walk" finds Boss 1 and only "Jog" finds Boss 2;
    /// any other level leaves both null.
    /// </summary>
    void Load(string level)
    {
        Play.Load(level);
        player = GameObject.FindGameObjectWithTag("Player");
        jm = player.GetComponent<JM>();
        playerHit = player.GetComponent<PlayerGettingHit>();
        boss1 = level == "Walk" ? GameObject.FindGameObjectWithTag("Boss1").GetComponent<Boss1Movement>() : null;
        boss2 = level == "Jog" ? GameObject.FindGameObjectWithTag("Boss2").GetComponent<Boss2Movement>() : null;
        boss1Hit = boss1 != null ? boss1.GetComponent<boss1GettingHit>() : null;
        boss2Hit = boss2 != null ? boss2.GetComponent<Boss2GettingHit>() : null;
    }

    /// <summary>
    /// Keeps the current y and sets z to 0, so the move only shifts the object along the course. It
    /// takes a Component, so the player's transform and either boss can go through it.
    /// </summary>
    static void MoveX(Component c, float x) { c.transform.position = new Vector3(x, c.transform.position.y, 0); }

    // walks the player right from x into the arena's trigger: true once boss mode is on
    bool WalkIn(float x)
    {
        MoveX(player.transform, x);
        Host.Press(KeyCode.RightArrow);
        // At most 60 steps. The loop stops as soon as the trigger turns on the static
        // CameraMovement.bossMode, and the key is released whether or not that happened.
        for (int i = 0; i < 60 && !CameraMovement.bossMode; i++) Host.Step();
        Host.Release(KeyCode.RightArrow);
        // One more step with the key up before the caller reads anything.
        Host.Step();
        return CameraMovement.bossMode;
    }

    // the player in the level's arena, the boss awake and `gap` to its right; Random seeded for the boss's choice
    void Arena(string level, float gap, int seed)
    {
        Load(level);
        // On "Walk", x 194 is just left of the trigger that Scenes.BuildWalk puts at x 200; on
        // "Jog" the player starts at 474.
        Assert.True(WalkIn(level == "Walk" ? 194f : 474f));
        Host.Run(1f);   // the player's first second untouchable (PlayerGettingHit.canGetHit) is over
        // The boss is moved only after it wakes, so its first choice sees the gap the caller asked
        // for: a gap of 8 puts it 8 to the right of the player.
        MoveX(level == "Walk" ? (Component)boss1 : boss2, player.transform.position.x + gap);
        // Seeded last, right before the caller steps, so the attack drawn at a given gap is the
        // same on every run.
        Random.seed = seed;
    }

    // one swing: X (the next combo stage), then the attack clip's cast window
    void Strike()
    {
        // The tap moves the combo on by one stage. The cast window is then opened and closed by
        // the messages the attack clip would send, with two steps in between so that the hit check
        // runs while it is open.
        Host.Tap(KeyCode.X);
        player.SendMessage("AnimationCastStart");
        Host.Step(); Host.Step();
        player.SendMessage("AnimationCastStop");
        if (jm.attackValue >= 3) player.SendMessage("AnimationIdleFirst");   // the combo's last clip ends
    }

    // a combo's three swings, 0.25 s apart: what `read` gives after each
    int[][] Combo(System.Func<int[]> read)
    {
        // Slot i holds what read gives after swing i + 1. The 0.25 s wait comes only before the
        // second and third swings, so the first swing follows the caller's setup at once.
        int[][] after = new int[3][];
        for (int i = 0; i < 3; i++) { if (i > 0) Host.Run(0.25f); Strike(); after[i] = read(); }
        return after;
    }

    // the player 6 left of the boss, facing it: in the arena with the boss in an attack (Boss 1's Attack3, Boss 2's
    // charge Attack1B), or beside it asleep
    void Close(string level, bool attacking)
    {
        bool walk = level == "Walk";
        // When the boss is asleep, the level is only loaded and the player moved, and the boss
        // keeps its place. On "Walk", a gap of 6 with seed 0 gives Attack3 on the next step. On
        // "Jog", seed 3 at 20 gives the charge, and only then is the boss pulled in to 6.
        if (!attacking) { Load(level); MoveX(player.transform, (walk ? (Component)boss1 : boss2).transform.position.x - 6f); }
        else if (walk) { Arena(level, 6f, 0); Host.Step(); Assert.True(boss1.attack3Mode); }
        else { Arena(level, 20f, 3); Host.Step(); Assert.True(boss2.attack1Mode); MoveX(boss2, player.transform.position.x + 6f); }
        // All three branches end with the same 0.3 s run before the caller's first swing.
        Host.Run(0.3f);
    }

    /// <summary>
    /// The jump clip's event is sent right after the tap, as the clip would send it.
    /// </summary>
    void Jump() { Host.Tap(KeyCode.Space); player.SendMessage("AnimationMethodJump"); }
    /// <summary>
    /// Compares with 200, the player's health at load in these tests, so damage of any size makes
    /// this true.
    /// </summary>
    bool Hurt() { return playerHit.curHealth < 200f; }
    static Transform Camera() { return GameObject.Find("Main Camera").transform; }
    /// <summary>
    /// Returns null when no ball is left; when there are several, it returns whichever one
    /// FindObjectsOfType lists first.
    /// </summary>
    static Boss2Ball Ball() { Boss2Ball[] all = Object.FindObjectsOfType<Boss2Ball>(); return all.Length > 0 ? all[0] : null; }

    /// <summary>
    /// walls is the tag of each level's two arena walls, and x is where WalkIn starts the player,
    /// just left of that level's trigger.
    /// </summary>
    [Theory, InlineData("Walk", "bossBlocks", 194f), InlineData("Jog", "BW", 474f)]
    public void TheArenaWakesTheBossHoldsTheCameraAndRaisesTheWalls(string level, string walls, float x)
    {
        Load(level);
        Component boss = level == "Walk" ? (Component)boss1 : boss2;
        float bossX = boss.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(bossX, boss.transform.position.x);   // asleep
        // No object with that tag may be found before the trigger, and exactly two must be found
        // after it.
        Assert.Empty(GameObject.FindGameObjectsWithTag(walls));
        GameObject enemy = GameObject.Find("enemy1");

        Assert.True(WalkIn(x));
        GameObject[] blocks = GameObject.FindGameObjectsWithTag(walls);
        Assert.Equal(2, blocks.Length);
        Vector3 camera = Camera().position;
        // The right arrow is held for 0.3 s while the camera must stay exactly where it was.
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.3f);
        Assert.Equal(camera, Camera().position);
        Assert.True(boss.transform.position.x < bossX - 1f);   // on its way to the player
        // The checks below hold only for "Walk".
        if (level != "Walk") return;
        Assert.False(enemy.activeSelf);   // GameManager.bossMode, reached through SendMessageUpwards
        Assert.All(blocks, w => Assert.True(w.layer == 0 && w.GetComponent<MeshRenderer>().enabled));
        Assert.False(GameObject.Find("bossBlockTrigger").GetComponent<BoxCollider2D>().enabled);   // once
    }

    // the arena's trigger in a level without Boss 2 raises boss mode all the same
    [Fact]
    public void TheArenaTriggerWorksWhereThereIsNoBoss2()
    {
        Load("Walk");
        // Built like the trigger in Scenes.BuildWalk, with a 4 x 40 trigger box, but at x 100, so
        // WalkIn from 96 meets it well before Boss 1's arena at 200.
        GameObject trigger = Scenes.Obj("BossModeBlocks", null, 100, 20);
        trigger.AddComponent<BossModeBlocks>();
        Scenes.Box(trigger, 4, 40, true);
        // One step, so the new trigger is in place before the player starts moving.
        Host.Step();
        Assert.True(WalkIn(96f));
    }

    /// <summary>
    /// Gap 8 gives Attack3; gap 30 gives Attack1 with seed 0 and Attack2 with seed 1; gap 70 makes
    /// the boss walk.
    /// </summary>
    [Theory, InlineData(8f, 0, "Attack3"), InlineData(30f, 0, "Attack1"), InlineData(30f, 1, "Attack2"), InlineData(70f, 0, "walk")]
    public void Boss1ChoosesItsAttackByDistance(float gap, int seed, string choice)
    {
        Arena("Walk", gap, seed);
        float x = boss1.transform.position.x;
        Animator a = boss1.animator;
        Host.Run(0.4f);
        if (choice == "Attack3") Assert.True(a.GetTrigger("Attack3") && a.GetBool("Attack3B"));
        else Assert.False(a.GetBool("Attack1") || a.GetBool("Attack2") || a.GetBool("Attack3B"));   // a short wait
        Host.Run(0.2f);
        // Walking for 0.6 s in all, the boss covers about 6, which is 10 a second and matches
        // move.speed = 10 in Scenes.Boss1.
        if (choice == "walk") Assert.InRange(boss1.transform.position.x, x - 6.5f, x - 5.5f);
        else Assert.True(a.GetBool(choice == "Attack3" ? "Attack3B" : choice));
        // By now only Attack2 has moved the boss more than 1 toward the player.
        if (choice != "walk") Assert.Equal(choice == "Attack2", boss1.transform.position.x < x - 1f);   // the dash
    }

    [Theory, InlineData(0f, false, true), InlineData(8f, false, false), InlineData(0f, true, false)]
    public void Boss1JumpLandsHurtingAGroundedPlayerWithin13(float playerBack, bool playerJumps, bool hurt)
    {
        // Gap 25 with seed 0 gives Attack1 within 0.6 s.
        Arena("Walk", 25f, 0);
        Host.Run(0.6f);
        Assert.True(boss1.attack1Mode);
        boss1.SendMessage("AnimationAttack1");
        Rigidbody2D body = boss1.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 0 && body.velocity.x < 0);   // up and toward the player
        // Waits up to 10 steps for the boss to leave the ground, then up to 120 for it to come
        // down; the limits end the loops if either never happens.
        for (int i = 0; i < 10 && boss1.grounded; i++) Host.Step();
        for (int i = 0; i < 120 && !boss1.grounded; i++) Host.Step();
        MoveX(player.transform, player.transform.position.x - playerBack);
        Host.Step();
        if (playerJumps) { Jump(); Host.Run(0.1f); }
        // Only a player who was not moved back is within 13 of the landed boss.
        Assert.Equal(playerBack == 0f, boss1.grounded && boss1.distance < 13f);
        float cameraY = Camera().position.y;

        boss1.SendMessage("AnimationBossGHD");
        // The landing event lowers the camera by 0.6, compared to 3 decimal places.
        Assert.Equal(cameraY - 0.6f, Camera().position.y, 3);
        Assert.Equal(hurt, Hurt());
    }

    [Theory]
    [InlineData(8f, false, 1)]    // Attack3: struck
    [InlineData(30f, false, 3)]   // Attack2, the dash: thrown
    [InlineData(8f, true, 0)]     // the cast is over before the box meets the player
    public void Boss1CastHurtsThePlayerWhileOn(float gap, bool castEnds, int kind)
    {
        // Seed 1 at gap 8 or 30; the assertion below accepts either Attack3 or Attack2.
        Arena("Walk", gap, 1);
        Host.Run(0.6f);
        Assert.True(boss1.attack3Mode || boss1.attack2Mode);
        boss1.SendMessage("AnimationAttackCastTrue");
        if (castEnds) boss1.SendMessage("AnimationAttackCastFalse");
        // Up to 30 steps for the boss's cast box to reach the player.
        for (int i = 0; i < 30 && !Hurt(); i++) Host.Step();
        Assert.Equal(kind != 0, Hurt());
        // kind 1 expects Hit1 (struck), kind 3 expects FlyHit with damage3Mode (thrown), and kind
        // 0 expects neither.
        Assert.Equal(kind == 1, jm.animator.GetTrigger("Hit1"));
        Assert.Equal(kind == 3, jm.animator.GetTrigger("FlyHit") && playerHit.damage3Mode);
    }

    [Theory, InlineData(0.5f, true), InlineData(1.2f, false)]
    public void Boss1BreaksAComboThatRunsTooLong(float every, bool broken)
    {
        Close("Walk", false);
        // Swings 0.5 s apart make eight swings within 3.6 s. Each wait is 0.05 s shorter than
        // every to leave room for the steps inside Strike.
        for (float t = 0; t < 3.6f; t += every) { Strike(); Host.Run(every - 0.05f); }
        Assert.Equal(broken, boss1.attack2Mode && boss1.animator.GetBool("Attack2"));   // it strikes back: the dash
        int health = boss1Hit.curHealth;
        MoveX(player.transform, boss1.transform.position.x - 6f);   // after it again
        Strike();
        // After a broken combo, a new swing must leave the boss's health unchanged.
        Assert.Equal(broken, boss1Hit.curHealth == health);        // not to be hit meanwhile
    }

    [Fact]
    public void Boss1BreaksDownAtFortyOnTheGroundFor6SecondsThen2()
    {
        Close("Walk", true);
        Sprite red = GameObject.Find("hbRed").GetComponent<Image>().sprite;
        // The health bar starts with a sprite other than the red one and must show the red one
        // again once the break ends.
        Assert.NotEqual(red, boss1Hit.hbObject.GetComponent<Image>().sprite);
        // Two rounds: the first break lasts 6 s and the second 2 s. Before each, bossBreakLimit is
        // set so that the next strike triggers the break.
        foreach (float seconds in new float[] { 6f, 2f })
        {
            boss1Hit.bossBreakLimit = 39;   // as after some twenty hits
            Strike();
            Assert.True(boss1Hit.BreakDownMode && boss1Hit.moveBackHit1 && boss1.UniversalStopMovement);
            float x = boss1.transform.position.x;
            Host.Run(0.6f);
            Assert.True(boss1.transform.position.x > x + 10f);   // knocked back
            Assert.True(boss1.animator.GetBool("BreakMode") && boss1.smoke.isPlaying);
            Host.Run(seconds - 1.2f);   // (the hit that broke it took 0.3 s off)
            Assert.True(boss1.animator.GetBool("BreakMode"));
            // Worked for 6 s: 0.6 + 4.8 = 5.4 s after the hit the boss is still broken, and at 5.9
            // s it is not, so with the 0.3 s taken off the break ends between 5.7 and 6.2 s.
            Host.Run(0.5f);
            Assert.False(boss1.animator.GetBool("BreakMode"));
            Assert.Equal(red, boss1Hit.hbObject.GetComponent<Image>().sprite);
            MoveX(boss1, player.transform.position.x + 6f);   // back from the wall
            boss1.SendMessage("AnimationBAttacksLoop");       // the getting-up clip ends
            Host.Step();
            Assert.True(boss1.attack3Mode);                   // back in the fight
        }
    }

    // Boss 2 at 10 to 60: Random's seed 0 gives Attack3, 1 Attack2, 2 Attack4, 3 Attack1B

    // the Animator takes the triggers that its transitions use
    void Consume(Animator a) { foreach (string t in new[] { "Attack1B", "Attack2", "Attack3", "Attack4", "Walk" }) a.ResetTrigger(t); }

    /// <summary>
    /// Gap 5 gives Attack4; gap 30 gives Attack3, Attack2, Attack4 or Attack1B for seeds 0 to 3;
    /// gap 70 gives Attack3; gap 100 makes the boss walk.
    /// </summary>
    [Theory, InlineData(5f, 0, "Attack4"), InlineData(30f, 0, "Attack3"), InlineData(30f, 1, "Attack2"), InlineData(30f, 2, "Attack4")]
    [InlineData(30f, 3, "Attack1B"), InlineData(70f, 0, "Attack3"), InlineData(100f, 0, "walk")]
    public void Boss2ChoosesItsAttackByDistance(float gap, int seed, string choice)
    {
        Arena("Jog", gap, seed);
        float x = boss2.transform.position.x;
        string[] attacks = { "Attack1B", "Attack2", "Attack3", "Attack4" };
        Host.Run(0.25f);
        // At 0.25 s the trigger is already set when the gap is above 10, but at gap 5 Attack4 is
        // set only after latencyToPlayAt4.
        foreach (string attack in attacks) Assert.Equal(attack == choice && gap > 10f, boss2.animator.GetTrigger(attack));
        Host.Run(0.2f);   // latencyToPlayAt4 is over
        foreach (string attack in attacks) Assert.Equal(attack == choice, boss2.animator.GetTrigger(attack));
        Assert.Equal(choice == "Attack1B", boss2.attack1Mode);
        // Walking for 0.45 s moves the boss 4 to 5, about 9 to 11 a second.
        if (choice == "walk") Assert.InRange(boss2.transform.position.x, x - 5f, x - 4f);
    }

    [Fact]
    public void Boss2Attack4JumpsLandsWalksAndChoosesAgain()
    {
        // Gap 5 gives Attack4. Consume clears the triggers so that the checks after it see only
        // triggers set later.
        Arena("Jog", 5f, 0);
        Animator a = boss2.animator;
        Host.Run(0.45f);
        Assert.True(a.GetTrigger("Attack4"));
        Consume(a);
        boss2.SendMessage("AnimationAttack4JumpFirst");
        Rigidbody2D body = boss2.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 0 && body.velocity.x < 0);
        // While jumping, the boss and its ground child are on Scenes.Boss2Jumping;
        // AnimationGroundHitLast must put them back on their own layers.
        Assert.True(boss2.gameObject.layer == Scenes.Boss2Jumping && boss2.groundChild.layer == Scenes.Boss2Jumping);
        Host.Run(0.3f);
        Assert.False(boss2.grounded);
        boss2.SendMessage("AnimationAttack4JumpMiddle");
        Assert.True(a.GetTrigger("GroundHit"));
        for (int i = 0; i < 120 && !boss2.grounded; i++) Host.Step();
        boss2.SendMessage("AnimationGroundHitLast");
        Assert.True(boss2.gameObject.layer == Scenes.Boss2Layer && boss2.groundChild.layer == Scenes.Boss2GroundLayer);

        float x = boss2.transform.position.x;
        Host.Run(0.2f);   // it walks a moment: timeTillResetTimer's 1 s
        Assert.True(a.GetTrigger("Walk") && boss2.transform.position.x != x);
        // 0.9 s after landing there is no new choice yet; by 1.4 s Attack4 is set again.
        Host.Run(0.7f);
        Assert.False(a.GetTrigger("Attack4"));
        Host.Run(0.5f);
        Assert.True(a.GetTrigger("Attack4"));   // and chooses again
    }

    [Theory, InlineData(0f, false, true), InlineData(10f, false, false), InlineData(0f, true, false)]
    public void Boss2Attack2HurtsAGroundedPlayerWithin25(float playerBack, bool playerJumps, bool hurt)
    {
        // Seed 1 at gap 20 gives Attack2 on the first step.
        Arena("Jog", 20f, 1);
        Host.Step();
        Assert.True(boss2.animator.GetTrigger("Attack2"));
        MoveX(player.transform, player.transform.position.x - playerBack);
        // The jump comes before the 0.1 s run, so the player is off the ground when the bomb event
        // arrives.
        if (playerJumps) Jump();
        Host.Run(0.1f);
        float cameraY = Camera().position.y;
        boss2.SendMessage("AnimationAttack2Bomb");
        Assert.Equal(hurt, Hurt());
        Assert.True(boss2.smoke.isPlaying);
        Assert.Equal(cameraY - 0.6f, Camera().position.y, 3);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void Boss2ChargeHurtsWhileItsFrontCastIsOn(bool bomb)
    {
        Arena("Jog", 20f, 3);
        Host.Step();
        Assert.True(boss2.attack1Mode);
        // Without AnimationAttack1First, the charge still carries the boss more than 5 but hurts
        // no one.
        if (bomb) boss2.SendMessage("AnimationAttack1First");
        boss2.SendMessage("AnimationAttack1BLast");   // the charge
        float x = boss2.transform.position.x;
        for (int i = 0; i < 30 && !Hurt(); i++) Host.Step();
        Assert.True(boss2.transform.position.x < x - 5f);
        Assert.Equal(bomb, Hurt());
        Assert.Equal(bomb, playerHit.damage3Mode && jm.animator.GetTrigger("FlyHit"));
    }

    [Theory, InlineData("player"), InlineData("sword"), InlineData("nothing"), InlineData("close")]
    public void Boss2ThrowsThreeBallsThatHurtBreakOnTheSwordOrGoAfter10Seconds(string meets)
    {
        // Gap 30 with seed 0 gives Attack3. At 12 the boss throws no ball and turns to Attack2.
        Arena("Jog", meets == "close" ? 12f : 30f, 0);
        Host.Step();
        Animator a = boss2.animator;
        // Up to three throws, each only while Attack3 is still set; Consume before each throw
        // clears the triggers, so a trigger set again means another throw.
        for (int ball = 1; ball <= 3 && a.GetTrigger("Attack3"); ball++)
        {
            Consume(a);
            boss2.SendMessage("AnimationAttack3Bomb");
            Assert.Equal(meets == "close" ? 0 : ball, Object.FindObjectsOfType<Boss2Ball>().Length);
        }
        Assert.Equal(meets == "close", a.GetTrigger("Attack2"));   // close, it switches to Attack2
        Assert.Equal(meets != "close", boss2.timeTillReset);       // three, and it walks and chooses again
        Host.Step();
        if (meets == "player")
        {
            float x = Ball().transform.position.x;
            Host.Run(0.25f);
            // In 0.25 s the ball moves 10 toward the player, which is 40 a second; compared to 0
            // decimal places.
            Assert.Equal(x - 10f, Ball().transform.position.x, 0);   // 40 a second, the boss's way
            for (int i = 0; i < 60 && !Hurt(); i++) Host.Step();
            Assert.True(jm.animator.GetTrigger("Hit1"));
        }
        if (meets == "sword")
        {
            while (Ball().transform.position.x > player.transform.position.x + 5f) Host.Step();
            Strike();
            Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "particleExplosion2(Clone)").Length);
        }
        if (meets == "nothing")
        {
            MoveX(player.transform, boss2.transform.position.x + 10f);   // over the boss, out of the balls' way
            // At 9.8 s the ball is still there, just short of 10 s; 0.3 s later it is gone.
            Host.Run(9.8f);
            Assert.NotNull(Ball());
            Host.Run(0.3f);
        }
        Host.Step();
        Assert.Null(Ball());
        Assert.Equal(meets == "player", Hurt());
    }

    [Theory, InlineData("Walk", true), InlineData("Walk", false), InlineData("Jog", true), InlineData("Jog", false)]
    public void TheBossTakesHitsByComboStageAndAThirdDuringItsAttackKnocksItBack(string level, bool attacking)
    {
        bool walk = level == "Walk";
        Close(level, attacking);
        Component boss = walk ? (Component)boss1 : boss2;
        // after each stage: health (Boss 2's less 50) and break limit (Boss 2 wears its 40 down; here what is worn)
        int[][] c = Combo(() => walk ? new[] { boss1Hit.curHealth, boss1Hit.bossBreakLimit } : new[] { boss2Hit.curHealth - 50, 40 - boss2Hit.BreakModeLimit });
        // The first two swings take 1 each: 99, then 98. Boss 2 reads 50 less, so its 149 and 148
        // give the same numbers.
        Assert.True(c[0][0] == 99 && c[1][0] == 98);
        // The third swing takes 4 to 7 from Boss 1 (from 98 down to 94 to 91) and 3 to 4 from Boss
        // 2.
        Assert.InRange(c[2][0], walk ? 91 : 94, walk ? 94 : 95);
        Assert.InRange(c[0][1], 1, walk ? 3 : 2);
        Assert.InRange(c[2][1] - c[1][1], walk ? 2 : 3, walk ? 3 : 4);
        // Only a boss caught in an attack is knocked back by the third swing.
        Assert.Equal(attacking, walk ? boss1Hit.moveBackHit1 && boss1.animator.GetBool("Hit1B") : boss2Hit.hitMove && boss2.animator.GetTrigger("Hit1"));
        float x = boss.transform.position.x;
        Host.Run(0.6f);
        Assert.Equal(attacking, boss.transform.position.x > x + 4f);   // pushed away from the player
        // On "Walk" the boss ends with Idle2 set and its movement allowed again; on "Jog"
        // timeTillReset is set.
        Assert.Equal(attacking, walk ? boss1.animator.GetTrigger("Idle2") && !boss1.UniversalStopMovement : boss2.timeTillReset);   // back to it
    }

    [Fact]
    public void Boss2EntersBreakModeAtZeroAndAttacksFaster()
    {
        Close("Jog", true);
        boss2Hit.BreakModeLimit = 1;   // as after some fifteen hits
        Strike();
        Assert.True(boss2.animator.GetTrigger("BreakMode") && boss2.UniversalStopMovement && boss2.breakMode);
        float x = boss2.transform.position.x;
        Host.Run(0.4f);
        Assert.True(boss2.transform.position.x > x + 10f && boss2.smoke.isPlaying);   // pushed back with smoke
        for (int i = 0; i < 30 && boss2.UniversalStopMovement; i++) Host.Step();
        Assert.True(boss2.animator.GetTrigger("Scream") && boss2.animator.GetBool("BreakModeBool"));
        Assert.Equal(Play.Find<ResourcesHolder>("Events").hbRed, boss2Hit.hbObject.GetComponent<Image>().sprite);
        // Break mode shortens these two saved timers to 0.3 and 0.27.
        Assert.True(boss2.timeTillResetTimerSaver == 0.3f && boss2.latencyToPlayAT4Saver == 0.27f);

        Random.seed = 0;   // it chooses Attack3 at once
        Host.Step();
        Assert.True(boss2.animator.GetTrigger("Attack3"));
        boss2.SendMessage("AnimationAttack3Bomb");
        // The first throw in break mode sets attack3RepeatsSaver to a value from 5 to 7.
        Assert.InRange(boss2.attack3RepeatsSaver, 5, 7);
        Host.Step();
        x = Ball().transform.position.x;
        Host.Run(0.25f);
        Assert.Equal(x - 17.5f, Ball().transform.position.x, 0);   // 70 a second
    }

    /// <summary>
    /// slow is the time scale right after the killing hit; seconds is roughly how long after it the
    /// flag comes up.
    /// </summary>
    [Theory, InlineData("Walk", 0.3f, 5f), InlineData("Jog", 0.5f, 2f)]
    public void TheBossDiesAtZeroHealthInSlowMotionThenTheFlagComesUp(string level, float slow, float seconds)
    {
        bool walk = level == "Walk";
        Close(level, true);
        Component boss = walk ? (Component)boss1 : boss2;
        GameObject flag = Play.Find<GameManager>("Events").win;
        Image bar = (walk ? boss1Hit.hbObject : boss2Hit.hbObject).GetComponent<Image>();
        if (walk) boss1Hit.curHealth = 1; else boss2Hit.curHealth = 1;   // as after the fight's many hits
        float x = boss.transform.position.x;
        Strike();
        Assert.Equal(slow, Time.timeScale);
        if (walk) Assert.True(boss1Hit.dead && boss1.smoke.isPlaying && !CameraMovement.bossMode && !bar.enabled && !boss1.enabled);
        else Assert.True(boss2Hit.dead && boss2.UniversalStopMovement && boss2Hit.hbObject == null);   // its bar is gone
        Host.Run(1.5f);
        MoveX(player.transform, boss.transform.position.x - 6f);
        Strike();                                         // a hit on the dying boss delays nothing
        // In all 1.5 + (seconds - 1.55) = seconds - 0.05 after the kill, so 4.95 on "Walk". The
        // flag must still be down then and up 0.5 s later.
        Host.Run(seconds - 1.55f);
        Assert.False(flag.activeSelf);
        Assert.True(boss.transform.position.x > x + 10f);   // pushed back
        Host.Run(0.5f);
        Assert.True(flag.activeSelf);
        // After the flag comes up, the time scale is 1.7, not 1.
        Assert.Equal(1.7f, Time.timeScale);
        Assert.Equal(0.5f, boss.GetComponent<SpriteRenderer>().color.a);
        if (walk) Assert.False(boss1Hit.enabled);
        else Assert.True(boss.GetComponent<Boss2Movement>() == null && boss.GetComponent<Boss2GettingHit>() == null && boss.gameObject.layer == 0);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void Boss2GroundIsOffWhileThePlayerIsAboveIt(bool above)
    {
        Load("Jog");
        // The player at x 580, height 12 is the "above" case; at x 570, height 2 the player stands
        // on the ground.
        player.transform.position = new Vector3(above ? 580f : 570f, above ? 12f : 2f, 0);
        Host.Step();
        Assert.Equal(!above, boss2.groundChild.GetComponent<BoxCollider2D>().enabled);
    }
}
