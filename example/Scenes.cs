// The host's part: the scenes that Unity would load, built from what the scripts look up in their Start
// (names, tags, layers, children, components) and the inspector values they need. Art is blank.
using UnityEngine;
using UnityEngine.UI;

// The layers the scripts' numbers imply; Ground and Enemy are free choices.
public static class Layers
{
    public const int Default = 0;          // triggerBossBlocks.cs:261 puts raised boss blocks here
    public const int Player = 8;           // PlayerGettingHit.cs:189 puts the player back here after a roll
    public const int Ground = 9;           // JM.layerMask, enemy1Movement.layerMaskGround, Boss1Movement.layerMask
    public const int Enemy = 12;           // in JM.layerMaskRayAttack
    public const int PlayerRolling = 20;   // PlayerGettingHit.cs:405
    public const int Boss = 21;            // Boss1Movement.cs:114, in JM.layerMaskRayAttack
    public const int BossDown = 22;        // Boss1Movement.cs:382 jumping, boss1GettingHit.cs:185 knocked down; in
                                           // JM.layerMaskRayAttack: boss1GettingHit.cs:306 counts hits taken so
    public const int BossBlocksDown = 23;  // triggerBossBlocks.cs:241
    public const int ShieldBroken = 24;    // Shield.cs:74 puts the ArmoredMan here when its shield breaks; in JM.layerMaskRayAttack

    public static int Mask(params int[] layers)
    {
        int m = 0;
        foreach (int l in layers) m |= 1 << l;
        return m;
    }
}

public static partial class Scenes
{
    // Build order: the menu first (index 0), then levels 1..5 as EventManager.LoadLevel and menuButtons.Win number them.
    public static void RegisterAll()
    {
        Host.Register("Run", BuildRun);
        Host.Register("Walk", BuildWalk);
        Host.Register("Jog", BuildJog);
        Host.Register("runFaster", BuildRunFaster);
        Host.Register("marathonEnd", BuildMarathonEnd);
        Host.Register("Bonus", BuildBonus);
    }

    // ---- helpers ----

