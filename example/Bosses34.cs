// Bosses 3 and 4. runFaster: at the level's right end the ground stops at x 450; past a 20 wide hole a lower
// ledge (top 185, x 470..620) is the arena, a climb edge at its left end and the "flag" at its right end (not
// "Win", which GameManager.Start hides until a boss dies: none dies here). The Boss3Trigger at x 350 stops the
// player, the caster "Boss4" (Boss4Manager) at x 430 casts, and "Boss3" rises from under the ledge at x 540
// through the "gateParticle".
// marathonEnd: BossEnable at x 60 wakes Boss 4 at x 140; the "flag" at x 200 shows when it dies. Bonus: the
// same without BossEnable (it wakes only Boss4Movement), so its variant is awake from the start.
using UnityEngine;

public static partial class Scenes
{
    static partial void RunFasterBosses(GameObject events)
    {
        float y0 = GroundTop("runFaster");

        GameObject ledge = Obj("Ground", null, 545, y0 - 20);   // top 185, 15 below the level's ground
        ledge.layer = Layers.Ground;
        Box(ledge, 150, 10, false);
        GameObject edge = Obj("climbApplyerL", ledge.transform, -76.5f, 4.5f);   // the player hangs facing right
        edge.tag = "climbApplyer";
        Box(edge, 2, 2, true);

        Flag("flag", 615, y0 - 10);

        // a child of Events: Boss3Trigger takes GameManager from its parent
        GameObject trigger = Obj("Boss3Trigger", events.transform, 350, y0 + 20);
        trigger.AddComponent<Boss3Trigger>();
        Box(trigger, 4, 40, true);

        GameObject caster = Obj("Boss4", null, 430, y0 + 6);
        caster.transform.eulerAngles = new Vector3(0, 180, 0);
        caster.AddComponent<SpriteRenderer>().sprite = new Sprite("boss4Caster");
        caster.AddComponent<Animator>();
        caster.AddComponent<Boss4Manager>();
        Obj("energyBlast", caster.transform, 0, 2).AddComponent<ParticleSystem>();
        Obj("skillAttack", caster.transform, -4, 0).AddComponent<ParticleSystem>();

        Obj("gateParticle", null, 540, y0 - 15).AddComponent<ParticleSystem>();

        // Boss3: 8 x 12, under the ledge until BossJump raises it to y 191 (its feet on the ledge)
        GameObject boss = Obj("Boss3", null, 540, 176);
        boss.layer = Layers.Boss;
        boss.transform.eulerAngles = new Vector3(0, 180, 0);
        Rigidbody2D body = boss.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;       // BossJump gives it 30 once risen
        body.mass = 1000f;
        Box(boss, 8, 12, false).enabled = false;
        SpriteRenderer look = boss.AddComponent<SpriteRenderer>();
        look.sprite = new Sprite("boss3");
        look.sortingOrder = -1;
        boss.AddComponent<Animator>();
        boss.AddComponent<AudioSource>();
        boss.AddComponent<BossJump>();
        Boss3Movement move = boss.AddComponent<Boss3Movement>();
        move.speed = 15f;
        move.groundMask = Layers.Mask(Layers.Ground);
        Transform b = boss.transform;
        Obj("GuideRaycast", b, 6, 0);        // the guide line: 6 ahead, from its middle down to 4 under its feet
        Obj("GuideRaycastEnd", b, 6, -10);
        Obj("GroundedCast", b, 0, -6);
        Obj("Point", b, 0, -11);             // as deep under its feet as a ground's centre under its top

        Boss3Respawn respawn = Obj("Boss3Respawn", null, 0, 0).AddComponent<Boss3Respawn>();
        respawn.respawnPoints = new Transform[]
        {
            Obj("respawnPoint", null, 420, y0 + 6).transform,
            Obj("respawnPoint", null, 560, 191).transform,
        };
    }

    static partial void MarathonEndBosses(GameObject events)
    {
        Boss4Arena(events, false);
    }

    static partial void BonusBosses(GameObject events)
    {
        Boss4Arena(events, true);
    }

