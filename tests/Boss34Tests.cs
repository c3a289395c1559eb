using UnityEngine;
using Xunit;

// Bosses 3 and 4 played from the example's scenes: runFaster (the caster "Boss4" raises "Boss3"), marathonEnd
// (Boss 4) and Bonus (its variant). Clip events are sent as the clips would send them.
public class Boss34Tests
{
    static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
    static PlayerGettingHit PlayerHit { get { return Player.GetComponent<PlayerGettingHit>(); } }
    static AudioClip Clip(int i) { return Player.GetComponent<PlayerSounds>().playrAudios[i]; }

    // ---- Boss 3, runFaster ----

    // the level's music playing, the player (facing left) steps into the Boss3Trigger at x 350
    static void EnterBoss3Trigger()
    {
        Play.Load("runFaster");
        Play.Find<GameManager>("Events").audioSource.Play();
        Player.transform.eulerAngles = new Vector3(0, 180, 0);
        Player.transform.position = new Vector3(350, 202, 0);
        Host.Step();
    }

    // the summoning played through, up to the scream's end that wakes Boss 3
    static GameObject Summoned()
    {
        EnterBoss3Trigger();
        GameObject caster = GameObject.Find("Boss4");
        Host.Run(0.6f);
        caster.SendMessage("AnimationSpel1Skil2");
        caster.SendMessage("AnimationSpelEvent");
        Host.Run(5.1f);
        caster.SendMessage("AnimationDisappearLast");
        GameObject boss = GameObject.Find("Boss3");
        boss.SendMessage("AnimationScreamLast");
        return boss;
    }

    [Fact]
    public void TheSummoningRaisesBoss3AndItsScreamWakesItAndFreesThePlayer()
    {
        EnterBoss3Trigger();
        GameManager gm = Play.Find<GameManager>("Events");
        AudioSource sound = Player.transform.FindChild("climbCollider").GetComponent<AudioSource>();
        Assert.True(gm.menuButtons1.winMode);
        Assert.False(gm.audioSource.isPlaying);
        Assert.True(CameraMovement.bossMode);
        Assert.Equal(0f, Player.transform.eulerAngles.y);
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.2f);
        Assert.InRange(Player.transform.position.x, 349.9f, 350.1f);
        Assert.Same(Clip(15), sound.clip);

        Host.Run(0.4f);
        GameObject caster = GameObject.Find("Boss4");
        Assert.True(caster.GetComponent<Animator>().GetTrigger("Spel1"));
        Assert.True(caster.transform.FindChild("energyBlast").GetComponent<ParticleSystem>().isPlaying);
        Assert.Null(GameObject.Find("Boss3Trigger"));
        caster.SendMessage("AnimationSpel1Skil2");
        Assert.Same(Clip(7), sound.clip);
        Assert.True(caster.transform.FindChild("skillAttack").GetComponent<ParticleSystem>().isPlaying);
        caster.SendMessage("AnimationSpelEvent");
        Assert.Same(Clip(16), sound.clip);
        Host.Step();
        GameObject boss = GameObject.Find("Boss3");
        Animator animator = boss.GetComponent<Animator>();
        Assert.True(animator.GetTrigger("EventUp"));
        Assert.True(Play.Find<ParticleSystem>("gateParticle").isPlaying);
        Assert.False(boss.GetComponent<BoxCollider2D>().enabled);

