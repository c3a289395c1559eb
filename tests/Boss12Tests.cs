using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Bosses 1 ("Walk") and 2 ("Jog"), fought as a player would: keys, the clips' animation events sent as the clips
// would send them, and the odd placement of player or boss where the fight would bring them.
public class Boss12Tests
{
    const int Boss2Layer = Scenes.Boss2Layer, Boss2Jumping = Scenes.Boss2Jumping, Boss2GroundLayer = Scenes.Boss2GroundLayer;

    GameObject player;
    JM jm;
    PlayerGettingHit playerHit;

    void Load(string level)
    {
        Play.Load(level);
        player = GameObject.FindGameObjectWithTag("Player");
        jm = player.GetComponent<JM>();
        playerHit = player.GetComponent<PlayerGettingHit>();
    }

    static void MoveX(GameObject go, float x) { go.transform.position = new Vector3(x, go.transform.position.y, 0); }

    // walks the player right from x into the arena's trigger: true once boss mode is on
    bool WalkIn(float x)
    {
        MoveX(player, x);
        Host.Press(KeyCode.RightArrow);
        for (int i = 0; i < 60 && !CameraMovement.bossMode; i++) Host.Step();
        Host.Release(KeyCode.RightArrow);
        Host.Step();
        return CameraMovement.bossMode;
    }

    // one swing: X (the next combo stage), then the attack clip's cast window
    void Strike()
    {
        Host.Tap(KeyCode.X);
        player.SendMessage("AnimationCastStart");
        Host.Step(); Host.Step();
        player.SendMessage("AnimationCastStop");
        if (jm.attackValue >= 3) player.SendMessage("AnimationIdleFirst");   // the combo's last clip ends
    }

    bool Hurt() { return playerHit.curHealth < 200f; }

    // ---- Boss 1 ----

    Boss1Movement boss1;
    boss1GettingHit boss1Hit;

    void Walk()
    {
        Load("Walk");
        boss1 = GameObject.FindGameObjectWithTag("Boss1").GetComponent<Boss1Movement>();
        boss1Hit = boss1.GetComponent<boss1GettingHit>();
    }

