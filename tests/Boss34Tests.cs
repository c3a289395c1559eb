/*
 * Drives Boss 3 and Boss 4 through their fights as xUnit tests. Each test loads a scene through
 * Play, moves time and keys with Host, and uses SendMessage for the animation events the clips
 * would send. It then checks health, animator triggers, positions and the bosses' public fields.
 * Summoned builds on EnterBoss3Trigger, Beside builds on Boss4Level, and Swing is the player
 * attack the Boss 4 tests share. An untouched player reads 200 health, as the spared cases assert.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Bosses 3 and 4 from the example's scenes runFaster, marathonEnd and Bonus; clip events sent as the clips would.
public class Boss34Tests
{
    /// <summary>
    /// The player is looked up by tag on every read, so it follows whichever scene Play.Load loaded
    /// last.
    /// </summary>
    static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
    static PlayerGettingHit PlayerHit { get { return Player.GetComponent<PlayerGettingHit>(); } }
    /// <summary>
    /// Indexes the player's PlayerSounds clip list; callers compare by reference with Assert.Same,
    /// so the index must be the clip the game assigns.
    /// </summary>
    static AudioClip Clip(int i) { return Player.GetComponent<PlayerSounds>().playrAudios[i]; }
    /// <summary>
    /// A trigger that a transition has already consumed reads false, so checks come soon after the
    /// event that sets it.
    /// </summary>
    static bool Trigger(GameObject go, string name) { return go.GetComponent<Animator>().GetTrigger(name); }
    /// <summary>
    /// Every move sets z to 0.
    /// </summary>
    static void Put(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); }
    static float X(GameObject go) { return go.transform.position.x; }
    static float Y(GameObject go) { return go.transform.position.y; }

    // ---- Boss 3, runFaster ----

    // the level's music playing from its start, the player (facing left) steps into the Boss3Trigger at x 350
    static void EnterBoss3Trigger()
    {
        Play.Load("runFaster");
        Assert.True(Play.Find<GameManager>("Events").audioSource.isPlaying);
        // A y rotation of 180 faces the player left; the trigger test checks that entering turns
        // it back to 0.
        Player.transform.eulerAngles = new Vector3(0, 180, 0);
        Put(Player, 350, 202);
        // One step lets the move into the trigger take effect before callers go on.
        Host.Step();
    }

    // the summoning played through, up to the scream's end that wakes Boss 3
    static GameObject Summoned()
    {
        EnterBoss3Trigger();
        var caster = GameObject.Find("Boss4");
        // The 0.6 s is where the full test finds Spel1 set (0.2 + 0.4). The 5.1 s covers its 3.1 s
        // rise and its 1.9 s wait before Disappear and Scream.
        Host.Run(0.6f);
        caster.SendMessage("AnimationSpel1Skil2");
        caster.SendMessage("AnimationSpelEvent");
        Host.Run(5.1f);
        caster.SendMessage("AnimationDisappearLast");
        var boss = GameObject.Find("Boss3");
        boss.SendMessage("AnimationScreamLast");
        return boss;
    }

    [Fact]
    public void TheSummoningRaisesBoss3AndItsScreamWakesItAndFreesThePlayer()
    {
        EnterBoss3Trigger();
        var gm = Play.Find<GameManager>("Events");
        var sound = Player.transform.FindChild("climbCollider").GetComponent<AudioSource>();
        // Entering locks the fight in: winMode is set, the level music stops, the camera goes into
        // boss mode and the player turns to face right. Holding right for 0.2 s still leaves x
        // within 0.1 of 350, and clip 15 sits on climbCollider's source.
        Assert.True(gm.menuButtons1.winMode);
        Assert.False(gm.audioSource.isPlaying);
        Assert.True(CameraMovement.bossMode);
        Assert.Equal(0f, Player.transform.eulerAngles.y);
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.2f);
        Assert.InRange(X(Player), 349.9f, 350.1f);
        Assert.Same(Clip(15), sound.clip);

        Host.Run(0.4f);
        var caster = GameObject.Find("Boss4");
        Assert.True(Trigger(caster, "Spel1"));
        Assert.True(caster.transform.FindChild("energyBlast").GetComponent<ParticleSystem>().isPlaying);
        caster.SendMessage("AnimationSpel1Skil2");
        Assert.True(caster.transform.FindChild("skillAttack").GetComponent<ParticleSystem>().isPlaying);
        caster.SendMessage("AnimationSpelEvent");
        Host.Step();
        var boss = GameObject.Find("Boss3");
        Assert.True(Trigger(boss, "EventUp"));
        Assert.True(Play.Find<ParticleSystem>("gateParticle").isPlaying);

        // From 176 to 191 is 15 units, 3 s at 5 a second; the extra 0.1 s is margin before the
        // collider and 30 gravity are checked.
        Host.Run(3.1f);   // 5 a second from y 176 to 191
        Assert.True(boss.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(30f, boss.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(Trigger(caster, "Disappear"));
        Host.Run(1.9f);
        Assert.True(Trigger(boss, "Scream"));
        caster.SendMessage("AnimationDisappearLast");
        Host.Step();
        // GameObject.Find skips destroyed objects, so a null here shows the caster gone one frame
        // after its last disappear event.
        Assert.Null(GameObject.Find("Boss4"));

        // The scream's end frees the player: the music switches to clip 21, winMode clears and
        // Boss3Movement is enabled. The right arrow pressed earlier is never released, so the
        // player then moves past 355 within half a second.
        boss.SendMessage("AnimationScreamLast");
        Assert.Same(Clip(21), gm.audioSource.clip);
        Assert.True(gm.audioSource.isPlaying);
        Assert.False(gm.menuButtons1.winMode);
        Assert.True(boss.GetComponent<Boss3Movement>().enabled);
        Host.Run(0.5f);
        Assert.True(X(Player) > 355f);
    }

    // runFaster is won at the flag past the arena, which opens marathonEnd
    [Fact]
    public void PastBoss3sArenaTheFlagWinsRunFaster()
    {
        // The fight is skipped: the player is put past the arena at 605 and walked right for a
        // second into the flag.
        Summoned();
        Put(Player, 605, 187);
        Host.Press(KeyCode.RightArrow);
        Host.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("lvl3Win"));
        Assert.True(Play.Find<menuButtons>("Events").resultScreen.activeSelf);
    }

    [Fact]
    public void Boss3WalksToThePlayerMeasuresTheHoleAndJumpsItUpToTheGround()
    {
        var boss = Summoned();
        var move = boss.GetComponent<Boss3Movement>();
        var body = boss.GetComponent<Rigidbody2D>();
        float takeOff = 0;
        // Steps up to 600 frames and records x at the first frame with upward velocity, the
        // take-off; a take-off of 0 means it never jumped, and the range check fails.
        for (int i = 0; i < 600 && takeOff == 0; i++) { Host.Step(); if (body.velocity.y > 0) takeOff = X(boss); }
        Assert.InRange(takeOff, 470f, 480f);              // stopped at the ledge's end
        Assert.InRange(move.holeSizePrecise, 20f, 50f);   // the 20 wide hole, as the guide line measured it
        Assert.InRange(move.yDiffrence, 14.9f, 15.1f);    // the ground 15 higher
        // The measured 15 rise falls in the 12 to 17 band and the hole is under 50, so the jump
        // uses -40 across and 200 up.
        Assert.Equal(-40f, body.velocity.x);              // BossJump: a hole under 50, 12 to 17 up:
        Assert.InRange(body.velocity.y, 190f, 200f);      // 200 less a step of gravity
        Host.Run(1.5f);
        Assert.True(move.grounded);
        // It lands short of the ground's end at 450, level at y 206.
        Assert.InRange(X(boss), 380f, 446f);              // on the ground that ends at 450
        Assert.InRange(Y(boss), 205.9f, 206.1f);
    }

    [Fact]
    public void Boss3ComesBackAtItsNearestRespawnPointOnKey7OrBelowY150()
    {
        var boss = Summoned();
        // Key 7 moves the boss to whichever of its two respawn points is nearer, here (560, 191).
        Host.Tap(KeyCode.Alpha7);
        Assert.Equal(new Vector2(560, 191), (Vector2)boss.transform.position);   // nearer than (420, 206)
        // Over the hole the boss drops below 190 within 0.3 s. The loop waits up to 60 frames for
        // x to fall to 450 or less, which the respawn below y 150 brings about. From 460, (420,
        // 206) is 40 away and (560, 191) is 100, so the nearer point is 420.
        Put(boss, 460, 191);                                                     // over the hole
        Host.Run(0.3f);
        Assert.InRange(Y(boss), 150f, 190f);
        for (int i = 0; i < 60 && X(boss) > 450; i++) Host.Step();
        Assert.Equal(new Vector2(420, 206), (Vector2)boss.transform.position);
        // Respawning also leaves startMeasure false.
        Assert.False(boss.GetComponent<Boss3Movement>().startMeasure);
    }

    [Fact]
    public void Boss3AttacksWithin35AndItsBombCostsThePlayer40AndThrowsIt()
    {
        var boss = Summoned();
        var move = boss.GetComponent<Boss3Movement>();
        // Waits up to 600 frames while the boss walks to the player and turns attackMode on, at a
        // distance of 34 to 35.
        for (int i = 0; i < 600 && !move.attackMode; i++) Host.Step();
        Assert.True(Trigger(boss, "Attack"));
        Assert.InRange(move.distance, 34f, 35f);
        // The bomb theory finds 33 out of reach, so the bomb event is sent only once the distance
        // is under 32, or after 60 frames.
        for (int i = 0; i < 60 && move.distance >= 32; i++) Host.Step();
        boss.SendMessage("AnimationAttackBomb");
        // 200 less 40 less 10 is 150; the bomb also ends attackMode.
        Assert.Equal(150f, PlayerHit.curHealth);   // 40, and the throw's own 10
        Assert.True(Trigger(Player, "FlyHit"));
        Assert.False(move.attackMode);
    }

    // dropping into the hole, the player hangs at the lower ledge's edge, below Boss 3 on the ledge: spared
    [Fact]
    public void Boss3sBombSparesAPlayerHangingAtTheLedgesEdge()
    {
        var boss = Summoned();
        // Put just past the hole's edge, the player falls and catches it; up to 60 frames are
        // allowed for climb to report hangMode.
        Put(Player, 467.5f, 195);
        for (int i = 0; i < 60 && !Player.GetComponentInChildren<climb>().hangMode; i++) Host.Step();
        Assert.True(Player.GetComponentInChildren<climb>().hangMode);
        // At 485 the boss is 17.5 from the player, nearer than the 33 that misses, so only hanging
        // below the ledge spares the player.
        Put(boss, 485, 191);
        Host.Step();
        boss.SendMessage("AnimationAttackBomb");
        Assert.Equal(200f, PlayerHit.curHealth);
    }

    [Theory]
    [InlineData(33f, 0f, false, false)]   // out of the bomb's reach
    [InlineData(20f, 0f, true, true)]     // hanging at its height
    public void Boss3sBombSparesAPlayerOutOfReachOrHangingBelowIt(float dx, float dy, bool hanging, bool hurt)
    {
        // The player goes dx to the boss's left and dy above it, and hangMode is forced after one
        // step. At 33 the bomb misses; at 20, on the boss's own height, hanging does not save the
        // player.
        var boss = Summoned();
        Put(Player, X(boss) - dx, Y(boss) + dy);
        Host.Step();
        Player.GetComponentInChildren<climb>().hangMode = hanging;
        boss.SendMessage("AnimationAttackBomb");
        Assert.Equal(hurt, PlayerHit.curHealth < 200f);
    }

    // ---- Boss 4, marathonEnd (and Bonus) ----

    // the level with the player put at x on the ground, past its first untouchable second: Boss 4 stands at 140
    // (in marathonEnd asleep until the player steps into BossEnable at 60)
    static GameObject Boss4Level(string level, float x)
    {
        Play.Load(level);
        Put(Player, x, 2);
        Host.Run(1f);
        return GameObject.Find("Boss4");
    }

    // the player 6 left of Boss 4, 3 seconds in when it can be hit: asleep in marathonEnd; in Bonus it has
    // walked in and chosen an attack whose clip waits
    static GameObject Beside(string level)
    {
        // The player is placed at 100 rather than walked past BossEnable at 60, and the two more
        // seconds make three since the load.
        var boss = Boss4Level(level, 100);
        Host.Run(2f);
        // The boss's x is read after the wait, so in Bonus, where it has walked in, the player
        // still ends 6 to its left.
        Put(Player, X(boss) - 6, 2);
        Host.Step();
        return boss;
    }

    // one swing of the player's ground combo (X), its cast as the swing's clip sends it
    static void Swing()
    {
        // The cast window opens and closes one frame apart, so one hit lands. The closing 0.35 s
        // keeps swings apart, and it stays inside one combo, unlike the 1.5 s pause in the combo
        // tests.
        Host.Tap(KeyCode.X);
        Player.SendMessage("AnimationCastStart");
        Host.Step();
        Player.SendMessage("AnimationCastStop");
        Host.Run(0.35f);
    }

    [Fact]
    public void BossEnableWakesBoss4AndStartsTheBossMusicOnce()
    {
        // At 40 the player is short of BossEnable at 60; 1.2 s of walking right carries it in.
        var boss = Boss4Level("marathonEnd", 40);
        var move = boss.GetComponent<Boss4Movement>();
        var music = Play.Find<GameManager>("Events").audioSource;
        Assert.True(move.stopMovement);
        Host.Press(KeyCode.RightArrow);
        Host.Run(1.2f);
        Host.Release(KeyCode.RightArrow);
        Assert.False(move.stopMovement);
        Assert.Same(Clip(22), music.clip);
        Assert.True(music.isPlaying);
        // With the music stopped by hand, leaving and entering again leaves it silent: BossEnable
        // starts it once only.
        music.Stop();
        Host.Press(KeyCode.LeftArrow);                    // out and in again
        Host.Run(0.5f);
        Host.Release(KeyCode.LeftArrow);
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.5f);
        Assert.False(music.isPlaying);
    }

    // Boss 4 woken, its fight played round by round: each choice's clip events as its clip sends them
    [Fact]
    public void Boss4ChoosesAmongItsAttacksAndAfterEachWalksOrRunsFiringABullet()
    {
        var boss = Boss4Level("marathonEnd", 58);          // in BossEnable
        var move = boss.GetComponent<Boss4Movement>();
        var seen = new HashSet<string>();
        // Rounds go on for up to 20, or until all four attacks are seen. Each round waits for the
        // boss to stop walking and choose, sends the chosen clip's events, and then checks the
        // walk or run that follows.
        for (int round = 0; round < 20 && seen.Count < 4; round++)
        {
            float x = X(boss);                                 // the player keeps 40 away
            // The player goes 40 to the boss's left, or to its right once the boss is at -150 or
            // beyond.
            Put(Player, x > -150 ? x - 40 : x + 40, 2);
            // Up to 300 frames for the choice; the wait ends when walk is off and
            // stopChoosingSystem is on.
            for (int i = 0; i < 300 && (move.walk || !move.stopChoosingSystem); i++) Host.Step();
            // Bullets are counted before the attack, so the walk or run afterwards can be checked
            // to add one bullet on a run and none on a walk.
            int bullets = Object.FindObjectsOfType<BossBullet>().Length;
            x = X(boss);
            // The set trigger names the attack. With none set, Find returns null, which falls to
            // the last branch and fails its Attack4 assert.
            string kind = System.Array.Find(new[] { "Attack1", "Disappear", "Attack3", "Attack4" }, t => Trigger(boss, t));
            seen.Add(kind);
            if (kind == "Attack1")
            {
                // Attack1, the charge, is chosen here under 15. It starts moving within 0.2 s, and
                // its clip's events then stop it and reset the system.
                Assert.True(move.distance < 15);
                Host.Run(0.2f);
                Assert.True(Mathf.Abs(X(boss) - x) > 3);   // the charge
                boss.SendMessage("AnimationMoveForwardFalse");
                boss.SendMessage("ResetSystem");
            }
            else if (kind == "Disappear")
            {
                // Once the renderer is hidden, up to 30 frames are allowed for it to come back, 2
                // from the player with Appear and Attack2 set. Bullets are recounted after that,
                // so only the following walk or run is counted.
                boss.SendMessage("DisableSpriteRenderer");
                for (int i = 0; i < 30 && !boss.GetComponent<SpriteRenderer>().enabled; i++) Host.Step();
                Assert.Equal(2f, Mathf.Abs(X(boss) - X(Player)));
                Assert.True(Trigger(boss, "Appear") && Trigger(boss, "Attack2"));
                bullets = Object.FindObjectsOfType<BossBullet>().Length;
                boss.SendMessage("ResetSystem");
            }
            else if (kind == "Attack3")
            {
                // Each Attack3Value event is one shot; the events are sent until walk turns on,
                // and the count check expects attack3Value more bullets.
                Assert.InRange(move.attack3Value, 1, 3);
                bullets += move.attack3Value;
                while (!move.walk) boss.SendMessage("Attack3Value");
            }
            else
            {
                Assert.Equal("Attack4", kind);
                // The jump, ground-hit and groundHit events are sent 0.3 s apart, and then up to
                // 60 frames are allowed for the reset to turn walk on.
                boss.SendMessage("AnimationAttack4Jump");
                Host.Run(0.3f);
                boss.SendMessage("CanPlayGroundHitTrue");
                Assert.True(Trigger(boss, "GroundHit"));
                Host.Run(0.3f);
                boss.SendMessage("groundHit");
                for (int i = 0; i < 60 && !move.walk; i++) Host.Step();
                // -1 skips this round's bullet count check.
                bullets = -1;
            }
            // A randomRangeWalkOrRun of 2 means Run at 27, which fires one bullet; any other value
            // means Walk at 7.
            bool run = move.randomRangeWalkOrRun == 2;
            Assert.True(move.walk && Trigger(boss, run ? "Run" : "Walk"));
                Assert.Equal(run ? 27f : 7f, move.walkSpeed);
            if (bullets >= 0) Assert.Equal(bullets + (run ? 1 : 0), Object.FindObjectsOfType<BossBullet>().Length);
            // Clearing the trigger keeps it from being read as the next round's walk or run.
            boss.GetComponent<Animator>().ResetTrigger(run ? "Run" : "Walk");
        }
        Assert.Equal(4, seen.Count);
    }

    [Theory]
    [InlineData("attack2Mode", true)]
    [InlineData("attack4Mode", false)]
    public void Boss4sCastHurtsThePlayerInItsReachThrowingItOnlyInAttack2(string attack, bool thrown)
    {
        var boss = Beside("marathonEnd");
        // The named public bool is set by reflection, so both attack modes share one body. In
        // either mode the cast costs 10 (200 to 190), but only attack2Mode throws the player.
        typeof(Boss4Movement).GetField(attack).SetValue(boss.GetComponent<Boss4Movement>(), true);
        boss.SendMessage("startCastTrue", 1);             // the attack clip's cast
        Host.Step();
        Assert.Equal(190f, PlayerHit.curHealth);
        Assert.Equal(thrown, Trigger(Player, "FlyHit"));
    }

    [Fact]
    public void Boss4sBulletFliesItsWayAt60AndHurtsOrIsGoneAfter5SecondsItsSwordRisesUnderThePlayer()
    {
        var boss = Boss4Level("marathonEnd", 100);
        boss.SendMessage("Attack3Value");                 // the Attack3 clip's shot, at the player's left
        var bullet = Object.FindObjectsOfType<BossBullet>()[0];
        // Measured from 0.1 s in: 0.25 s at 60 a second is 15 to the left.
        Host.Run(0.1f);
        float x = bullet.transform.position.x;
        Host.Run(0.25f);
        Assert.InRange(x - bullet.transform.position.x, 14.9f, 15.1f);
        Host.Tap(KeyCode.Space);                          // the player jumps it
        Player.SendMessage("AnimationMethodJump");
        // Jumped over, the bullet is still there 1.35 s after the shot and gone by 5.05 s, and the
        // player keeps 200.
        Host.Run(1f);
        Assert.True(bullet != null);
        Host.Run(3.7f);
        Assert.True(bullet == null);
        Assert.Equal(200f, PlayerHit.curHealth);

        // A second shot, not jumped, meets the grounded player within a second and is gone after
        // the hit.
        boss.SendMessage("Attack3Value");
        Host.Run(1f);
        Assert.Empty(Object.FindObjectsOfType<BossBullet>());
        Assert.Equal(190f, PlayerHit.curHealth);
        Assert.True(Trigger(Player, "Hit1"));             // kind 1

        var move = boss.GetComponent<Boss4Movement>();
        Host.Run(0.7f);
        // groundHit puts the sword under the player's x. It hurts 0.3 s later, 190 to 180, and 0.3
        // s after that it is hidden again with its collider off and its y back at swordPositionY.
        boss.SendMessage("groundHit");                    // the GroundHit clip's event
        Assert.Equal(X(Player), move.sword.position.x);
        Assert.True(move.swordRenderer.enabled);
        Host.Run(0.3f);
        Assert.Equal(180f, PlayerHit.curHealth);          // 40 away: only the sword reaches
        Assert.True(Trigger(Player, "FlyHit"));           // kind 3
        Host.Run(0.3f);
        Assert.False(move.swordRenderer.enabled || move.swordCollider.enabled);
        Assert.Equal(move.swordPositionY, move.sword.position.y);
        Assert.True(move.walk);                           // ResetSystem
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Boss4LosesHealthByComboStageAThirdHitKnocksItBackAndTooLongACombo(bool pause)
    {
        var boss = Beside("marathonEnd");
        var hit = boss.GetComponent<Boss4GettingHit>();
        // The first two swings take curHealth to 99 and 98; the first also takes the break limit
        // from the 50 that the break test restores to 48 or 49.
        Swing();
        Assert.Equal(99f, hit.curHealth);
        Assert.InRange(hit.BreakModeLimit, 48, 49);
        Swing();
        Assert.Equal(98f, hit.curHealth);
        Assert.False(Trigger(boss, "Hit1"));
        // A 1.5 s pause before the third swing decides the outcome: with it the boss is knocked
        // back, without it the combo has run too long and it disappears with canGetHit2 cleared.
        // Each case asserts one outcome and denies the other, and the third swing costs 3 or 4
        // either way.
        if (pause) Host.Run(1.5f);
        Swing();
        Assert.InRange(hit.curHealth, 94f, 95f);
        Assert.Equal(pause, Trigger(boss, "Hit1") && hit.moveBack);          // knocked back: it was walking in
        Assert.Equal(!pause, Trigger(boss, "Disappear") && !hit.canGetHit2);  // else the combo ran too long
    }

    // a charge cut short, by a knock-back or a combo run too long, stops: the boss does not slide on
    [Theory]
    [InlineData("marathonEnd", true)]
    [InlineData("Bonus", false)]
    public void Boss4sChargeCutShortStops(string level, bool pause)
    {
        var boss = Beside(level);
        // The charge starts from its clip event. In marathonEnd the paused third swing knocks it
        // back; in Bonus the unpaused combo runs too long. A second later moveForward must be off
        // in that level's movement script.
        boss.SendMessage("AnimationMoveForwardTrue");
        Swing();
        Swing();
        if (pause) Host.Run(1.5f);
        Swing();
        Host.Run(1f);
        Assert.False(level == "Bonus" ? boss.GetComponent<Boss4Movement1>().moveForward : boss.GetComponent<Boss4Movement>().moveForward);
    }

    [Fact]
    public void AtBreakLimit0Boss4BreaksPushedBackWithItsAttackStoppedUntilItsReset()
    {
        var boss = Beside("marathonEnd");
        var hit = boss.GetComponent<Boss4GettingHit>();
        var move = boss.GetComponent<Boss4Movement>();
        boss.SendMessage("AnimationMoveForwardTrue");     // a charge under way
        boss.SendMessage("startCastTrue", 1);
        // At 1 the swing brings the limit to 0: the boss breaks, stops moving, drops its charge
        // and cast, and is pushed back from 140. The hit-time event ends the break, restoring 50
        // and clearing stopBreakMode and stopMovement.
        hit.BreakModeLimit = 1;                           // nearly broken
        Swing();
        Assert.True(Trigger(boss, "Break"));
        Assert.True(move.stopMovement);
        Assert.False(move.moveForward || move.startCast);
        Assert.InRange(X(boss), 150f, 160f);              // pushed back from 140
        boss.SendMessage("AnimationHitTime");
        Assert.Equal(50, hit.BreakModeLimit);
        Assert.False(hit.stopBreakMode || move.stopMovement);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ADownAttackKnocksBoss4BackOnlyWhileItAppears(bool appearing)
    {
        var boss = Beside("marathonEnd");
        // Without the appear event the down attack still costs 3 or 4 health, but it sets no Hit1.
        if (appearing) boss.SendMessage("AnimationAppearAppearMode");
        // A jump, 0.1 s of rise, down held and a cast window opened a frame later make the down
        // attack.
        Host.Tap(KeyCode.Space);
        Player.SendMessage("AnimationMethodJump");
        Host.Run(0.1f);
        Host.Press(KeyCode.DownArrow);
        Host.Step();
        Player.SendMessage("AnimationCastStart");
        Host.Step();
        Assert.InRange(boss.GetComponent<Boss4GettingHit>().curHealth, 96f, 97f);
        Assert.Equal(appearing, Trigger(boss, "Hit1"));
    }

    [Theory]
    [InlineData("marathonEnd")]
    [InlineData("Bonus")]
    public void AtHealth0Boss4DiesInSlowMotionAndTwoSecondsLaterTheFlagAppears(string level)
    {
        var boss = Beside(level);
        // With dynamic, one body reads the fields of Boss4GettingHit or of Bonus's
        // Boss4GettingHit1, chosen by level.
        System.Type type = level == "Bonus" ? typeof(Boss4GettingHit1) : typeof(Boss4GettingHit);
        dynamic hit = boss.GetComponent(type);
        // At 1 health one swing kills it.
        hit.curHealth = 1f;                               // the fight nearly won
        Swing();
        Assert.True(hit.dead);
        foreach (BoxCollider2D box in (BoxCollider2D[])hit.boxColliders) Assert.False(box.enabled);
        Assert.True(boss.GetComponent<Animator>().GetBool("Dead"));
        Assert.NotNull(GameObject.Find("lastBossExplosion(Clone)"));
        Assert.Null(GameObject.Find("Boss4HB"));
        Assert.Equal(0.5f, Time.timeScale);
        Host.Run(3.4f);                                   // 1.7 seconds at half speed
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(GameObject.Find("flag"));
        // Swing's closing 0.35 s at half speed is 0.175 s of game time; with the 1.7 s that makes
        // about 1.875 s, still under two. Another 0.5 s adds at least 0.25 s and passes two, so
        // time is back to normal and the flag is there.
        Host.Run(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("flag"));
        Assert.Null(boss.GetComponent(type));
    }

    [Theory]
    [InlineData("marathonEnd")]
    [InlineData("Bonus")]
    public void Boss4sGroundColliderIsOffWhileThePlayerIsAboveIt(string level)
    {
        var boss = Beside(level);
        var ground = boss.transform.FindChild("GroundCollider").GetComponent<BoxCollider2D>();
        Assert.True(ground.enabled);
        // At y 12 the player is 10 above the ground over the boss, and the collider turns off
        // within a frame; back 6 to the left, it is on again within 0.2 s.
        Put(Player, X(boss), 12);
        Host.Step();
        Assert.False(ground.enabled);
        Put(Player, X(boss) - 6, 2);
        Host.Run(0.2f);
        Assert.True(ground.enabled);
    }

    [Fact]
    public void AfterItsFirstBreakTheBonusBoss4StaysInGeneralBreakMode()
    {
        var boss = Beside("Bonus");
        var hit = boss.GetComponent<Boss4GettingHit1>();
        var move = boss.GetComponent<Boss4Movement1>();
        // The limit of 1 lets one swing break the Bonus boss.
        hit.BreakModeLimit = 1;
        Swing();
        Assert.True(Trigger(boss, "Break"));
        // The break's end puts both scripts in GeneralBreakMode, turns the health bar to hbRed and
        // sets the limit to 999999.
        boss.SendMessage("AnimationHitTime");             // the break's end
        Assert.True(move.GeneralBreakMode && hit.GeneralBreakMode);
        Assert.Same(Play.Find<ResourcesHolder>("Events").hbRed, Play.Find<UnityEngine.UI.Image>("Boss4HB").sprite);
        Assert.Equal(999999, hit.BreakModeLimit);
        Assert.InRange(move.walkTimer, 0.1f, 1f);
        // In this mode a roll of 0 walks at 7; any other value goes at 45.
        Assert.Equal(move.randomRangeWalkOrRun == 0 ? 7f : 45f, move.walkSpeed);
        // Its shot is now a boss4Bullet2 clone, which reaches the player 6 away within 0.5 s and
        // costs 10.
        boss.SendMessage("Attack3Value");
        Assert.NotNull(GameObject.Find("boss4Bullet2(Clone)"));
        Host.Run(0.5f);
        Assert.Empty(Object.FindObjectsOfType<BossBullet1>());
        Assert.Equal(190f, PlayerHit.curHealth);
    }
}
