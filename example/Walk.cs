// "Walk", level 1: the common base, then from left to right: the ETrigger1 arena behind the start, an enemy1
// at x 60, the boss arena between the bossBlocks at x 190 and 340 (its trigger at 200, Boss1 at 270) and the
// flag "Win" at 300 inside it (GameManager.Start hides the flag until Boss1 dies: bossDied shows it).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildWalk()
    {
        float y0 = GroundTop("Walk");
        GameObject events = Level("Walk");

        // the boss arena's trigger: a child of Events, so that SendMessageUpwards("bossMode") reaches GameManager
        GameObject trigger = Obj("bossBlockTrigger", events.transform, 200, y0 + 20);
        trigger.AddComponent<triggerBossBlocks>();
        Box(trigger, 4, 40, true);

        Flag("Win", 300, y0 + 5);

        // ETrigger1: ten enemy1 from its two positions once the player steps in; the BW walls close it meanwhile
        GameObject arena = Obj("ETrigger1Enemies", null, -120, y0 + 10);
        arena.AddComponent<ETrigger1>();
        Box(arena, 20, 20, true);
        Obj("E1LeftPos", arena.transform, -30, -8);
        Obj("E1RightPos", arena.transform, 30, -8);
        Wall("BW", -160, y0, Layers.Default);
        Wall("BW", -80, y0, Layers.Default);

        Enemy1(Obj("enemy1", null, 60, y0 + 2));
        AddPlayerCourse(y0);

        Wall("bossBlocks", 190, y0, Layers.BossBlocksDown);
        Wall("bossBlocks", 340, y0, Layers.BossBlocksDown);
        Boss1(270, y0);
        WalkFlow(events);
        AddMovingParts(y0);
        AddEnemies(events, y0);
    }

    // a 2 x 40 wall standing on the ground, with the MeshRenderer that triggerBossBlocks switches
    static GameObject Wall(string tag, float x, float y0, int layer)
    {
        GameObject w = Obj(tag, null, x, y0 + 20);
        w.tag = tag;
        w.layer = layer;
        w.AddComponent<MeshRenderer>();
        Box(w, 2, 40, false);
        return w;
    }

    // Boss1: 4 x 8, asleep (UniversalStopMovement) until triggerBossBlocks wakes it
    static GameObject Boss1(float x, float y0)
    {
        GameObject boss = Obj("Boss1", null, x, y0 + 4);
        boss.tag = "Boss1";
        boss.layer = Layers.Boss;
        boss.transform.eulerAngles = new Vector3(0, 180, 0);   // facing the way the player comes in

        Rigidbody2D body = boss.AddComponent<Rigidbody2D>();
        body.gravityScale = 9f;
        body.mass = 10000f;
        Box(boss, 4, 8, false);
        boss.AddComponent<SpriteRenderer>().sprite = new Sprite("boss1");
        boss.AddComponent<Animator>();

        Boss1Movement move = boss.AddComponent<Boss1Movement>();
        move.jumpStrength = 20000000f;     // JM.cs:151 makes it 40000000 at fixedDeltaTime 0.01; x 0.02 / 10000 = 40
        move.forwardStrength = 10000000f;
        move.speed = 10f;
        move.layerMask = Layers.Mask(Layers.Ground);
        move.layerMaskPlayer = Layers.Mask(Layers.Player);
        move.boxX = 2f;
        move.boxY = 4f;
        move.castDistance = 8f;
        move.UniversalStopMovement = true;
        move.UniversalStopChoosingSystem = true;

        boss1GettingHit hit = boss.AddComponent<boss1GettingHit>();
        hit.canGetHit2 = true;              // else only a reset (AnimationUniversalReset, BossGHD) lets it be hit
        hit.canGetHitTimerSaver = 0.2f;
        hit.comboTimeLimitTimerSaver = 3f;
        hit.bossBreakLimitTimer = 6f;

        Transform b = boss.transform;
        Obj("groundLimit", b, 0, -4.5f);
        Obj("startCast", b, 1.5f, 0);
        Obj("smoke", b, 0, -3.5f).AddComponent<ParticleSystem>();
        GameObject getHit = Obj("getHit", b, 0, 0);
        getHit.layer = Layers.Boss;
        Box(getHit, 4, 8, false);
        HealthBar(b);
        return boss;
    }
}
