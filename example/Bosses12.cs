// "Jog": Boss 2 and its arena at the level's end, around the flag "Win" at 600 (GameManager.bossDied shows it):
// its floor beyond the common ground, BossModeBlocks' trigger at x 480 that wakes the boss standing at 580, the
// walls tagged "BW" at 470 and 650 that BossModeBlocks.Start hides and raises when the player steps in.
// (Boss 1 and its arena are in Walk.cs.)
using UnityEngine;

public static partial class Scenes
{
    // The layers Boss2Movement's own numbers imply
    public const int Boss2Layer = 30;         // Boss2Movement.cs:179 after the ground hit
    public const int Boss2Jumping = 28;       // Boss2Movement.cs:162 in the air: out of the player's reach
    public const int Boss2GroundLayer = 15;   // Boss2Movement.cs:180 for its "Ground"; JM.cs:420 never hurts layer 15

    static partial void JogBosses(GameObject events)
    {
        float y0 = GroundTop("Jog");

        // the player's sword reaches Boss 2 on its own layer, and its balls (on the Enemy layer)
        JM jm = GameObject.FindGameObjectWithTag("Player").GetComponent<JM>();
        jm.layerMaskRayAttack = jm.layerMaskRayAttack | Layers.Mask(Boss2Layer);

        GameObject floor = Obj("arenaGround", null, 550, y0 - 5);
        floor.layer = Layers.Ground;
        Box(floor, 220, 10, false);

        GameObject trigger = Obj("BossModeBlocks", null, 480, y0 + 20);
        trigger.AddComponent<BossModeBlocks>();
        Box(trigger, 4, 40, true);
        Wall("BW", 470, y0, Layers.Default);
        Wall("BW", 650, y0, Layers.Default);

        Boss2(580, y0);
        Boss2Ball(events.GetComponent<ResourcesHolder>().boss2Ball);
    }

    // Boss 2: 4 x 8 on the ground, facing left, asleep (UniversalStopMovement) until BossModeBlocks wakes it
    static GameObject Boss2(float x, float y0)
    {
        GameObject boss = Obj("Boss2", null, x, y0 + 4);
        boss.tag = "Boss2";
        boss.layer = Boss2Layer;
        boss.transform.eulerAngles = new Vector3(0, 180, 0);

        Rigidbody2D body = boss.AddComponent<Rigidbody2D>();
        body.gravityScale = 9f;
        body.mass = 5f;                   // jumpStrength 10000 x 0.02 / 5 = 40 up
        Box(boss, 4, 8, false);
        boss.AddComponent<SpriteRenderer>().sprite = new Sprite("boss2");
        boss.AddComponent<Animator>();

        Boss2Movement move = boss.AddComponent<Boss2Movement>();
        move.groundMask = Layers.Mask(Layers.Ground);
        move.groundCastDistance = 0.5f;
        move.forwardStrength = 2500f;     // 10 forward
        move.moveForwardAttackTimerSaver = 0.5f;   // the charge's time, as moveForwardAttackTimer starts
        move.UniversalStopMovement = true;

        Boss2GettingHit hit = boss.AddComponent<Boss2GettingHit>();
        hit.canGetHit2 = true;
        hit.canGetHitTimerSaver = 0.2f;

        Transform b = boss.transform;
        Obj("ballStart", b, 3f, 0);
        Obj("smoke", b, 0, -3.5f).AddComponent<ParticleSystem>();
        Obj("GroundCastStart", b, 0, -3.9f);
        Obj("CastStart", b, 0, 24f);      // Boss2GroundCast looks 20 down from here: the space above the boss

        GameObject ground = Obj("Ground", b, 0, 0);   // the body the player cannot walk through
        ground.layer = Boss2GroundLayer;
        Box(ground, 4, 8, false);
        Boss2GroundCast groundCast = ground.AddComponent<Boss2GroundCast>();
        groundCast.playerMeasure = Layers.Mask(Layers.Player);
        groundCast.boxX = 4f;
        groundCast.boxY = 1f;

        Boss2TriggerAttack2 front = Obj("attack1Cast", b, 2f, 0).AddComponent<Boss2TriggerAttack2>();
        front.playerMask = Layers.Mask(Layers.Player);
        front.boxX = 2f;
        front.boxY = 6f;
        front.castDistance = 6f;

        HealthBar(b);
        return boss;
    }

    // the ball that Attack3 throws: a 2 x 2 trigger that the sword can hit
    static void Boss2Ball(GameObject ball)
    {
        ball.layer = Layers.Enemy;
        ball.AddComponent<SpriteRenderer>().sprite = new Sprite("boss2Ball");
        Box(ball, 2, 2, true);
        ball.AddComponent<Boss2Ball>();
    }
}