    public static GameObject Obj(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject UiObj(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Ui<T>(string name, Transform parent, float x, float y) where T : Component
    {
        return UiObj(name, parent, x, y).AddComponent<T>();
    }

    public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    // a level's flag: the player walking into it wins (Win)
    static void Flag(string name, float x, float y)
    {
        GameObject flag = Obj(name, null, x, y);
        flag.AddComponent<SpriteRenderer>().sprite = new Sprite("flag");
        flag.AddComponent<Win>();
        Box(flag, 2, 10, true);
    }

    // a blank effect prefab (explosions, particles)
    public static GameObject Effect(string name)
    {
        GameObject p = Host.Prefab(name);
        p.AddComponent<ParticleSystem>();
        return p;
    }

    // where the ground's top is: runFaster sends the player back to the save point below y 150 (GameManager.cs:280)
    public static float GroundTop(string levelName)
    {
        return levelName == "runFaster" ? 200f : 0f;
    }

    // ---- what every level has ----

    // Events, Main Camera, the player with its children, the UI, playerPos, the save point p1 and the ground.
    // Returns "Events".
    public static GameObject Level(string levelName)
    {
        float y0 = GroundTop(levelName);

        GameObject ground = Obj("Ground", null, 100, y0 - 5);
        ground.layer = Layers.Ground;
        Box(ground, 700, 10, false);

        GameObject playerPos = Obj("playerPos", null, 0, y0 + 2);
        GameObject p1 = Obj("p1", null, 0, y0 + 2);

        GameObject cam = Obj("Main Camera", null, 0, y0 + 10);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, y0 + 10, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMovement>();

        GameObject[] joystick = LevelUi();
        Player(p1.transform, y0);
        Obj("attackRayEnd", null, 6, y0 + 2);     // JM.Start finds it by name

        GameObject events = Obj("Events", null, 0, 0);
        ResourcesHolder res = events.AddComponent<ResourcesHolder>();
        res.shieldBroken = new Sprite("shieldBroken");
        res.shieldBroken2 = new Sprite("shieldBroken2");
        res.shieldBroken3 = new Sprite("shieldBroken3");
        res.hbRed = new Sprite("hbRed");
        res.orangeExplosion = Effect("orangeExplosion");
        res.particleExplosion = Effect("particleExplosion");
        res.particleExplosion2 = Effect("particleExplosion2");
        res.particleExplosion3 = Effect("particleExplosion3");
        res.blueExplosion = Effect("blueExplosion");
        res.lastBossExplosion = Effect("lastBossExplosion");
        res.boss2Ball = Host.Prefab("boss2Ball");           // blank here: Bosses12.cs and Bosses34.cs fill the boss prefabs
        res.canonBullet = Host.Prefab("canonBullet");
        res.enemy1Version2 = Host.Prefab("enemy1Version2");
        res.boss4Bullet = Host.Prefab("boss4Bullet");
        res.boss4Bullet2 = Host.Prefab("boss4Bullet2");
        res.RDEnemey1 = Enemy1(Host.Prefab("RDEnemey1"));

        GameManager gm = events.AddComponent<GameManager>();
        gm.uiImagesJoystick = joystick;
        gm.objectsDisable = new GameObject[0];
        gm.blocks12 = new GameObject[0];
        gm.blocks34 = new GameObject[0];
        gm.blocks56 = new GameObject[0];
        gm.secondEnemies = new GameObject[0];

        menuButtons mb = events.AddComponent<menuButtons>();
        mb.rappit = new Sprite("rappit");

        AudioSource music = events.AddComponent<AudioSource>();
        music.clip = new AudioClip("music " + levelName);
        music.Play();                             // Play On Awake: each level's music plays from its start
        return events;
    }

    // The Canvas: what GameManager, menuButtons and PlayerGettingHit find. Returns the on-screen joystick images.
    static GameObject[] LevelUi()
    {
        GameObject canvas = UiObj("Canvas", null, 640, 360);
        canvas.AddComponent<Canvas>();
        Transform c = canvas.transform;

        Ui<Slider>("Music", c, 0, 60).value = 0.5f;
        Slider effects = Ui<Slider>("Effects", c, 0, 0);
        effects.gameObject.tag = "SliderE";
        effects.value = 0.8f;
        Ui<Image>("MusicImage", c, -200, 60).sprite = new Sprite("music");
        Ui<Image>("SoundEffects", c, -200, 0).sprite = new Sprite("soundEffects");

        Ui<Image>("hbRed", c, 0, 0).sprite = new Sprite("hbRed");
        Image hb = Ui<Image>("playerHB", c, -500, 320);
        ((RectTransform)hb.transform).sizeDelta = new Vector2(200, 20);
        Ui<Text>("playerChances", c, -580, 320);
        Ui<Text>("Time2", c, 560, 320);

        GameObject result = Ui<Image>("ResultImage", c, 0, 0).gameObject;
        Transform r = result.transform;
        Ui<Image>("turtle", r, 0, -80).sprite = new Sprite("turtle");
        Ui<Text>("Time", r, 0, -20);
        Ui<Image>("replay", r, 0, -140).sprite = new Sprite("replay");
        Ui<Image>("Star1", r, -80, 60).sprite = new Sprite("star");
        Ui<Image>("Star2", r, 0, 80).sprite = new Sprite("star");
        Ui<Image>("Star3", r, 80, 60).sprite = new Sprite("star");

        return new GameObject[]
        {
            Ui<Image>("JoystickLeft", c, -560, -300).gameObject,
            Ui<Image>("JoystickRight", c, -440, -300).gameObject,
            Ui<Image>("ButtonX", c, 440, -300).gameObject,
            Ui<Image>("ButtonSpace", c, 560, -300).gameObject,
        };
    }

    // The swordsman: 2 x 4, standing on the ground top y0 with its centre at y0 + 2.
    static GameObject Player(Transform savePoint, float y0)
    {
        GameObject player = Obj("Player", null, 0, y0 + 2);
        player.tag = "Player";
        player.layer = Layers.Player;

        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        body.gravityScale = 9f;   // JM's gravitySaverUniversal default
        body.mass = 16f;          // jumpStrength 40000 x 0.02 / 16 = 50, JM's cap on velocity.y
        Box(player, 2, 4, false);
        player.AddComponent<SpriteRenderer>().sprite = new Sprite("swordsman");
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();

        PlayerSounds sounds = player.AddComponent<PlayerSounds>();
        sounds.playrAudios = PlayerClips();

        player.AddComponent<playerSavePoints>().savedPoint = savePoint;

        JM jm = player.AddComponent<JM>();
        jm.pSpeed2 = 20.1f;                 // walking speed (StartMovement's 20.1)
        jm.jumpStrength = 40000f;           // JM.cs:147 doubles it to 80000 when fixedDeltaTime is 0.01
        jm.attackSpeed = 45f;
        jm.layerMask = Layers.Mask(Layers.Ground);
        jm.layerMaskRayAttack = Layers.Mask(Layers.Enemy, Layers.Boss, Layers.BossDown, Layers.ShieldBroken);
        jm.boxX = 2f;
        jm.boxY = 4f;
        jm.extraForceSaver = 40f;
        jm.extraForceDecrease = 80f;
        jm.extraForceLowestLimit = 10f;

        PlayerGettingHit hit = player.AddComponent<PlayerGettingHit>();
        hit.maxHealth = 200f;               // PlayerGettingHit.cs:646 refills to 200 after a lost chance, and the
        hit.curHealth = 200f;               // bar's scale curHealth / 2 x 0.01 is full (1) at 200
        hit.canGetHitTimerSet = 1f;         // a second untouchable after a hit
        hit.gravitySimulatorSaver = 100f;   // moveUpGravitySimulator's own default
        hit.deadParticle = Effect("deadParticle");

        Transform p = player.transform;
        GameObject climbCollider = Obj("climbCollider", p, 1f, 1.5f);
        climbCollider.tag = "climbColidder";        // PlayerGettingHit.cs:158 spells it so
        climbCollider.layer = Layers.Player;
        climbCollider.AddComponent<climb>().climbMask = Layers.Mask(Layers.Ground);
        climbCollider.AddComponent<AudioSource>();
        Box(climbCollider, 1, 1, true);

        GameObject ropeCollider = Obj("ropeCollider", p, 0, 1.8f);
        ropeCollider.layer = Layers.Player;
        ropeCollider.AddComponent<ropeMode>();
        ropeCollider.AddComponent<AudioSource>();
        Box(ropeCollider, 1, 0.5f, true);

        Obj("Sword", p, 1.2f, 0).AddComponent<SpriteRenderer>().sprite = new Sprite("sword");
        Obj("attackCastStart", p, 1f, 0.5f);
        Obj("ground2Start", p, 0, -1.95f);      // just inside the feet: JM's 1 x 0.1 box cast goes 0.1 down from here
        Obj("climbDirectionCast", p, 1.2f, 1.5f);
        return player;
    }

    // PlayerSounds.playrAudios: the indices the scripts play (JM, PlayerGettingHit, climb, Boss1Movement, BossEnable)
    static AudioClip[] PlayerClips()
    {
        string[] names = new string[24];
        for (int i = 0; i < names.Length; i++) names[i] = "clip" + i;
        names[0] = "jump";
        names[1] = "swing1";
        names[2] = "swing2";
        names[3] = "swordHit";
        names[5] = "groundHit";
        names[8] = "heavyHit";
        names[12] = "dash";
        names[13] = "bossCharge";
        names[22] = "bossMusic";
        names[23] = "hurt";
        AudioClip[] clips = new AudioClip[names.Length];
        for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip(names[i]);
        return clips;
    }

    // enemy1 on the given object (a scene object or the RDEnemey1 prefab): 2 x 4, its centre 2 above its feet.
    public static GameObject Enemy1(GameObject e)
    {
        e.tag = "Enemy";
        e.layer = Layers.Enemy;
        Box(e, 2, 4, false);
        e.AddComponent<SpriteRenderer>().sprite = new Sprite("enemy1");
        e.AddComponent<Animator>();

        enemy1Movement move = e.AddComponent<enemy1Movement>();
        move.layerMask = Layers.Mask(Layers.Player);
        move.layerMaskGround = Layers.Mask(Layers.Ground);
        move.attack1Timer = 0.5f;
        move.randomRangeChoose = true;
        move.canHit = true;

        enemy1Hit hit = e.AddComponent<enemy1Hit>();
        hit.canGetHitTimer = 0.2f;

        Obj("lineCastGround", e.transform, 0, -2.5f);
        HealthBar(e.transform);
        return e;
    }

    // the "Image" that enemy1Hit and boss1GettingHit find by name and move in screen space; shown after lateStart
    public static Image HealthBar(Transform owner)
    {
        GameObject canvas = UiObj("Canvas", owner, 0, 0);
        canvas.AddComponent<Canvas>();
        Image bar = Ui<Image>("Image", canvas.transform, 0, 0);
        bar.sprite = new Sprite("healthBar");
        bar.enabled = false;
        return bar;
    }

    // ---- the levels beyond Walk: the common base, what Start looks up for that level name, and the level's
    // bosses, built in Bosses12.cs and Bosses34.cs ----

    static partial void JogBosses(GameObject events);
    static partial void RunFasterBosses(GameObject events);
    static partial void MarathonEndBosses(GameObject events);
    static partial void BonusBosses(GameObject events);

    static void BuildJog()
    {
        GameObject events = Level("Jog");
        // Boss2GettingHit calls GameManager.bossDied, which shows the "Win" that GameManager.Start hid
        Flag("Win", 600, GroundTop("Jog") + 5);
        JogBosses(events);
    }

    static void BuildRunFaster()
    {
        GameObject events = Level("runFaster");   // the ground's top at 200: see GroundTop
        RunFasterBosses(events);
    }

    static void BuildMarathonEnd()
    {
        GameObject events = Level("marathonEnd");
        MarathonEndFlow(events);
        MarathonEndBosses(events);
    }

    static void BuildBonus()
    {
        GameObject events = Level("Bonus");
        BonusBosses(events);
    }
}