    [Fact]
    public void Boss1ArenaStartsBossModeOnce()
    {
        Walk();
        GameObject enemy = GameObject.Find("enemy1");
        BoxCollider2D trigger = GameObject.Find("bossBlockTrigger").GetComponent<BoxCollider2D>();
        Assert.Empty(GameObject.FindGameObjectsWithTag("bossBlocks"));

        Assert.True(WalkIn(194f));
        Assert.False(enemy.activeSelf);                       // GameManager.bossMode, reached through SendMessageUpwards
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("bossBlocks");
        Assert.Equal(2, blocks.Length);
        Assert.All(blocks, b => Assert.True(b.layer == 0 && b.GetComponent<MeshRenderer>().enabled));
        Assert.False(boss1.UniversalStopMovement);
        Vector3 camera = GameObject.Find("Main Camera").transform.position;
        float x = player.transform.position.x;
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.3f);
        Assert.True(player.transform.position.x > x + 3f);
        Assert.Equal(camera, GameObject.Find("Main Camera").transform.position);
        Assert.False(trigger.enabled);
    }

    // the player in the arena, Boss 1 awake and `gap` to the player's right; Random seeded for its choice
    void Boss1Arena(float gap, int seed)
    {
        Walk();
        Assert.True(WalkIn(194f));
        Host.Run(1f);                    // the player's first second untouchable (PlayerGettingHit.canGetHit) is over
        MoveX(boss1.gameObject, player.transform.position.x + gap);
        Random.seed = seed;
    }

    [Theory]
    [InlineData(8f, 0, "Attack3")]
    [InlineData(30f, 0, "Attack1")]
    [InlineData(30f, 1, "Attack2")]
    [InlineData(70f, 0, "walk")]
    public void Boss1ChoosesItsAttackByDistance(float gap, int seed, string choice)
    {
        Boss1Arena(gap, seed);
        float x = boss1.transform.position.x;
        Animator a = boss1.animator;
        Host.Run(0.4f);
        if (choice == "Attack3") Assert.True(a.GetTrigger("Attack3") && a.GetBool("Attack3B"));
        else Assert.False(a.GetBool("Attack1") || a.GetBool("Attack2") || a.GetBool("Attack3B"));
        Host.Run(0.2f);
        if (choice == "walk") Assert.InRange(boss1.transform.position.x, x - 6.5f, x - 5.5f);
        else Assert.True(a.GetBool(choice == "Attack3" ? "Attack3B" : choice));
        if (choice != "walk") Assert.Equal(choice == "Attack2", boss1.transform.position.x < x - 1f);   // the dash
    }

    [Theory]
    [InlineData(0f, false, true)]
    [InlineData(8f, false, false)]
    [InlineData(0f, true, false)]
    public void Boss1JumpLandsHurtingAGroundedPlayerWithin13(float playerBack, bool playerJumps, bool hurt)
    {
        Boss1Arena(25f, 0);
        Host.Run(0.6f);
        Assert.True(boss1.attack1Mode);
        boss1.SendMessage("AnimationAttack1");
        Rigidbody2D body = boss1.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 0 && body.velocity.x < 0);          // up and toward the player
        Assert.Equal(22, boss1.gameObject.layer);
        for (int i = 0; i < 10 && boss1.grounded; i++) Host.Step();
        for (int i = 0; i < 120 && !boss1.grounded; i++) Host.Step();
        Assert.True(boss1.grounded && boss1.distance < 13f);
        MoveX(player, player.transform.position.x - playerBack);
        Host.Step();
        if (playerJumps) { Host.Tap(KeyCode.Space); player.SendMessage("AnimationMethodJump"); Host.Run(0.1f); }
        Transform camera = GameObject.Find("Main Camera").transform;
        float cameraY = camera.position.y;
        Assert.Equal(playerBack == 0f, boss1.distance < 13f);

        boss1.SendMessage("AnimationBossGHD");
        Assert.Equal(cameraY - 0.6f, camera.position.y, 3);
        Assert.True(boss1.smoke.isPlaying);
        Assert.Equal(21, boss1.gameObject.layer);
        Assert.Equal(hurt, Hurt());
    }

    [Theory]
    [InlineData(8f, 1, false, 1)]       // Attack3: struck
    [InlineData(30f, 1, false, 3)]      // Attack2, the dash: thrown
    [InlineData(8f, 1, true, 0)]        // the cast is over before the box meets the player
    public void Boss1CastHurtsThePlayerWhileOn(float gap, int seed, bool castEnds, int kind)
    {
        Boss1Arena(gap, seed);
        Host.Run(0.6f);
        Assert.True(boss1.attack3Mode || boss1.attack2Mode);
        boss1.SendMessage("AnimationAttackCastTrue");
        if (castEnds) boss1.SendMessage("AnimationAttackCastFalse");
        for (int i = 0; i < 30 && !Hurt(); i++) Host.Step();
        Assert.Equal(kind != 0, Hurt());
        Assert.Equal(kind == 3, playerHit.damage3Mode);
        Assert.Equal(kind == 1, jm.animator.GetTrigger("Hit1"));
        Assert.Equal(kind == 3, jm.animator.GetTrigger("FlyHit"));
    }

    // the player 6 left of Boss 1, facing it: in the arena with the boss awake (it chooses Attack3), or beside it asleep
    void Boss1Close(bool awake)
    {
        if (awake) { Boss1Arena(6f, 0); Host.Step(); Assert.True(boss1.attack3Mode); }
        else { Walk(); MoveX(player, boss1.transform.position.x - 6f); Host.Run(0.3f); }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Boss1TakesHitsByComboStageAndAThirdDuringAnAttackKnocksItBack(bool attacking)
    {
        Boss1Close(attacking);
        Strike();
        Assert.Equal(99, boss1Hit.curHealth);
        Assert.InRange(boss1Hit.bossBreakLimit, 1, 3);
        Host.Run(0.25f);
        Strike();
        Assert.Equal(98, boss1Hit.curHealth);
        int limit = boss1Hit.bossBreakLimit;
        Host.Run(0.25f);
        Strike();
        Assert.InRange(boss1Hit.curHealth, 91, 94);
        Assert.InRange(boss1Hit.bossBreakLimit, limit + 2, limit + 3);
        Assert.Equal(attacking, boss1Hit.moveBackHit1 && boss1.animator.GetBool("Hit1B"));
        float x = boss1.transform.position.x;
        Host.Run(0.6f);
        Assert.Equal(attacking, boss1.transform.position.x > x + 10f);     // pushed away from the player
        Assert.Equal(attacking, boss1.animator.GetTrigger("Idle2"));
        Assert.Equal(!attacking, boss1.UniversalStopMovement);            // back in the fight, or still asleep
    }

    [Theory]
    [InlineData(0.5f, true)]
    [InlineData(1.2f, false)]
    public void Boss1BreaksAComboThatRunsTooLong(float every, bool broken)
    {
        Boss1Close(false);
        for (float t = 0; t < 3.6f; t += every) { Strike(); Host.Run(every - 0.05f); }
        Assert.Equal(broken, boss1Hit.comboBreakCantGetHit);
        Assert.Equal(broken, boss1.attack2Mode && boss1.animator.GetBool("Attack2"));   // it strikes back: the dash
        int health = boss1Hit.curHealth;
        MoveX(player, boss1.transform.position.x - 6f);                 // after it again
        Strike();
        Assert.Equal(broken, boss1Hit.curHealth == health);
    }

    [Fact]
    public void Boss1BreaksDownAtFortyOnTheGroundFor6SecondsThen2()
    {
        Boss1Close(true);
        Sprite red = GameObject.Find("hbRed").GetComponent<Image>().sprite;
        Assert.NotEqual(red, boss1Hit.hbObject.GetComponent<Image>().sprite);
        foreach (float seconds in new float[] { 6f, 2f })
        {
            boss1Hit.bossBreakLimit = 39;            // as after some twenty hits
            Strike();
            Assert.True(boss1Hit.BreakDownMode && boss1Hit.moveBackHit1 && boss1.animator.GetBool("Hit1B"));
            Assert.True(boss1.UniversalStopMovement);
            float x = boss1.transform.position.x;
            Host.Run(0.6f);
            Assert.True(boss1.transform.position.x > x + 10f);               // knocked back
            Assert.True(boss1.animator.GetBool("BreakMode") && boss1.smoke.isPlaying);
            Host.Run(seconds - 1.2f);                 // (the hit that broke it took off 0.3 s)
            Assert.True(boss1.animator.GetBool("BreakMode"));
            Host.Run(0.5f);
            Assert.False(boss1.animator.GetBool("BreakMode"));
            Assert.Equal(red, boss1Hit.hbObject.GetComponent<Image>().sprite);
            MoveX(boss1.gameObject, player.transform.position.x + 6f);        // back from the wall
            boss1.SendMessage("AnimationBAttacksLoop");                       // the getting-up clip ends
            Host.Step();
            Assert.True(boss1.attack3Mode);                                   // back in the fight
        }
    }

    [Fact]
    public void Boss1DiesAtZeroHealthAndTheFlagComesUp()
    {
        Boss1Close(true);
        GameObject flag = Play.Find<GameManager>("Events").win;
        Image bar = boss1Hit.hbObject.GetComponent<Image>();
        Assert.True(bar.enabled);
        boss1Hit.curHealth = 1;                      // as after the fight's many hits
        Strike();
        Assert.True(boss1Hit.dead);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(boss1.smoke.isPlaying);
        Assert.False(CameraMovement.bossMode);
        Assert.False(bar.enabled || boss1.enabled);
        Host.Run(5f);                                // 1.5 s of slow time
        Assert.False(flag.activeSelf);
        Host.Run(0.5f);
        Assert.True(flag.activeSelf);
        Assert.Equal(1.7f, Time.timeScale);
        Assert.False(boss1Hit.enabled);
    }

    // ---- Boss 2 ----

    Boss2Movement boss2;
    Boss2GettingHit boss2Hit;

    void Jog()
    {
        Load("Jog");
        boss2 = GameObject.FindGameObjectWithTag("Boss2").GetComponent<Boss2Movement>();
        boss2Hit = boss2.GetComponent<Boss2GettingHit>();
    }

    // the player in the arena, Boss 2 awake and `gap` to the player's right; Random seeded for its choice
    // (at 10 to 60: seed 0 Attack3, 1 Attack2, 2 Attack4, 3 Attack1B)
    void Boss2Arena(float gap, int seed)
    {
        Jog();
        Assert.True(WalkIn(244f));
        Host.Run(1f);
        MoveX(boss2.gameObject, player.transform.position.x + gap);
        Random.seed = seed;
    }

    [Fact]
    public void Boss2ArenaWakesTheBossAndRaisesTheWalls()
    {
        Jog();
        Host.Run(0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("BW"));
        Assert.Equal(350f, boss2.transform.position.x);                      // asleep

        Assert.True(WalkIn(244f));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("BW").Length);
        Assert.False(boss2.UniversalStopMovement);
        Vector3 camera = GameObject.Find("Main Camera").transform.position;
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.3f);
        Assert.Equal(camera, GameObject.Find("Main Camera").transform.position);
        Assert.True(boss2.transform.position.x < 349f);                     // on its way to the player
    }

    [Theory]
    [InlineData(5f, 0, "Attack4")]
    [InlineData(30f, 0, "Attack3")]
    [InlineData(30f, 1, "Attack2")]
    [InlineData(30f, 2, "Attack4")]
    [InlineData(30f, 3, "Attack1B")]
    [InlineData(70f, 0, "Attack3")]
    [InlineData(100f, 0, "walk")]
    public void Boss2ChoosesItsAttackByDistance(float gap, int seed, string choice)
    {
        Boss2Arena(gap, seed);
        float x = boss2.transform.position.x;
        Animator a = boss2.animator;
        string[] attacks = { "Attack1B", "Attack2", "Attack3", "Attack4" };
        Host.Run(0.25f);
        foreach (string attack in attacks) Assert.Equal(attack == choice && gap > 10f, a.GetTrigger(attack));
        Host.Run(0.2f);                                                      // latencyToPlayAt4 is over
        foreach (string attack in attacks) Assert.Equal(attack == choice, a.GetTrigger(attack));
        Assert.Equal(choice == "Attack1B", boss2.attack1Mode);
        if (choice == "walk") Assert.InRange(boss2.transform.position.x, x - 5f, x - 4f);
    }

    // the Animator takes the triggers that its transitions use
    void Consume(Animator a) { foreach (string t in new[] { "Attack1B", "Attack2", "Attack3", "Attack4", "Walk" }) a.ResetTrigger(t); }

    [Fact]
    public void Boss2Attack4JumpsLandsWalksAndChoosesAgain()
    {
        Boss2Arena(5f, 0);
        Animator a = boss2.animator;
        Host.Run(0.45f);
        Assert.True(a.GetTrigger("Attack4"));
        Consume(a);
        boss2.SendMessage("AnimationAttack4JumpFirst");
        Rigidbody2D body = boss2.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 0 && body.velocity.x < 0);
        Assert.Equal(Boss2Jumping, boss2.gameObject.layer);
        Assert.Equal(Boss2Jumping, boss2.groundChild.layer);
        Host.Run(0.3f);
        Assert.False(boss2.grounded);
        boss2.SendMessage("AnimationAttack4JumpMiddle");
        Assert.True(a.GetTrigger("GroundHit"));
        for (int i = 0; i < 120 && !boss2.grounded; i++) Host.Step();
        boss2.SendMessage("AnimationGroundHitLast");
        Assert.Equal(Boss2Layer, boss2.gameObject.layer);
        Assert.Equal(Boss2GroundLayer, boss2.groundChild.layer);

        float x = boss2.transform.position.x;
        Host.Run(0.2f);                                                      // it walks a moment
        Assert.True(a.GetTrigger("Walk") && boss2.transform.position.x != x);
        Host.Run(0.7f);                                                      // a walk of timeTillResetTimer's 1 s
        Assert.False(a.GetTrigger("Attack4"));
        Host.Run(0.5f);
        Assert.True(a.GetTrigger("Attack4"));                                // and chooses again
    }

    [Theory]
    [InlineData(0f, false, true)]
    [InlineData(10f, false, false)]
    [InlineData(0f, true, false)]
    public void Boss2Attack2HurtsAGroundedPlayerWithin25(float playerBack, bool playerJumps, bool hurt)
    {
        Boss2Arena(20f, 1);
        Host.Step();
        Assert.True(boss2.animator.GetTrigger("Attack2"));
        MoveX(player, player.transform.position.x - playerBack);
        if (playerJumps) { Host.Tap(KeyCode.Space); player.SendMessage("AnimationMethodJump"); }
        Host.Run(0.1f);
        Transform camera = GameObject.Find("Main Camera").transform;
        float cameraY = camera.position.y;
        boss2.SendMessage("AnimationAttack2Bomb");
        Assert.Equal(hurt, Hurt());
        Assert.True(boss2.smoke.isPlaying);
        Assert.Equal(cameraY - 0.6f, camera.position.y, 3);
    }
}
