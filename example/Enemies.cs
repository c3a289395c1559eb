// "Walk"'s enemies and hazards beyond the boss arena, on their own ground (x 500 to 1600, past a pit), away
// from the player's path (start 0 .. flag 300): EnemyV3 at 520, the ArmoredMan at 900, a lone shield at 1000,
// instantiateE1's "e1" at 1100, an axe at 1200, a saw at 1250 and the canon at 1450, its bullets going down-left
// into the ground before it. The explosions get their flying pieces (PCubeManager).
using UnityEngine;

public static partial class Scenes
{
    static void AddEnemies(GameObject events, float y0)
    {
        ResourcesHolder res = events.GetComponent<ResourcesHolder>();
        Pieces(res.particleExplosion, "PCubeExplode");
        Pieces(res.particleExplosion2, "PCubeExplode");
        Pieces(res.particleExplosion3, "PCubeExplode2");
        Pieces(res.orangeExplosion, "PCubeExplode2");
        Pieces(res.blueExplosion, "PCubeExplode2");

        GameObject ground = Obj("enemiesGround", null, 1050, y0 - 5);
        ground.layer = Layers.Ground;
        Box(ground, 1100, 10, false);
        ground.AddComponent<softGround>();

        EnemyV3(520, y0);
        ArmoredMan(900, y0);

        GameObject shield = Obj("shieldNoHolder", null, 1000, y0 + 2);
        shield.layer = Layers.Enemy;
        Box(shield, 0.6f, 4, false);
        shield.AddComponent<SpriteRenderer>().sprite = new Sprite("shield3");
        ShieldNoHolder lone = shield.AddComponent<ShieldNoHolder>();
        lone.curHealth = 100;
        lone.maxHealth = 100;

        Obj("instantiateE1", null, 1100, y0 + 10).AddComponent<instantiateE1>();
        Enemy1(Obj("e1", null, 1100, y0 + 2));

        // the axe swings down from above the player's head; the saw turns on the ground
        GameObject axe = Obj("axe", null, 1200, y0 + 9);
        Box(axe, 1, 3, true);
        axe.AddComponent<SpriteRenderer>().sprite = new Sprite("axe");
        axe.AddComponent<axeHit>().right = true;

        GameObject saw = Obj("saw", null, 1250, y0 + 1);
        Box(saw, 2, 2, true);
        saw.AddComponent<SpriteRenderer>().sprite = new Sprite("saw");
        saw.AddComponent<sawHit>();

        Canon(1450, y0);
    }

    // an explosion's cubes, which PCubeManager removes after 3 s, and the one named to stay
    static void Pieces(GameObject explosion, string stays)
    {
        for (int i = 0; i < 3; i++) Obj("PCube", explosion.transform, i - 1, 1).AddComponent<PCubeManager>();
        Obj(stays, explosion.transform, 0, 0).AddComponent<PCubeManager>();
    }

    // EnemyV3: 2 x 4 on its feet at y0; guides ahead of it for the ground near (walking) and far (the jump)
    static GameObject EnemyV3(float x, float y0)
    {
        GameObject e = Obj("EnemyV3", null, x, y0 + 2);
        e.tag = "Enemy";
        e.layer = Layers.Enemy;
        Rigidbody2D body = e.AddComponent<Rigidbody2D>();
        body.gravityScale = 9f;
        Box(e, 2, 4, false);
        e.AddComponent<SpriteRenderer>().sprite = new Sprite("enemyV3");
        e.AddComponent<Animator>();

        EnemeyV3Movement move = e.AddComponent<EnemeyV3Movement>();
        move.groundMask = Layers.Mask(Layers.Ground);
        move.playerMask = Layers.Mask(Layers.Player);
        move.moveForwardStrengthSaver = 60f;
        move.jumpStrength = 40f;       // velocity itself: up 40 under gravity 9 is about 9 high, 0.9 s in the air
        move.sideStrength = 10f;
        e.AddComponent<Enemy1V3GettingHit>();

        Transform t = e.transform;
        Obj("walkGuideCast", t, 2, 0);
        Obj("walkGuideLine", t, 2, -3);
        Obj("attack4GuideCast", t, 10, 0);
        Obj("attack4GuideCastEnd", t, 10, -3);
        Obj("groundStart", t, 0, -1.95f);
        Obj("groundLimit", t, 0, -2.5f);
        Obj("attack4CastStart", t, 1, 0.5f);
        HealthBar(t);
        return e;
    }

    // ArmoredMan: 2 x 4 behind its shield; the player can stand on its head ("Ground") and on the shield's top
    static GameObject ArmoredMan(float x, float y0)
    {
        GameObject a = Obj("ArmoredMan", null, x, y0 + 2);
        a.tag = "Enemy";
        a.layer = Layers.Enemy;
        Rigidbody2D body = a.AddComponent<Rigidbody2D>();
        body.gravityScale = 9f;
        Box(a, 2, 4, false);
        a.AddComponent<SpriteRenderer>().sprite = new Sprite("armoredMan");
        a.AddComponent<Animator>();

        ArmoredManMovement move = a.AddComponent<ArmoredManMovement>();
        move.groundMask = Layers.Mask(Layers.Ground);
        move.playerMeasure1 = Layers.Mask(Layers.Player);
        ArmoredManGetHit hit = a.AddComponent<ArmoredManGetHit>();
        hit.curHealth = 100;
        hit.maxHealth = 100;

        Transform t = a.transform;
        GameObject shield = Obj("shield", t, 1.5f, 0);
        shield.layer = Layers.Enemy;
        Box(shield, 0.6f, 4, false);
        shield.AddComponent<SpriteRenderer>().sprite = new Sprite("shield");
        Shield s = shield.AddComponent<Shield>();
        s.curHealth = 100;
        s.maxHealth = 100;
        s.playerMask = Layers.Mask(Layers.Player);
        s.armoredLayer = Layers.Mask(Layers.Enemy);

        GameObject head = Obj("Ground", t, 0, 2.1f);
        head.layer = Layers.Ground;
        Box(head, 2, 0.2f, false);
        GameObject top = Obj("semiGround", t, 1.5f, 2.1f);
        top.layer = Layers.Ground;
        Box(top, 0.6f, 0.2f, false);
        Obj("Groundb", t, 0, -2f);
        Obj("groundLimit", t, 0, -2.5f);
        Obj("walkingGuide", t, 2.5f, 0).AddComponent<walkingGuide>().groundMask = Layers.Mask(Layers.Ground);
        Obj("walkingGuideLimit", t, 2.5f, -3);
        Obj("playerFrontCastStart", t, 1, 0);
        Obj("playerFrontCast", t, 20, 0);
        HealthBar(t);
        return a;
    }

    // the canon: 3 x 3, its barrel (bPos) down-left at 190 degrees; its two bullets start there
    static GameObject Canon(float x, float y0)
    {
        GameObject c = Obj("canon", null, x, y0 + 3);
        c.layer = Layers.Enemy;
        c.transform.eulerAngles = new Vector3(0, 0, 190);
        Box(c, 3, 3, false);
        c.AddComponent<SpriteRenderer>().sprite = new Sprite("canon");
        c.AddComponent<instantiateBullets>();

        Obj("bPos", c.transform, 2, 0);
        foreach (string name in new string[] { "bullet", "bullet2" })
        {
            GameObject b = Obj(name, c.transform, 2, 0);
            Box(b, 1, 1, true);
            b.AddComponent<MeshRenderer>();
            b.AddComponent<BulletInst>().speed = 30f;
            b.AddComponent<bulletHit>().meshRenderer = b.GetComponent<MeshRenderer>();
        }
        return c;
    }
}