        Host.Run(3.1f);   // 5 a second from y 176 to 191
        Assert.True(boss.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(30f, boss.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(1, boss.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.True(caster.GetComponent<Animator>().GetTrigger("Disappear"));
        Assert.False(animator.GetTrigger("Scream"));
        Host.Run(1.9f);
        Assert.True(animator.GetTrigger("Scream"));
        Assert.InRange(boss.transform.position.y, 190.9f, 191.2f);   // on the ledge
        caster.SendMessage("AnimationDisappearLast");
        Host.Step();
        Assert.Null(GameObject.Find("Boss4"));
        Assert.False(boss.GetComponent<Boss3Movement>().enabled);

        boss.SendMessage("AnimationScreamLast");
        Assert.Same(Clip(21), gm.audioSource.clip);
        Assert.True(gm.audioSource.isPlaying);
        Assert.False(gm.menuButtons1.winMode);
        Assert.True(boss.GetComponent<Boss3Movement>().enabled);
        Host.Run(0.5f);
        Assert.True(Player.transform.position.x > 355f);
    }

    [Fact]
    public void Boss3WalksToThePlayerMeasuresTheHoleAndJumpsItUpToTheGround()
    {
        GameObject boss = Summoned();
        Boss3Movement move = boss.GetComponent<Boss3Movement>();
        Rigidbody2D body = boss.GetComponent<Rigidbody2D>();
        float takeOff = 0;
        for (int i = 0; i < 600 && takeOff == 0; i++) { Host.Step(); if (body.velocity.y > 0) takeOff = boss.transform.position.x; }
        Assert.InRange(takeOff, 470f, 480f);                 // stopped at the ledge's end (x 470)
        Assert.InRange(move.holeSizePrecise, 20f, 50f);      // the guide line's measure of the 20 wide hole
        Assert.InRange(move.yDiffrence, 14.9f, 15.1f);       // the ground's top 15 above the ledge's
        Assert.Equal(-40f, body.velocity.x);                 // BossJump: a hole under 50 ...
        Assert.InRange(body.velocity.y, 190f, 200f);         // ... and 12 to 17 up: 200, less a step of gravity
        Host.Run(1.5f);
        Assert.True(move.grounded);
        Assert.InRange(boss.transform.position.x, 380f, 446f);   // across, on the ground that ends at 450
        Assert.InRange(boss.transform.position.y, 205.9f, 206.1f);
    }
    [Theory]
    [InlineData(28f, -10f, 0f, 40f, 120f)]      // level: a hole under 50
    [InlineData(55f, -10f, 5f, 60f, 120f)]      // 50 to 60, down
    [InlineData(55f, 10f, 5f, 65f, 180f)]       // 50 to 60, up 3 to 12
    [InlineData(80f, -10f, -14f, 90f, 120f)]    // 60 to 100, down (the height taken as positive)
    [InlineData(80f, 10f, 20f, 60f, 250f)]      // 60 to 100, up 17 to 31
    [InlineData(150f, 10f, 0f, 120f, 150f)]     // 100 to 212, up under 3
    public void BossJumpsSpeedComesFromTheHolesSizeAndTheHeightBetweenTheEdges(float hole, float groundAbove, float height, float vX, float vY)
    {
        Play.Load("runFaster");
        GameObject boss = GameObject.Find("Boss3");
        Boss3Movement move = boss.GetComponent<Boss3Movement>();
        move.holeSizePrecise = hole;
        move.yGroundPosition = boss.transform.position.y + groundAbove;
        move.yDiffrence = height;
        move.xDirection = -1;
        boss.GetComponent<BossJump>().jump = true;
        Host.Step();
        Assert.Equal(new Vector2(-vX, vY), boss.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void Boss3ComesBackAtItsNearestRespawnPointOnKey7OrBelowY150()
    {
        GameObject boss = Summoned();
        Host.Tap(KeyCode.Alpha7);
        Assert.Equal(new Vector2(560, 191), (Vector2)boss.transform.position);   // nearer than (420, 206)
        boss.transform.position = new Vector3(460, 191, 0);                      // over the hole
        Host.Run(0.3f);
        Assert.InRange(boss.transform.position.y, 150f, 190f);
        for (int i = 0; i < 60 && boss.transform.position.x > 450; i++) Host.Step();
        Assert.Equal(new Vector2(420, 206), (Vector2)boss.transform.position);
        Assert.False(boss.GetComponent<Boss3Movement>().startMeasure);
    }

    [Fact]
    public void Boss3AttacksWithin35AndItsBombCostsThePlayer40AndThrowsIt()
    {
        GameObject boss = Summoned();
        Boss3Movement move = boss.GetComponent<Boss3Movement>();
        for (int i = 0; i < 600 && !move.attackMode; i++) Host.Step();
        Assert.True(boss.GetComponent<Animator>().GetTrigger("Attack"));
        Assert.InRange(move.distance, 34f, 35f);
        for (int i = 0; i < 60 && move.distance >= 32; i++) Host.Step();
        boss.SendMessage("AnimationAttackBomb");
        Assert.Equal(150f, PlayerHit.curHealth);   // 40, and the throw's own 10
        Assert.True(PlayerHit.damage3Mode);
        Assert.True(Player.GetComponent<Animator>().GetTrigger("FlyHit"));
        Assert.False(move.attackMode);
    }

    [Theory]
    [InlineData(33f, 0f, false, false)]   // out of the bomb's reach
    [InlineData(20f, -6f, true, false)]   // hanging on a ledge below the boss
    [InlineData(20f, 0f, true, true)]     // hanging at its height
    public void Boss3sBombSparesAPlayerOutOfReachOrHangingBelowIt(float dx, float dy, bool hanging, bool hurt)
    {
        GameObject boss = Summoned();
        Vector3 at = boss.transform.position;
        Player.transform.position = new Vector3(at.x - dx, at.y + dy, 0);
        Host.Step();
        Player.GetComponentInChildren<climb>().hangMode = hanging;
        boss.SendMessage("AnimationAttackBomb");
        Assert.Equal(hurt, PlayerHit.curHealth < 200f);
    }
    // ---- Boss 4, marathonEnd (and Bonus) ----

    // the level with the player put at x on the ground: Boss 4 stands at 140 (in marathonEnd asleep until
    // the player steps into BossEnable at 60)
    static GameObject Boss4Level(string level, float x)
    {
        Play.Load(level);
        Player.transform.position = new Vector3(x, 2, 0);
        Host.Step();
        return GameObject.Find("Boss4");
    }

    [Fact]
    public void BossEnableWakesBoss4AndStartsTheBossMusicOnce()
    {
        GameObject boss = Boss4Level("marathonEnd", 40);
        Boss4Movement move = boss.GetComponent<Boss4Movement>();
        AudioSource music = Play.Find<GameManager>("Events").audioSource;
        Host.Run(1f);
        Assert.True(move.stopMovement);
        Assert.Equal(140f, boss.transform.position.x);
        Host.Press(KeyCode.RightArrow);
        Host.Run(1.2f);
        Host.Release(KeyCode.RightArrow);
        Assert.False(move.stopMovement);
        Assert.Same(Clip(22), music.clip);
        Assert.True(music.isPlaying);
        Assert.Null(Play.Find<BossEnable>("BossEnable"));
        music.Stop();
        Host.Press(KeyCode.LeftArrow);
        Host.Run(0.5f);
        Host.Release(KeyCode.LeftArrow);
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.5f);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void Boss4sBulletFliesItsWayAt60AndHurtsThePlayerOrIsGoneAfter5Seconds()
    {
        GameObject boss = Boss4Level("marathonEnd", 100);
        boss.SendMessage("Attack3Value");                      // the Attack3 clip's shot, at the player's left
        BossBullet bullet = Object.FindObjectsOfType<BossBullet>()[0];
        Host.Run(0.1f);
        float x = bullet.transform.position.x;
        Host.Run(0.25f);
        Assert.InRange(x - bullet.transform.position.x, 14.9f, 15.1f);
        Host.Tap(KeyCode.Space);                              // the player jumps it
        Host.Run(1f);
        Assert.True(bullet != null);
        Assert.Equal(200f, PlayerHit.curHealth);
        Host.Run(3.7f);
        Assert.True(bullet == null);

        boss.SendMessage("Attack3Value");
        Host.Run(1f);
        Assert.Empty(Object.FindObjectsOfType<BossBullet>());
        Assert.Equal(190f, PlayerHit.curHealth);
        Assert.True(Player.GetComponent<Animator>().GetTrigger("Hit1"));     // kind 1
    }

    [Fact]
    public void Boss4sSwordRisesUnderThePlayerAndThrowsIt()
    {
        GameObject boss = Boss4Level("marathonEnd", 100);
        Boss4Movement move = boss.GetComponent<Boss4Movement>();
        boss.SendMessage("groundHit");                        // the GroundHit clip's event
        Assert.Equal(100f, move.sword.position.x);
        Assert.True(move.swordRenderer.enabled);
        Assert.Equal(200f, PlayerHit.curHealth);              // 40 away: only the sword can reach
        Host.Run(0.3f);
        Assert.True(PlayerHit.damage3Mode);                   // kind 3
        Host.Run(0.3f);
        Assert.False(move.swordRenderer.enabled);
        Assert.False(move.swordCollider.enabled);
        Assert.Equal(move.swordPositionY, move.sword.position.y);
        Assert.True(move.walk);                               // ResetSystem
    }
}
