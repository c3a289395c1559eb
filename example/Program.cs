// The play, as a player would: the menu, level 1 "Walk" from start to flag, back to the menu.
// Keys go to the stand-in's Input; the clips' animation events are fired as the clips would (Clips below).
// The scripts' Debug.Log goes to standard error: run with 2>/dev/null to see the play alone.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays level 1 frame by frame from Main, with each check made on live game objects and printed
/// through Say. Every step passes through Frame, which advances Host and then Clips. Clips sends
/// the animation events that Boss1's and the player's clips would send, working them out from
/// Animator bools and triggers and its own clip timers. Main, CloseTo, Swing and Clips share the
/// static player, jm, playerHit and boss fields, which are set only once the level is loaded. Hold
/// keeps at most one key down at a time; Tap presses a key for one frame on top of it.
/// </summary>
public static class Program
{
    /// <summary>
    /// These stay null until the level is loaded. Until then, Clips skips its boss part because
    /// boss is null, and its player part because player is null.
    /// </summary>
    static GameObject player;
    static JM jm;
    static PlayerGettingHit playerHit;
    static Boss1Movement boss;

    public static void Main()
    {
        Scenes.RegisterAll();

        // ---- the menu ----
        Application.LoadLevel("Run");
        // One frame passes after the load before Events is looked up.
        Frame();
        EventManager menu = GameObject.Find("Events").GetComponent<EventManager>();
        Say("menu \"" + Application.loadedLevelName + "\" (level index " + Application.loadedLevel + ")");
        Card(menu, "level 1");

        menu.LoadLevel();
        // A frame after menu.LoadLevel lets the level load before the Player and Boss1 tags are
        // searched.
        Frame();
        Say("loaded \"" + Application.loadedLevelName + "\" (level index " + Application.loadedLevel + ")");
        player = GameObject.FindGameObjectWithTag("Player");
        jm = player.GetComponent<JM>();
        playerHit = player.GetComponent<PlayerGettingHit>();
        boss = GameObject.FindGameObjectWithTag("Boss1").GetComponent<Boss1Movement>();
        GameObject events = GameObject.Find("Events");
        GameManager gm = events.GetComponent<GameManager>();
        menuButtons mb = events.GetComponent<menuButtons>();
        // Everything after this treats the flag's activeSelf as the sign that Boss1 has died and
        // the way to the end is open.
        GameObject flag = gm.win;
        Say("player at " + Pos(player) + ", grounded " + jm.grounded + ", " + playerHit.chancesText.text
            + "; the flag \"Win\" is " + (flag.activeSelf ? "up" : "hidden"));

        // ---- walk right ----
        Hold(KeyCode.RightArrow);
        // Frames rounds seconds over Host.frameTime, so at 1/60 s per frame this holds right for
        // 60 frames.
        Frames(1f);
        Say("after 1 s holding right: player at " + Pos(player) + ", Speed " + jm.animator.GetFloat("Speed"));

        // ---- jump: Space sets JumpTrigger; the jump clip's event AnimationMethodJump pushes ----
        Tap(KeyCode.Space);
        Say("Space: JumpTrigger " + jm.animator.GetTrigger("JumpTrigger"));
        // The clip's jump event is sent by hand, since the Animator here plays no clips.
        player.SendMessage("AnimationMethodJump");
        float top = player.transform.position.y;
        int frames = 0;
        // The first Frame runs before grounded is checked, so a player still grounded just after
        // the push is not taken for landed. The cap of 300 frames stops a jump that never lands
        // from hanging the run.
        do { Frame(); frames++; top = Math.Max(top, player.transform.position.y); }
        while (!jm.grounded && frames < 300);
        // The division by 60 treats each frame as 1/60 s.
        Say("jump: up to y " + top.ToString("F1") + ", landed after " + (frames / 60f).ToString("F2") + " s at " + Pos(player));

        // ---- the enemy ----
        enemy1Hit enemy = FindOne<enemy1Hit>();
        Say("enemy1 at " + Pos(enemy.gameObject) + ", health " + enemy.curHealth);
        int swings = 0;
        // Every pass moves at least one frame, either through CloseTo's step or through Swing. The
        // loop ends when enemy compares equal to null, which is how its death shows, or after 3000
        // passes.
        for (int guard = 0; enemy != null && guard < 3000; guard++)
        {
            // A pass in which CloseTo only walked still counts toward the guard.
            if (!CloseTo(enemy.transform)) continue;
            int before = enemy.curHealth;
            Swing();
            swings++;
            // Comparing against the health from before the swing prints only the swings that
            // landed.
            if (enemy != null && enemy.curHealth != before)
                Say("  swing " + swings + ": enemy1 health " + enemy.curHealth + ", knocked back to " + Pos(enemy.gameObject));
        }
        // One more frame passes before the star and kill counters are read.
        Frame();
        Say("enemy1 " + (enemy == null ? "died" : "still stands") + " after " + swings + " swings; gotStar3 " + mb.gotStar3
            + ", enemies dead " + gm.numberOfDeadEnemies + ", ETrigger1 numberKilled " + gm.eventTrigger1.GetComponent<ETrigger1>().numberKilled);

        // ---- on toward the flag: the boss arena ----
        Hold(KeyCode.RightArrow);
        // Right stays held from Hold above; this waits up to 600 frames for
        // CameraMovement.bossMode.
        for (int guard = 0; guard < 600 && !CameraMovement.bossMode; guard++) Frame();
        Say("boss mode " + CameraMovement.bossMode + " at " + Pos(player) + ": bossBlocks up " + GameObject.FindGameObjectsWithTag("bossBlocks").Length
            + ", Boss1 at " + Pos(boss.gameObject) + ", the flag " + (flag.activeSelf ? "up" : "hidden (GameManager.Start hid it until Boss1 dies)"));

        // ---- the fight: close in and swing until Boss1 dies; then the slow motion until bossDied shows the flag ----
        boss1GettingHit bossHit = boss.GetComponent<boss1GettingHit>();
        int lastHealth = bossHit.curHealth, lastChances = playerHit.playerChances;
        float lastPlayerHealth = playerHit.curHealth;
        swings = 0;
        // The limit is in game time, so the slow motion after the boss's death uses it up at its
        // own rate.
        for (float end = Time.time + 240f; Time.time < end && !flag.activeSelf; )
        {
            // The boss counts as out of the arena once it falls below y -35 or leaves x 85..445,
            // which is 265 ± 180.
            if (!bossHit.dead && (boss.transform.position.y < -35f || Math.Abs(boss.transform.position.x - 265f) > 180f))
            {
                Say("  Boss1 left the arena: at " + Pos(boss.gameObject) + ", velocity " + boss.GetComponent<Rigidbody2D>().velocity
                    + " (broken down " + bossHit.BreakDownMode + ", moveBackHit1 " + bossHit.moveBackHit1 + ")");
                break;
            }
            if (playerHit.playerChances < 0) { Say("  the player has no chances left"); break; }
            // Once the boss is dead, keys are let go and frames pass until bossDied shows the
            // flag.
            if (bossHit.dead) { Hold(KeyCode.None); Frame(); continue; }
            if (CloseTo(boss.transform)) { Swing(); swings++; }
            // lastPlayerHealth and lastHealth are refreshed on every pass, so each message reports
            // only this pass's change.
            if (playerHit.curHealth < lastPlayerHealth)
                Say("    the player is hit (" + (playerHit.damage3Mode ? "thrown by the charge" : "struck") + "): health " + playerHit.curHealth + " " + playerHit.chancesText.text);
            if (bossHit.curHealth < lastHealth)
                Say("    Boss1 is hit by swing " + swings + " (attackValue " + jm.attackValue + "): health " + bossHit.curHealth);
            if (playerHit.playerChances != lastChances)
            {
                Say("  a chance lost: the player is back at the save point " + Pos(player) + ", health " + playerHit.curHealth + " " + playerHit.chancesText.text
                    + "; Boss1 health " + bossHit.curHealth + " (break " + bossHit.bossBreakLimit + ")");
                lastChances = playerHit.playerChances;
            }
            lastHealth = bossHit.curHealth;
            lastPlayerHealth = playerHit.curHealth;
        }
        Say("Boss1 " + (bossHit.dead ? "dead" : "alive") + " after " + swings + " swings; the flag " + (flag.activeSelf ? "up" : "hidden")
            + ", timeScale " + Time.timeScale + "; player health " + playerHit.curHealth + " " + playerHit.chancesText.text);

        // ---- to the flag ----
        for (int guard = 0; guard < 1200 && !mb.winMode; guard++)
        {
            float dx = flag.transform.position.x - player.transform.position.x;
            // If the flag is still hidden when the player stands within 1 of it, walking on cannot
            // change anything, so the loop stops.
            if (!flag.activeSelf && Math.Abs(dx) < 1f) break;
            // The sign of dx picks the arrow, so the player turns back if it overshoots.
            Hold(dx > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
            Frame();
        }
        Hold(KeyCode.None);
        Say("at the flag: player at " + Pos(player) + ", the flag " + (flag.activeSelf ? "up" : "hidden") + ", winMode " + mb.winMode + ", Time2 " + mb.count2.text);

        // ---- the result screen ----
        for (int guard = 0; guard < 1200 && mb.winMode && !mb.turtle.gameObject.activeSelf; guard++) Frame();
        Say("result screen " + (mb.resultScreen.activeSelf ? "shown" : "hidden") + ": time " + mb.time.GetComponent<Text>().text
            + ", stars " + On(mb.star1) + On(mb.star2) + On(mb.star3) + ", " + Name(mb.turtle.GetComponent<Image>().sprite)
            + ", replay " + (mb.replay.gameObject.activeSelf ? "shown" : "hidden"));
        Say("PlayerPrefs: lvl1Win " + PlayerPrefs.GetInt("lvl1Win") + ", lvl1Star1/2/3 " + PlayerPrefs.GetInt("lvl1Star1")
            + PlayerPrefs.GetInt("lvl1Star2") + PlayerPrefs.GetInt("lvl1Star3") + ", Timelvl1 " + PlayerPrefs.GetInt("Timelvl1Min")
            + ":" + PlayerPrefs.GetInt("Timelvl1Sec") + ", Timelvl2Sec " + PlayerPrefs.GetInt("Timelvl2Sec") + ", save1Stop " + PlayerPrefs.GetInt("save1Stop"));

        // ---- back to the menu ----
        mb.MainMenu();
        Frame();
        // Events is looked up again because the earlier reference belongs to the level the player
        // just left.
        menu = GameObject.Find("Events").GetComponent<EventManager>();
        Say("back in \"" + Application.loadedLevelName + "\", timeScale " + Time.timeScale);
        Card(menu, "level 1");
        // rightLevel moves the strip along, and Card then reports the next card.
        menu.rightLevel();
        Card(menu, "level 2");
    }

    // Walks toward target until it is within 5 units, then faces it; true when close (a frame passed otherwise).
    static bool CloseTo(Transform target)
    {
        float dx = target.position.x - player.transform.position.x;
        // More than 5 units away, the player walks one frame toward the target and reports not
        // close.
        if (dx > 5f) { Hold(KeyCode.RightArrow); Frame(); return false; }
        if (dx < -5f) { Hold(KeyCode.LeftArrow); Frame(); return false; }
        Hold(KeyCode.None);
        // A y rotation of 0 counts as facing right. For example, with dx = -3 while facing right,
        // LeftArrow is tapped to turn, which costs a frame.
        bool facingRight = player.transform.eulerAngles.y == 0;
        if (dx >= 0 && !facingRight) Tap(KeyCode.RightArrow);
        if (dx < 0 && facingRight) Tap(KeyCode.LeftArrow);
        return true;
    }

    // One swing of the sword: X, then the attack clip's cast window (AnimationCastStart .. AnimationCastStop);
    // after the third swing of a combo the idle clip's AnimationIdleFirst.
    static void Swing()
    {
        // The cast window stays open for three frames between AnimationCastStart and
        // AnimationCastStop, which is when a hit can land.
        Tap(KeyCode.X);
        player.SendMessage("AnimationCastStart");
        Frame(); Frame(); Frame();
        player.SendMessage("AnimationCastStop");
        Frames(0.15f);
        // From the third swing on, the idle event ends the combo so that the next X starts again.
        if (jm.attackValue >= 3) { player.SendMessage("AnimationIdleFirst"); Frames(0.1f); }
    }

    // ---- frames, keys ----

    static void Frame() { Host.Step(); Clips(); }
    /// <summary>
    /// A zero or negative time passes no frames.
    /// </summary>
    static void Frames(float seconds) { for (int i = (int)Math.Round(seconds / Host.frameTime); i > 0; i--) Frame(); }
    /// <summary>
    /// The key is down for exactly one frame and is then let go, even if Hold was holding the same
    /// key.
    /// </summary>
    static void Tap(KeyCode k) { Host.Press(k); Frame(); Host.Release(k); }

    static KeyCode held = KeyCode.None;
    static void Hold(KeyCode k)
    {
        // Holding the same key again is ignored so it is not pressed twice. KeyCode.None lets go
        // of whatever is held.
        if (k == held) return;
        if (held != KeyCode.None) Host.Release(held);
        if (k != KeyCode.None) Host.Press(k);
        held = k;
    }

    // ---- the clips' animation events (the stand-in's Animator has no clips) ----
    // Boss1: Attack3 (close swing), Attack2 (charge), Attack1 (jump and ground slam), BreakMode (knocked down, getting up).
    // Player: FlyHit (thrown by the charge: up, land, stand up rolling).

    static string bossClip = "";
    /// <summary>
    /// bossT is the time in the current clip, and bossLanded is that time at the landing, or -1
    /// before it. flyT is -1 when no FlyHit is playing.
    /// </summary>
    static float bossT, bossLanded = -1, flyT = -1, flyLanded = -1;
    static bool bossBroken;

    static void Clips()
    {
        float dt = Time.deltaTime;
        if (boss != null && boss.enabled && boss.gameObject.activeInHierarchy)
        {
            Animator a = boss.animator;
            // When several bools are set, Attack1 wins over Attack2, and Attack2 over Attack3B.
            string clip = a.GetBool("Attack1") ? "Attack1" : a.GetBool("Attack2") ? "Attack2" : a.GetBool("Attack3B") ? "Attack3" : "";
            // A new clip starts from zero, so each of its events fires once per play.
            if (clip != bossClip) { bossClip = clip; bossT = 0; bossLanded = -1; }
            float t0 = bossT;
            bossT += dt;
            GameObject b = boss.gameObject;
            if (clip == "Attack3")
            {
                At(b, t0, 0.2f, "AnimationStopDetectingAndRotating");
                At(b, t0, 0.4f, "AnimationAttackCastTrue");
                At(b, t0, 0.6f, "AnimationAttackCastFalse");
                At(b, t0, 0.9f, "AnimationUniversalReset");
            }
            if (clip == "Attack2")
            {
                At(b, t0, 0f, "AnimationAttackCastTrue");
                At(b, t0, 0.6f, "AnimationUniversalReset");
            }
            if (clip == "Attack1")
            {
                At(b, t0, 0.2f, "AnimationStopDetectingAndRotating");
                At(b, t0, 0.3f, "AnimationAttack1");
                // The landing is the first grounded frame after 0.6 s. The reset follows 0.3 s
                // later, and 3 s is the latest the clip can end.
                if (bossLanded < 0 && bossT > 0.6f && boss.grounded) { bossLanded = bossT; b.SendMessage("AnimationBossGHD"); }
                // Passing t0 minus bossLanded measures the reset from the landing, not from the
                // start of the clip.
                if (bossLanded >= 0) At(b, t0 - bossLanded, 0.3f, "AnimationUniversalReset");
                if (bossT > 3f) b.SendMessage("AnimationUniversalReset");
            }
            // a reset (by the clip or by boss1GettingHit) ends the clip: the boss chooses its next attack afresh
            if (!boss.UniversalStopChoosingSystem) bossClip = "";
            // the getting-up clip after a break-down ends in AnimationBAttacksLoop
            bool broken = a.GetBool("BreakMode");
            // This fires once, on the frame when BreakMode changes from true to false.
            if (bossBroken && !broken) b.SendMessage("AnimationBAttacksLoop");
            bossBroken = broken;
        }

        if (player != null && jm.animator.GetTrigger("FlyHit"))
        {
            // Clearing the trigger here starts the FlyHit clip only once per hit.
            jm.animator.ResetTrigger("FlyHit");
            flyT = 0; flyLanded = -1;
        }
        if (flyT >= 0)
        {
            float t0 = flyT;
            flyT += dt;
            At(player, t0, 0.1f, "AnimationFlyHitGravity");
            At(player, t0, 0.1f, "AnimationFlyGroundSet");
            // down on the ground, or on anything solid (the boss's top: JM's grounded sees the Ground layer only)
            bool down = jm.grounded || player.GetComponent<Rigidbody2D>().velocity.y == 0;
            // At least 0.3 s in the air is needed, so the frame the throw starts does not count as
            // a landing.
            if (flyLanded < 0 && flyT > 0.3f && down) { flyLanded = flyT; player.SendMessage("AnimationFlyGroundHitCanRoll"); }
            if (flyLanded >= 0)
            {
                At(player, t0 - flyLanded, 0.4f, "AnimationGroundHitStand");
                At(player, t0 - flyLanded, 0.8f, "AnimationRollStopRoll");
                // The clip ends at 0.8 s after landing, the time of its last event.
                if (flyT - flyLanded >= 0.8f) flyT = -1;
            }
        }
    }

    // fires the event when the clip's time passes `at` this frame (the clip time was t0 before the frame)
    static void At(GameObject go, float t0, float at, string animationEvent)
    {
        // The event fires in the frame where t0 <= at < t0 + deltaTime. For example, with t0 =
        // 0.39, at = 0.4 and a step of 1/60 s, it fires; an event at 0 fires in the clip's first
        // frame.
        if (t0 <= at && t0 + Time.deltaTime > at) go.SendMessage(animationEvent);
    }

    // ---- printing ----

    static void Card(EventManager m, string label)
    {
        Say(label + " card: picture \"" + Name(m.levelImage.sprite) + "\", time " + m.textTime.text
            + ", stars " + (m.star1.enabled ? "*" : "-") + (m.star2.enabled ? "*" : "-") + (m.star3.enabled ? "*" : "-")
            + ", " + (m.lockImage.enabled ? "locked" : "open"));
    }

    static T FindOne<T>() where T : UnityEngine.Object
    {
        T[] all = UnityEngine.Object.FindObjectsOfType<T>();
        // This returns the first object found, or null when there is none.
        return all.Length > 0 ? all[0] : null;
    }

    static string Name(UnityEngine.Object o) { return o == null ? "none" : o.name; }
    static string On(Transform star) { return star.gameObject.activeSelf ? "*" : "-"; }
    static string Pos(GameObject go) { Vector3 p = go.transform.position; return "(" + p.x.ToString("F1") + ", " + p.y.ToString("F1") + ")"; }
    /// <summary>
    /// Each line starts with the game time to two decimals, not wall-clock time.
    /// </summary>
    static void Say(string s) { Console.WriteLine("[" + Time.time.ToString("F2") + "s] " + s); }
}