    // Boss 4 (bonus: its variant, the ...1 scripts), its wake trigger, its flag and its bullet prefab
    static void Boss4Arena(GameObject events, bool bonus)
    {
        float y0 = GroundTop(bonus ? "Bonus" : "marathonEnd");

        if (!bonus)
        {
            GameObject wake = Obj("BossEnable", events.transform, 60, y0 + 20);   // takes GameManager from its parent
            wake.AddComponent<BossEnable>();
            Box(wake, 4, 40, true);
        }

        Flag("flag", 200, y0 + 5);

        // Boss 4: 4 x 8 on the ground, asleep (stopMovement) until BossEnable; then it walks in and chooses
        GameObject boss = Obj("Boss4", null, 140, y0 + 4);
        boss.layer = Layers.Boss;
        Rigidbody2D body = boss.AddComponent<Rigidbody2D>();
        body.gravityScale = 9f;
        body.mass = 1000f;
        Box(boss, 4, 8, false);
        boss.AddComponent<SpriteRenderer>().sprite = new Sprite("boss4");
        boss.AddComponent<Animator>();
        Transform b = boss.transform;
        Obj("castPosition", b, 2, 0);
        Obj("GroundCast", b, 0, -4);
        Obj("BulletPos", b, 3, -1);     // at the player's height
        // the sword waits under the ground and rises 25 from there at the player
        GameObject sword = Obj("Sword", b, 0, -14);
        sword.AddComponent<SpriteRenderer>().sprite = new Sprite("boss4Sword");
        Box(sword, 2, 20, true).enabled = false;
        sword.AddComponent<SwordHit>();
        // the solid over its body that lets the player past above it; the cast looks down from over its head
        GameObject groundCollider = Obj("GroundCollider", b, 0, 8);
        if (bonus) groundCollider.tag = "groundColidder";
        Box(groundCollider, 6, 8, false).offset = new Vector2(0, -8);
        HealthBar(b);

        GameObject bullet = bonus ? events.GetComponent<ResourcesHolder>().boss4Bullet2 : events.GetComponent<ResourcesHolder>().boss4Bullet;
        bullet.AddComponent<SpriteRenderer>().sprite = new Sprite("boss4Bullet");
        Box(bullet, 2, 1, true);

        if (bonus)
        {
            Boss4Movement1 move = boss.AddComponent<Boss4Movement1>();
            move.groundMask = Layers.Mask(Layers.Ground);
            move.moveForwardSpeedSaver = 40f;
            move.walkTimerSaver = 1f;
            move.walk = true;               // awake from the start: BossEnable wakes only Boss4Movement
            move.jumpStrength = 60f;
            move.sideStrength = 15f;
            move.AboxX = 2f;
            move.AboxY = 4f;
            move.castDistance = 4f;
            move.playerMask = Layers.Mask(Layers.Player);
            Boss4GettingHit1 hit = boss.AddComponent<Boss4GettingHit1>();
            hit.curHealth = 100f;
            hit.BreakModeLimit = 50;
            hit.boxColliders = new BoxCollider2D[2];
            Boss4Ground1 ground = groundCollider.AddComponent<Boss4Ground1>();
            ground.playerMeasure = Layers.Mask(Layers.Player);
            ground.boxX = 6f;
            ground.boxY = 2f;
            bullet.AddComponent<BossBullet1>();
            bullet.AddComponent<BulletHit1>();
        }
        else
        {
            Boss4Movement move = boss.AddComponent<Boss4Movement>();
            move.groundMask = Layers.Mask(Layers.Ground);
            move.moveForwardSpeedSaver = 40f;
            move.walkTimerSaver = 1f;
            move.walk = true;
            move.stopMovement = true;
            move.jumpStrength = 60f;
            move.sideStrength = 15f;
            move.AboxX = 2f;
            move.AboxY = 4f;
            move.castDistance = 4f;
            move.playerMask = Layers.Mask(Layers.Player);
            Boss4GettingHit hit = boss.AddComponent<Boss4GettingHit>();
            hit.curHealth = 100f;
            hit.BreakModeLimit = 50;
            hit.boxColliders = new BoxCollider2D[2];
            Boss4Ground ground = groundCollider.AddComponent<Boss4Ground>();
            ground.playerMeasure = Layers.Mask(Layers.Player);
            ground.boxX = 6f;
            ground.boxY = 2f;
            bullet.AddComponent<BossBullet>();
            bullet.AddComponent<BulletHit>();
        }
    }
}
