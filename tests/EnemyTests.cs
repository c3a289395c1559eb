/*
 * Tests the Walk scene's enemies and hazards as xUnit tests. Each test loads Walk through Play and
 * moves time and keys with Host. It then either lets the game play or sends the messages that the
 * player's cast and the clips would send: Damage for a sword hit, SendMessage names for animation
 * events. Results are read from the enemies' health fields, PlayerGettingHit, GameManager's dead
 * count and the ETrigger1 arena. Most tests wait a second after loading so the player, starting at
 * 200, can be hit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Walk's enemies and hazards: enemy1, EnemyV3, ArmoredMan, the shields, the canon, ETrigger1, axe, saw, explosions.
public class EnemyTests
{
    /// <summary>
    /// The player is found by tag on every read, so it follows each new load of Walk.
    /// </summary>
    static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
    static PlayerGettingHit PlayerHit { get { return Player.GetComponent<PlayerGettingHit>(); } }
    static GameManager Gm { get { return GameObject.Find("Events").GetComponent<GameManager>(); } }
    /// <summary>
    /// The arena's numberKilled counts only the kills it tracks; the fall test shows ArmoredMan is
    /// not one of them.
    /// </summary>
    static ETrigger1 Arena { get { return GameObject.Find("ETrigger1Enemies").GetComponent<ETrigger1>(); } }

    // the player, hittable (a second after the start), put down at x as a save point would
    static void LoadWithPlayerAt(float x, float y = 2)
    {
        Play.Load("Walk");
        Host.Run(1f);
        MovePlayer(x, y);
    }

    static void MovePlayer(float x, float y = 2)
    {
        Player.transform.position = new Vector3(x, y, 0);
        // Zeroing the velocity stops any fall or walk under way, so the player stays where it is
        // put.
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    // one swing of the sword: X, then the attack clip's cast window
    static void Swing()
    {
        Host.Tap(KeyCode.X);
        Player.SendMessage("AnimationCastStart");
        // The cast window stays open for three frames, yet it costs one hit, as the second-hit
        // theory shows.
        Host.Step(); Host.Step(); Host.Step();
        Player.SendMessage("AnimationCastStop");
    }

    static void WalkUpTo(Transform t)
    {
        Host.Press(KeyCode.RightArrow);
        // Walks right for up to 200 frames until the target is within 5, then takes one step after
        // releasing the key.
        for (int i = 0; i < 200 && t.position.x - Player.transform.position.x > 5; i++) Host.Step();
        Host.Release(KeyCode.RightArrow);
        Host.Step();
    }

    // what the player's cast sends to what it meets, a gap apart
    static void Hits(GameObject target, int times, float gap = 0.3f)
    {
        // Damage is sent with 25, but what a hit costs is the target's own: enemy1, ArmoredMan and
        // the shields lose 10, EnemyV3 5. The gap before each send, 0.3 s unless given, keeps hits
        // from merging.
        for (int i = 0; i < times; i++) { Host.Run(gap); target.SendMessage("Damage", 25); }
    }

    // EnemyV3 chooses under 15 at random; until it takes this attack, the other one's clip ends and it chooses again
    static void ChooseUntil(EnemeyV3Movement move, string attack)
    {
        for (int i = 0; i < 20 && !move.animator.GetTrigger(attack); i++)
        {
            // Each try resets the attacks and clears both triggers before a frame, so a leftover
            // trigger of the other attack cannot pass for a new choice; 20 tries bound the random
            // search.
            move.SendMessage("UniversalResetAttacks");
            move.animator.ResetTrigger("Attack4Ready");
            move.animator.ResetTrigger("Attack3");
            Host.Step();
        }
        Assert.True(move.animator.GetTrigger(attack));
    }

    static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

    static int Spawned() { return Object.FindObjectsOfType<enemy1Movement>().Length - 2; }   // but enemy1 and e1

    /// <summary>
    /// Unity's == treats a destroyed object as null, so this reads true once the destroy has taken
    /// effect.
    /// </summary>
    static bool Dead(Object o) { return o == null; }

    static float Health(GameObject go)
    {
        // Takes the first MonoBehaviour with a public curHealth field and converts its value to
        // float, so int and float health fields compare alike.
        MonoBehaviour m = go.GetComponents<MonoBehaviour>().First(b => b.GetType().GetField("curHealth") != null);
        return System.Convert.ToSingle(m.GetType().GetField("curHealth").GetValue(m));
    }

    // ---- the jobs ----

    [Fact]
    public void Enemy1WalksUpWaitsChargesAndHurtsThePlayerItTouches()
    {
        LoadWithPlayerAt(40);
        GameObject e = GameObject.Find("enemy1");
        enemy1Movement move = e.GetComponent<enemy1Movement>();
        Host.Run(0.5f);
        // Half a second in, enemy1 has moved left of 59 at Speed 5, toward the player at 40.
        Assert.True(e.transform.position.x < 59f);
        Assert.Equal(5f, move.animator.GetFloat("Speed"));

        // Within 10 it stops at Speed 0 and attacks between 1.4 and 1.6 s later.
        for (int i = 0; i < 300 && move.distance >= 10; i++) Host.Step();
        Assert.Equal(0f, move.animator.GetFloat("Speed"));
        Host.Run(1.4f);
        Assert.False(move.attack1);
        Host.Run(0.2f);
        Assert.True(move.attack1);
        Assert.True(move.animator.GetTrigger("Attack1"));

        // The player walks into the charging enemy for up to 60 frames, until it is hurt.
        Host.Press(KeyCode.RightArrow);
        for (int i = 0; i < 60 && PlayerHit.curHealth == 200; i++) Host.Step();
        Host.Release(KeyCode.RightArrow);
        Assert.Equal(190f, PlayerHit.curHealth);
        Assert.Equal(-1, PlayerHit.hitSide);          // kind 2: pushed left, away from it
        Assert.True(PlayerHit.animator.GetTrigger("Hit1"));
    }

    [Fact]
    public void Enemy1TakesTheCombosHitsWithItsBarAndDiesWithAnExplosion()
    {
        LoadWithPlayerAt(0);
        GameObject e = GameObject.Find("enemy1");
        enemy1Hit hit = e.GetComponent<enemy1Hit>();
        MovePlayer(e.transform.position.x - 4);
        float x = e.transform.position.x;
        // A swing from 4 to its left costs 10 of 100, knocks it over 1 to the right and scales its
        // bar to 90/100 = 0.9.
        Swing();
        Assert.Equal(90, hit.curHealth);
        Assert.True(e.transform.position.x > x + 1);   // knocked back
        Assert.Equal(0.9f, hit.hb2.localScale.x, 3);
        Assert.True(hit.hbObject.GetComponent<Image>().enabled);
        // The bar sits 50 left of and 25 above the enemy's screen point, and it uses the position
        // the enemy had before the frame.
        Vector3 was = e.transform.position;           // put on screen where it stood as the frame began
        Host.Step();
        Vector3 screen = Camera.main.WorldToScreenPoint(was);
        Assert.InRange(hit.hb2.position.x - (screen.x - 50), -1f, 1f);
        Assert.InRange(hit.hb2.position.y - (screen.y + 25), -1f, 1f);

        RectTransform bar = hit.hb2;
        // 9 hits of 10 take 90 to 0; the bar is kept so its own destruction can be checked too.
        Hits(e, 9);
        Host.Step();
        Assert.True(Dead(e) && Dead(bar));
        Assert.Equal(1, Count("particleExplosion2(Clone)"));
        Assert.Equal(1, Gm.numberOfDeadEnemies);
        Assert.Equal(1, Arena.numberKilled);
    }

    [Fact]
    public void EnemyV3WalksTowardThePlayerWhileThereIsGroundAhead()
    {
        LoadWithPlayerAt(440);                        // across the pit from its ground
        GameObject e = GameObject.Find("EnemyV3");
        Host.Run(1f);
        // From about 510 it stops between 501.5 and 502 with canWalk false, short of the player
        // across the pit.
        Assert.InRange(e.transform.position.x, 509f, 511f);
        Host.Run(1.5f);
        Assert.InRange(e.transform.position.x, 501.5f, 502f);   // the walk guide has left the ground
        Assert.False(e.GetComponent<EnemeyV3Movement>().canWalk);
    }

    [Fact]
    public void EnemyV3ChoosesAnAttackUnder15AndItsThrustThrowsThePlayer()
    {
        LoadWithPlayerAt(530);
        EnemeyV3Movement move = GameObject.Find("EnemyV3").GetComponent<EnemeyV3Movement>();
        // Attack4Ready is the thrust.
        ChooseUntil(move, "Attack4Ready");

        // the Attack4 clip: it stops turning, lunges forward, its cast is on
        move.SendMessage("AnimationstopRotating");
        move.SendMessage("AnimationMoveForward");
        Host.Run(0.2f);
        move.SendMessage("AnimationCastTrue");
        // The cast throws the player for 10 and is switched off after the hit.
        Host.Step();
        Assert.True(PlayerHit.damage3Mode);          // kind 3: thrown
        Assert.True(PlayerHit.animator.GetTrigger("FlyHit"));
        Assert.Equal(190f, PlayerHit.curHealth);
        Assert.False(move.cast);
    }

    [Fact]
    public void EnemyV3JumpsAndItsLandingBombs()
    {
        LoadWithPlayerAt(530);
        EnemeyV3Movement move = GameObject.Find("EnemyV3").GetComponent<EnemeyV3Movement>();
        ChooseUntil(move, "Attack3");
        // After the jump event it is airborne 0.2 s later. It lands within 120 frames and walks
        // again a frame after landing, and its landing bomb costs 10 without throwing the player.
        move.SendMessage("AnimationAttack3Jump");
        Host.Run(0.2f);
        Assert.False(move.grounded);
        for (int i = 0; i < 120 && !move.grounded; i++) Host.Step();
        Host.Step();
        Assert.True(move.animator.GetTrigger("Walk"));
        Assert.Equal(190f, PlayerHit.curHealth);       // the bomb: kind 1
        Assert.False(PlayerHit.damage3Mode);
        Assert.Equal(Player.transform.position.y - 0.6f, Camera.main.transform.position.y, 3);   // the shake
    }

    [Fact]
    public void EnemyV3HitsCost5PushItBackAndUseUpItsBreakLimit()
    {
        LoadWithPlayerAt(560);
        GameObject e = GameObject.Find("EnemyV3");
        Enemy1V3GettingHit hit = e.GetComponent<Enemy1V3GettingHit>();
        Host.Step();                                  // it turns to the player
        float x = e.transform.position.x;
        // Each hit costs 5 of 100: one hit, then three 0.35 s apart, give 80. canGetHit2 is then
        // false, and a hit 0.3 s later costs nothing; 0.8 s after that it is hittable again at 75.
        e.SendMessage("Damage", 25);
        Host.Run(0.3f);
        Assert.Equal(95f, hit.curHealth);
        Assert.True(e.transform.position.x < x - 2);    // pushed away from the player
        Hits(e, 3, 0.35f);
        Host.Step();
        Assert.Equal(80f, hit.curHealth);
        Assert.False(hit.canGetHit2);
        Hits(e, 1);
        Assert.Equal(80f, hit.curHealth);             // unhittable for a while
        Host.Run(0.5f);
        Hits(e, 1);
        Assert.Equal(75f, hit.curHealth);
    }

    [Fact]
    public void ArmoredManWalksToAPlayerWithin70AndBackHomeWhenFar()
    {
        LoadWithPlayerAt(850);
        GameObject a = GameObject.Find("ArmoredMan");
        Animator animator = a.GetComponent<Animator>();
        // The player at 850 is 50 from ArmoredMan's home at 900, inside 70, so it walks to about
        // 890 in a second. At 700 the player is 200 away, and within 1.2 s it is back at 900 and
        // idle.
        Host.Run(1f);
        Assert.InRange(a.transform.position.x, 889f, 891f);
        Assert.True(animator.GetBool("Walk"));
        MovePlayer(700);
        Host.Run(1.2f);
        Assert.Equal(900f, a.transform.position.x, 2);
        Assert.True(animator.GetBool("Idle"));
        Assert.False(animator.GetBool("Walk"));
    }

    [Fact]
    public void ArmoredMansShieldBreaksThenItsBodyTakesHitsAttacksAndDies()
    {
        LoadWithPlayerAt(893);
        GameObject a = GameObject.Find("ArmoredMan");
        ArmoredManMovement move = a.GetComponent<ArmoredManMovement>();
        ArmoredManGetHit body = a.GetComponent<ArmoredManGetHit>();
        GameObject shield = a.transform.FindChild("shield").gameObject;
        Shield s = shield.GetComponent<Shield>();
        // The swing meets the shield, not the body: the shield is at 90 and the body still at 100.
        Swing();
        Assert.Equal(90f, s.curHealth);
        Assert.Equal(100f, body.curHealth);
        // Six hits take the shield to 30 and show the broken sprite.
        Hits(shield, 6);
        Assert.Equal(30f, s.curHealth);
        Assert.Equal("shieldBroken", s.spriteRenderer.sprite.name);
        // Three body hits go to the shield, 30 to 0. The breaking hit also takes the body from 100
        // to 90 and turns off the shield and semiGround.
        Hits(a, 3);                                   // a hit on its body goes to the shield
        Assert.True(move.breakMode);
        Assert.Equal(90f, body.curHealth);            // the breaking hit goes on to the body
        Assert.True(move.animator.GetTrigger("Break"));
        Assert.False(shield.activeSelf);
        Assert.False(a.transform.FindChild("semiGround").gameObject.activeSelf);
        Assert.Equal(1, Count("orangeExplosion(Clone)"));

        // pushed back, it is open: walk up to it and swing
        Host.Run(0.8f);
        // Once the break has pushed it back, a swing costs the body 10 and it answers with
        // Attack1, whose bomb costs the player 10.
        WalkUpTo(a.transform);
        Swing();
        Assert.Equal(80f, body.curHealth);
        Assert.True(move.animator.GetTrigger("Attack1"));
        move.SendMessage("AnimationAttack1Bomb");
        Assert.Equal(190f, PlayerHit.curHealth);

        RectTransform bar = body.hb2;
        // 8 hits of 10, 0.35 s apart, take 80 to 0.
        Hits(a, 8, 0.35f);
        Host.Step();
        Assert.True(Dead(a) && Dead(bar));
        Assert.Equal(1, Count("particleExplosion3(Clone)"));
        Assert.Equal(1, Gm.numberOfDeadEnemies);
    }

    [Fact]
    public void TheLoneShieldFlashesCracksAndBreaksWithABlueExplosion()
    {
        LoadWithPlayerAt(996);
        GameObject shield = GameObject.Find("shieldNoHolder");
        ShieldNoHolder s = shield.GetComponent<ShieldNoHolder>();
        // The swing costs 10 and flashes alpha to 0.5, which is back to 1 within 0.1 s.
        Swing();
        Assert.Equal(90f, s.curHealth);
        Assert.Equal(0.5f, s.spriteRenderer.color.a);
        Host.Run(0.1f);
        Assert.Equal(1f, s.spriteRenderer.color.a);
        // 5 hits reach 40 still showing shield3, the 6th at 30 shows shieldBroken3, and 3 more
        // reach 0.
        Hits(shield, 5);
        Assert.Equal("shield3", s.spriteRenderer.sprite.name);    // 40: not yet broken
        Hits(shield, 1);
        Assert.Equal("shieldBroken3", s.spriteRenderer.sprite.name);
        Hits(shield, 3);
        Host.Step();
        Assert.False(shield.activeSelf);
        Assert.Equal(1, Count("blueExplosion(Clone)"));
    }

    [Fact]
    public void TheCanonsBulletsStartAgainAlongItsAngleHurtAndTheCanonBreaks()
    {
        LoadWithPlayerAt(1440);                       // the bullets of the start have flown by
        GameObject canon = GameObject.Find("canon");
        Transform bPos = canon.transform.FindChild("bPos"), bullet2 = canon.transform.FindChild("bullet2");
        // With the player in reach, bullet2 is still left of 1400 at 6.95 s and back within 1.5 of
        // bPos at 7 s. The slope of its offset is tan 190°, and the negative x picks the leftward
        // heading of that line.
        Host.Run(6.95f);
        Assert.True(bullet2.position.x < 1400);
        Host.Run(0.05f);                              // 7 s within its reach
        Assert.True(Vector3.Distance(bPos.position, bullet2.position) < 1.5f);
        Vector3 d = bullet2.position - bPos.position;
        Assert.Equal(System.Math.Tan(190 * System.Math.PI / 180), d.y / d.x, 3);
        Assert.True(d.x < 0);

        // Up to 60 frames for it to fly into the player and turn off, costing 10 and pushing left.
        for (int i = 0; i < 60 && bullet2.gameObject.activeSelf; i++) Host.Step();
        Assert.False(bullet2.gameObject.activeSelf);
        Assert.Equal(190f, PlayerHit.curHealth);
        Assert.Equal(-1, PlayerHit.hitSide);          // kind 1: away from the bullet

        Host.Run(0.5f);
        // After 0.5 s the player walks up, and one swing destroys the canon.
        WalkUpTo(canon.transform);
        Swing();
        Assert.True(Dead(canon));
        Assert.Equal(1, Count("particleExplosion(Clone)"));
    }

    [Fact]
    public void ETrigger1RaisesItsWallsSpawnsTenAndLowersThemWhenTheyAreKilled()
    {
        LoadWithPlayerAt(-100);
        ETrigger1 arena = Arena;
        Assert.All(arena.blockWalls, w => Assert.False(w.activeSelf));
        // Walking left from -100 into the trigger raises every wall. Two enemies spawn at once,
        // there are still two at 0.45 s, and there are ten by 2.15 s.
        Host.Press(KeyCode.LeftArrow);
        for (int i = 0; i < 60 && !arena.onTriggerEnter; i++) Host.Step();
        Host.Release(KeyCode.LeftArrow);
        Assert.All(arena.blockWalls, w => Assert.True(w.activeSelf));
        Assert.Equal(2, Spawned());
        Host.Run(0.45f);
        Assert.Equal(2, Spawned());
        Host.Run(1.7f);
        Assert.Equal(10, Spawned());

        // Each round hits every spawned clone once, 0.25 s apart, for up to 12 rounds; once
        // Spawned reaches 0 the walls are down.
        for (int round = 0; round < 12 && Spawned() > 0; round++)
        {
            foreach (enemy1Hit e in Object.FindObjectsOfType<enemy1Hit>())
                if (e.name == "RDEnemey1(Clone)") e.SendMessage("Damage", 25);
            Host.Run(0.25f);
        }
        Assert.Equal(0, Spawned());
        Assert.All(arena.blockWalls, w => Assert.False(w.activeSelf));
    }

    // the axe's swing and the saw's turn bring them onto the player beside them
    [Theory]
    [InlineData("axe", 1)]
    [InlineData("saw", -1)]
    public void HazardsHurtThePlayerTowardTheirSide(string name, int side)
    {
        LoadWithPlayerAt(0);
        Transform hazard = GameObject.Find(name).transform;
        // Three to the hazard's left the player is untouched; with the hazard moved onto the
        // player the hit costs 10, and hitSide is 1 for the axe and -1 for the saw.
        MovePlayer(hazard.position.x - 3);
        Host.Step();
        Assert.Equal(200f, PlayerHit.curHealth);
        hazard.position = Player.transform.position;
        Host.Step();
        Assert.Equal(190f, PlayerHit.curHealth);
        Assert.Equal(side, PlayerHit.hitSide);
        Assert.True(PlayerHit.animator.GetTrigger("Hit1"));
    }

    // dropped out of the world (as a fall would take it), each dies as at 0 health; the pieces of its
    // explosion go after 3 s, but not the one named to stay
    [Theory]
    [InlineData("enemy1", "particleExplosion2(Clone)", 1, "PCubeExplode")]
    [InlineData("EnemyV3", "particleExplosion3(Clone)", 1, "PCubeExplode2")]
    [InlineData("ArmoredMan", "particleExplosion3(Clone)", 0, "PCubeExplode2")]
    public void AnEnemyFallenOutOfTheWorldDiesAndItsExplosionsPiecesGoAfter3s(string name, string explosion, int kind1, string stays)
    {
        Play.Load("Walk");
        Host.Step();
        GameObject e = GameObject.Find(name);
        // The bar is captured before the fall so its destruction can be checked too.
        Object bar = e.transform.FindChild("Canvas").GetChild(0).gameObject;
        // Moved to y -1600 a frame after loading, the enemy dies on the next frame. numberKilled
        // counts enemy1 and EnemyV3 but not ArmoredMan.
        e.transform.position = new Vector3(0, -1600, 0);
        Host.Step();
        Assert.True(Dead(e) && Dead(bar));
        Assert.Equal(1, Count(explosion));
        Assert.Equal(1, Gm.numberOfDeadEnemies);
        Assert.Equal(kind1, Arena.numberKilled);
        // The three PCube pieces are still there at 2.9 s and gone by 3.1 s, while one piece named
        // for the case stays.
        Assert.Equal(3, Count("PCube"));
        Host.Run(2.9f);
        Assert.Equal(3, Count("PCube"));
        Host.Run(0.2f);
        Assert.Equal(0, Count("PCube"));
        Assert.Equal(1, Count(stays));
    }

    // ---- the rules they rest on ----

    [Theory]
    [InlineData("enemy1", 85)]
    [InlineData("EnemyV3", 155)]
    public void EnemiesStayPutWhileThePlayerIsBeyondTheirReach(string name, float dx)
    {
        Play.Load("Walk");
        Transform e = GameObject.Find(name).transform;
        float x = e.position.x;
        // enemy1 gets the player 85 to its left and EnemyV3 155 to its right; neither moves in a
        // second.
        MovePlayer(x + (name == "enemy1" ? -dx : dx));
        Host.Run(1f);
        Assert.Equal(x, e.position.x, 3);
    }

    // a swing's cast lasts some frames, yet costs one hit
    [Theory]
    [InlineData("enemy1")]
    [InlineData("EnemyV3")]
    [InlineData("ArmoredMan/shield")]
    [InlineData("shieldNoHolder")]
    public void ASecondHitRightAfterAHitCostsNothing(string name)
    {
        Play.Load("Walk");
        Host.Run(0.6f);
        string[] path = name.Split('/');
        // A name with '/' reaches the shield under ArmoredMan.
        GameObject target = path.Length == 1 ? GameObject.Find(name) : GameObject.Find(path[0]).transform.FindChild(path[1]).gameObject;
        float before = Health(target);
        // Two Damage messages 1/60 s apart cost one hit: 10, or 5 for EnemyV3.
        Hits(target, 2, 1 / 60f);
        Host.Step();
        Assert.Equal(before - (name == "EnemyV3" ? 5 : 10), Health(target));
    }

    // the bombs hurt a grounded player within 18 only; they shake the camera anyway
    [Theory]
    [InlineData("EnemyV3", "Attack4Bomb", 19, 2)]
    [InlineData("EnemyV3", "Attack4Bomb", 10, 12)]
    [InlineData("ArmoredMan", "AnimationAttack1Bomb", -19, 2)]
    [InlineData("ArmoredMan", "AnimationAttack1Bomb", -10, 12)]
    public void ABombMissesAPlayerBeyond18OrInTheAir(string name, string bomb, float dx, float y)
    {
        LoadWithPlayerAt(0);
        // At 19 on the ground the player is beyond 18; at 10 but y 12 it is in the air.
        // ArmoredMan's cases put the player on its left, and the camera drops 0.6 from where it
        // was before the bomb in every case.
        MovePlayer(GameObject.Find(name).transform.position.x + dx, y);
        Host.Step();
        float cameraY = Camera.main.transform.position.y;
        GameObject.Find(name).SendMessage(bomb);
        Assert.Equal(200f, PlayerHit.curHealth);
        Assert.Equal(cameraY - 0.6f, Camera.main.transform.position.y, 3);
    }

    [Fact]
    public void TheSawWaitsItsTimerBetweenHits()
    {
        LoadWithPlayerAt(1250);
        // At 1250 the saw is already on the player. canHitTime is off at once and still off 0.05 s
        // later, and it is on again by 0.11 s, with only 10 lost.
        Host.Step();
        sawHit saw = Play.Find<sawHit>("saw");
        Assert.False(saw.canHitTime);
        Host.Run(0.05f);
        Assert.False(saw.canHitTime);
        Host.Run(0.06f);
        Assert.True(saw.canHitTime);
        Assert.Equal(190f, PlayerHit.curHealth);
    }

    [Fact]
    public void InstantiateE1FindsItsE1()
    {
        Play.Load("Walk");
        // Right after loading, instantiateE1's enemy1 field is the e1 object found by name.
        Assert.Same(GameObject.Find("e1"), Play.Find<instantiateE1>("instantiateE1").enemy1);
    }
}
