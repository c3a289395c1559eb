/*
 * Drives whole levels and the menu through the Host and Play helpers, then checks the game's flow
 * by what shows on screen and what lands in PlayerPrefs. The flow covered is winning and the
 * result screen, the level clock, pause, volumes, falling out, boss mode, the joystick and the
 * menu cards. Every test loads a scene with Play.Load, then advances frames with Host.Step,
 * Host.Run or Host.Tap before asserting, so the order of those calls is what each assertion
 * depends on. The static properties look their objects up again on every read, so they still work
 * after a load replaces the scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The game's flow: GameManager, menuButtons, Win, EventManager, ChangeSong and the menu's helpers.
public class FlowTests
{
    /// <summary>
    /// Found by name on each read rather than cached, so after a level load or ReloadLevel it
    /// returns the new scene's object; AfterTheWinMainMenu compares two reads of it to show that
    /// the scene was rebuilt.
    /// </summary>
    static GameObject Events { get { return GameObject.Find("Events"); } }
    /// <summary>
    /// GameManager and menuButtons both sit on the Events object, so a scene with no object named
    /// Events makes these reads fail.
    /// </summary>
    static GameManager Gm { get { return Events.GetComponent<GameManager>(); } }
    static menuButtons Mb { get { return Events.GetComponent<menuButtons>(); } }
    /// <summary>
    /// Looked up by tag, so the scene needs an object tagged Player for MovePlayer and the position
    /// checks to work.
    /// </summary>
    static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

    /// <summary>
    /// Teleports the player and zeroes its velocity so the next frame starts from rest at that
    /// spot; leftover motion would otherwise carry it away from the point the floor and trigger
    /// tests pick. z is always 0.
    /// </summary>
    static void MovePlayer(float x, float y)
    {
        Player.transform.position = new Vector3(x, y, 0);
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// activeSelf is the object's own flag and ignores its parents, so a star counts as shown
    /// whatever its parent's state.
    /// </summary>
    static bool On(Transform t) { return t.gameObject.activeSelf; }

    // the player walks into the flag that Boss1's death (bossDied) put up
    static void WinWalk()
    {
        // The flag appears only once bossDied has run (the boss-mode test checks win turning
        // active), so this call has to come before the player is moved to x 300 and the frame is
        // stepped.
        Gm.bossDied();
        MovePlayer(300, 2);
        Host.Step();
    }

    // ---- the jobs ----

    [Fact]
    public void WinningLevelOneSavesAndShowsTheResultStepByStep()
    {
        Play.Load("Walk");
        // 2.1 seconds makes the clock read 0:02, which is the time then checked on the result
        // screen and saved as Timelvl1Min 0 and Timelvl1Sec 2.
        Host.Run(2.1f);
        Events.SendMessage("EnemyDied");          // an enemy's death, as enemy1Hit tells it
        WinWalk();

        Assert.True(Mb.winMode);
        Assert.Equal("0:02", Mb.time.GetComponent<Text>().text);
        Assert.True(Mb.jm.stopMoveHorizontal);
        Assert.Equal(1, PlayerPrefs.GetInt("lvl1Win"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("lvl1Star1"), PlayerPrefs.GetInt("lvl1Star2"), PlayerPrefs.GetInt("lvl1Star3") });
        Assert.Equal(0, PlayerPrefs.GetInt("Timelvl1Min"));
        Assert.Equal(2, PlayerPrefs.GetInt("Timelvl1Sec"));
        Assert.True(Mb.resultScreen.activeSelf);

        // Star timeline after the win as this test pins it: star1 appears between 1.4 and 1.6 s,
        // star2 by 2.1 s, star3 by 2.8 s, and time, turtle and replay by 3.8 s; each check sits
        // just before or after a step.
        Host.Run(1.4f);
        Assert.False(On(Mb.star1));
        Host.Run(0.2f);
        Assert.True(On(Mb.star1));
        Assert.False(On(Mb.star2));
        Host.Run(0.5f);
        Assert.True(On(Mb.star2));
        Assert.False(On(Mb.star3));
        Host.Run(0.7f);
        Assert.True(On(Mb.star3));
        Assert.False(On(Mb.replay));
        Host.Run(1f);
        Assert.True(On(Mb.time) && On(Mb.turtle) && On(Mb.replay));
        // A 0:02 win is well under Walk's time, so the icon is the rabbit sprite, whose name is
        // spelled rappit.
        Assert.Equal("rappit", Mb.turtle.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheLevelClockRunsUntilTheWin()
    {
        Play.Load("Walk");
        // Time2 is the clock shown during play; Mb.time is the result-screen text that is checked
        // at the end.
        Text clock = Play.Find<Text>("Time2");
        // 1.5 seconds reads 0:01, so the display drops the fraction rather than rounding it.
        Host.Run(1.5f);
        Assert.Equal("0:01", clock.text);
        // Setting timeSec just under 60 lets one step push it over, so the test sees minutes roll
        // over and the seconds start again at 0.
        Mb.timeSec = 59.99f;
        Host.Step();
        Assert.Equal("1:00", clock.text);          // on the roll-over's own frame
        WinWalk();
        // The clock reads the same two seconds after the win, so it stops counting once the win
        // happens; the result screen shows the 1:00 it stopped at.
        string atWin = clock.text;
        Host.Run(2f);
        Assert.Equal(atWin, clock.text);
        Assert.Equal("1:00", Mb.time.GetComponent<Text>().text);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play.Load("Walk");
        // Tap presses and releases within its frame, so one call toggles pause once; the player
        // must then stay put for half a second even with the right arrow held.
        Host.Tap(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Gm.sliderMusic.gameObject.activeSelf && Gm.sliderEffects.gameObject.activeSelf);
        Assert.True(Gm.music.enabled && Gm.effects.enabled);
        Assert.True(Mb.resultScreen.activeSelf && On(Mb.replay));
        Assert.True(Gm.jm.stopMoveHorizontal);
        Vector3 at = Player.transform.position;
        // RightArrow stays held for the rest of the test, so after resuming, that same key is what
        // moves the player more than one unit right.
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.5f);
        Assert.Equal(at, Player.transform.position);

        Host.Tap(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Gm.sliderMusic.gameObject.activeSelf || Gm.sliderEffects.gameObject.activeSelf);
        Assert.False(Mb.resultScreen.activeSelf || On(Mb.replay) || Gm.jm.stopMoveHorizontal);
        Host.Run(0.5f);
        Assert.True(Player.transform.position.x > at.x + 1);
    }

    [Fact]
    public void TheVolumesSetWhilePausedCarryIntoTheNextLevel()
    {
        // playOnce is static and outlives scene loads; the finally sets it to true even when an
        // assertion fails, so its value doesn't leak into other tests.
        try
        {
            Play.Load("Walk");
            Host.Tap(KeyCode.Escape);
            Gm.sliderMusic.value = 0.2f;
            Gm.sliderEffects.value = 0.3f;
            // A tenth of a second lets the slider values reach the sources: music goes to
            // audioSource and effects to climbASource.
            Host.Run(0.1f);
            Assert.Equal(0.2f, Gm.audioSource.volume);
            Assert.Equal(0.3f, Gm.climbASource.volume);
            Host.Tap(KeyCode.Escape);

            // Loaded directly rather than through Play.Load; after 0.6 s the new scene's sliders
            // must hold the same values and apply them, with effects now reaching the player's
            // climbSource.
            Application.LoadLevel("Jog");
            Host.Run(0.6f);
            Assert.Equal(0.2f, Gm.sliderMusic.value);
            Assert.Equal(0.3f, Gm.sliderEffects.value);
            Assert.Equal(0.2f, Gm.audioSource.volume);
            Assert.Equal(0.3f, Player.GetComponent<PlayerGettingHit>().climbSource.volume);
        }
        finally { GameManager.playOnce = true; }
    }

    [Fact]
    public void FallingOutReturnsToTheSavePointWithFiveLessHealth()
    {
        Play.Load("Walk");
        PlayerGettingHit hit = Player.GetComponent<PlayerGettingHit>();
        // With the saved point cleared, the test expects the return to land on p1.
        Player.GetComponent<playerSavePoints>().savedPoint = null;
        Gm.jm.animator.Play("AT 1");
        // y -36 lies below Walk's floor while -34 does not (see EachLevelHasItsFloor), so a single
        // frame is enough for the fall to be caught.
        MovePlayer(40, -36);
        Host.Step();
        Assert.True(Gm.jm.animator.GetTrigger("FallingDown"));
        Assert.Equal(GameObject.Find("p1").transform.position, Player.transform.position);
        // Health is 200 before the fall in these tests, so 195 is the five lost to it.
        Assert.Equal(195f, hit.curHealth);
    }

    [Fact]
    public void EnemyDeathsOpenMarathonEndsGatesAndWakeItsSecondEnemies()
    {
        Play.Load("marathonEnd");
        GameManager gm = Gm;
        Host.Run(0.6f);
        Assert.All(gm.secondEnemies, e => Assert.False(e.activeSelf));
        // Thirteen kind-1 deaths leave blocks12 up; the fourteenth drops them and wakes
        // secondEnemies; two more, sixteen in all, drop blocks34.
        for (int i = 0; i < 13; i++) Events.SendMessage("EnemyKind1Died");
        Assert.All(gm.blocks12, b => Assert.True(b.activeSelf));
        Events.SendMessage("EnemyKind1Died");
        Assert.All(gm.blocks12, b => Assert.False(b.activeSelf));
        Assert.All(gm.secondEnemies, e => Assert.True(e.activeSelf));
        Assert.All(gm.blocks34, b => Assert.True(b.activeSelf));
        Events.SendMessage("EnemyKind1Died");
        Events.SendMessage("EnemyKind1Died");
        Assert.All(gm.blocks34, b => Assert.False(b.activeSelf));
    }

    [Fact]
    public void BossModeHidesTheLevelBossModeOffBringsItBackBossDiedShowsTheFlag()
    {
        Play.Load("Walk");
        // Looked up before the trigger hides it, since GameObject.Find returns only active
        // objects.
        GameObject arena = GameObject.Find("ETrigger1Enemies");
        triggerBossBlocks trigger = Events.transform.FindChild("bossBlockTrigger").GetComponent<triggerBossBlocks>();
        // x 200 walks into the boss trigger: the arena hides and triggerOnceOnly goes false;
        // bossModeOff undoes both, re-enables the trigger's collider and clears the static
        // CameraMovement.bossMode.
        MovePlayer(200, 2);
        Host.Step();
        Assert.False(arena.activeSelf);
        Assert.False(trigger.triggerOnceOnly);

        Gm.bossModeOff();
        Assert.True(arena.activeSelf);
        Assert.True(trigger.triggerOnceOnly);
        Assert.True(trigger.GetComponent<BoxCollider2D>().enabled);
        Assert.False(CameraMovement.bossMode);

        Assert.False(Gm.win.activeSelf);
        Gm.bossDied();
        Assert.True(Gm.win.activeSelf);
    }

    [Fact]
    public void KeyZeroShowsAndHidesTheJoystick()
    {
        Play.Load("Walk");
        GameObject[] joystick = Gm.uiImagesJoystick;
        Assert.All(joystick, j => Assert.False(j.activeSelf));
        Host.Tap(KeyCode.Alpha0);
        // A Step separates the taps so each is seen on its own frame; the last tap is checked
        // without one, so the toggle takes effect on the tap's frame.
        Host.Step();
        Assert.All(joystick, j => Assert.True(j.activeSelf));
        Host.Tap(KeyCode.Alpha0);
        Host.Step();
        Assert.All(joystick, j => Assert.False(j.activeSelf));
        Host.Tap(KeyCode.Alpha0);
        Assert.All(joystick, j => Assert.True(j.activeSelf));
    }

    [Fact]
    public void TheMenuPagesThroughTheCardsAndOpensLevelOne()
    {
        // Run is the menu scene. The first card is Walk and open, the second is Jog and locked
        // here, and LoadLevel on a locked card leaves the menu loaded.
        Play.Load("Run");
        EventManager menu = Play.Find<EventManager>("Events");
        Assert.Equal("level1 Walk", menu.levelImage.sprite.name);
        Assert.False(menu.lockImage.enabled);
        menu.rightLevel();
        Assert.Equal("level2 Jog", menu.levelImage.sprite.name);
        Assert.True(menu.lockImage.enabled);
        menu.LoadLevel();
        Assert.Equal("Run", Application.loadedLevelName);
        menu.About();
        Assert.Equal("about", menu.levelImage.sprite.name);
        // leftLevel after About lands on a card that opens Walk.
        menu.leftLevel();
        menu.LoadLevel();
        Assert.Equal("Walk", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeInTheMenuQuits()
    {
        Play.Load("Run");
        // In the menu scene Escape asks to quit instead of pausing.
        Host.Tap(KeyCode.Escape);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AfterTheWinMainMenuShowsTheCardsAndReplayPlaysAgain()
    {
        Play.Load("Walk");
        // No enemy dies here, so the card shown afterwards has stars 1 and 2 but not star 3, which
        // Walk gives only for a kill.
        Host.Run(1.1f);
        WinWalk();
        // The count is read before MainMenu so that the check below proves exactly one ad request
        // per return to the menu.
        int ads = Advertisement.showsAsked;
        Mb.MainMenu();
        Host.Step();
        Assert.Equal("Run", Application.loadedLevelName);
        Assert.Equal(ads + 1, Advertisement.showsAsked);
        EventManager menu = Play.Find<EventManager>("Events");
        Assert.Equal("0:01", menu.textTime.text);
        Assert.True(menu.star1.enabled && menu.star2.enabled && !menu.star3.enabled);
        // Winning Walk unlocks Jog's card, which has no best time yet and so shows 0:00.
        menu.rightLevel();
        Assert.False(menu.lockImage.enabled);
        Assert.Equal("0:00", menu.textTime.text);
        menu.LoadLevel();
        Assert.Equal("Jog", Application.loadedLevelName);

        // Pausing first lets the check below show that ReloadLevel puts the time scale back to 1
        // while rebuilding the same level.
        Host.Tap(KeyCode.Escape);
        GameObject before = Events;
        Mb.ReloadLevel();
        Host.Step();
        Assert.Equal("Jog", Application.loadedLevelName);
        Assert.NotSame(before, Events);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ChangeSongStopsTheMusic()
    {
        Play.Load("Walk");
        Assert.True(Gm.audioSource.isPlaying);
        // x 150 reaches Walk's ChangeSong point; one frame there stops the music.
        MovePlayer(150, 2);
        Host.Step();
        Assert.False(Gm.audioSource.isPlaying);
    }

    [Fact]
    public void TheMenuStripFollowsTheMouseWhilePressed()
    {
        // The mouse is placed before the scene loads; after DownTrue, 10 pixels of mouse movement
        // moves the strip 10 units, and after DownFalse a 110-pixel move leaves it where it was.
        Host.mousePosition = new Vector3(600, 300, 0);
        Play.Load("Run");
        GameObject strip = GameObject.Find("LevelStrip");
        UIMovement move = strip.GetComponent<UIMovement>();
        float x0 = strip.transform.position.x;
        move.DownTrue();
        Host.mousePosition = new Vector3(610, 300, 0);
        Host.Step();
        float x1 = strip.transform.position.x;
        Assert.Equal(x0 + 10, x1);                 // as far as the mouse went, in screen pixels
        move.DownFalse();
        Host.mousePosition = new Vector3(500, 300, 0);
        Host.Run(0.2f);
        Assert.Equal(x1, strip.transform.position.x);
    }

    [Fact]
    public void TheMenuHelpersSizeFollowAndHold()
    {
        Play.Load("Run");
        Transform strip = GameObject.Find("LevelStrip").transform;
        // Moving the strip and stepping a frame lets the helpers react: card3 is resized, p
        // follows card1, and frame and card5 report positions 100 apart at the same height.
        strip.position += new Vector3(20, 0, 0);
        Host.Step();
        Assert.Equal(new Vector2(0.8f, 0.998f), ((RectTransform)strip.FindChild("card3")).sizeDelta);
        Assert.Equal(strip.FindChild("card1").position, GameObject.Find("p").transform.position);
        Assert.Equal(new Vector3(349.5f, 276.5f, 0), strip.FindChild("frame").position);
        debugLocalPos debug = strip.FindChild("card5").GetComponent<debugLocalPos>();
        Assert.Equal(new Vector3(80, 0, 0), debug.localPosition);
        Assert.Equal(new Vector3(449.5f, 276.5f, 0), debug.position);
    }

    // ---- the rules they rest on ----

    static void WinAt(int min, float sec)
    {
        Mb.timeMin = min;
        Mb.timeSec = sec;
        Host.Step();
        Mb.Win();
    }

    /// <summary>
    /// Reads back the saved best minutes and seconds for level n as one pair.
    /// </summary>
    static int[] Best(int n) { return new[] { PlayerPrefs.GetInt("Timelvl" + n + "Min"), PlayerPrefs.GetInt("Timelvl" + n + "Sec") }; }

    // each level's win goes under its own keys; Bonus keeps only its star (lvl5Star3) and its time; replayed,
    // the best time is the lower one, its minutes and seconds together
    [Theory]
    [InlineData("Walk", 1)]
    [InlineData("Jog", 2)]
    [InlineData("runFaster", 3)]
    [InlineData("marathonEnd", 4)]
    [InlineData("Bonus", 5)]
    public void AWinIsSavedUnderTheLevelsKeysKeepingTheBestTime(string level, int n)
    {
        Play.Load(level);
        WinAt(1, 7.5f);
        Assert.Equal("1:07", Mb.time.GetComponent<Text>().text);
        Assert.Equal(new[] { 1, 7 }, Best(n));
        string[] keys = { "lvl" + n + "Win", "lvl" + n + "Star1", "lvl" + n + "Star2", "lvl" + n + "Star3" };
        int[] saved = System.Array.ConvertAll(keys, k => PlayerPrefs.GetInt(k));
        Assert.Equal(level == "Bonus" ? new[] { 0, 0, 0, 1 } : new[] { 1, 1, 1, 0 }, saved);

        // The Step after ReloadLevel lets the new scene's objects exist before WinAt reads them
        // through Mb.
        Mb.ReloadLevel();
        Host.Step();
        // 0:50 replaces 1:07 even though 50 > 7, and 0:55 then keeps 0:50, so minutes and seconds
        // are compared as one time.
        WinAt(0, 50.5f);
        Assert.Equal(new[] { 0, 50 }, Best(n));
        Mb.ReloadLevel();
        Host.Step();
        WinAt(0, 55.5f);
        Assert.Equal(new[] { 0, 50 }, Best(n));
    }

    // star 1 and the rabbit only under the level's time (Bonus shows its one star, star 2, instead)
    [Theory]
    [InlineData("Walk", 2, true)]
    [InlineData("Walk", 3, false)]
    [InlineData("Jog", 4, true)]
    [InlineData("Jog", 5, false)]
    [InlineData("runFaster", 6, true)]
    [InlineData("runFaster", 7, false)]
    [InlineData("marathonEnd", 4, true)]
    [InlineData("marathonEnd", 5, false)]
    [InlineData("Bonus", 4, true)]
    [InlineData("Bonus", 5, false)]
    public void StarOneAndTheRabbitComeUnderTheLevelsTime(string level, int minutes, bool fast)
    {
        Play.Load(level);
        // Only minutes are set. The passing and failing rows put Walk's limit between 2 and 3
        // minutes, Jog's, marathonEnd's and Bonus's between 4 and 5, and runFaster's between 6 and
        // 7.
        Mb.timeMin = minutes;
        Mb.star2FalseDied();
        Mb.Win();
        // 1.6 s is past star 1's moment in the result timeline; the 2.5 s added later, 4.1 s in
        // all, is past the turtle's 3.8 s.
        Host.Run(1.6f);
        Assert.Equal(fast && level != "Bonus", On(Mb.star1));
        Assert.Equal(fast && level == "Bonus", On(Mb.star2));
        Assert.Equal(On(Mb.star1), PlayerPrefs.GetInt("lvl" + Application.loadedLevel + "Star1") == 1);   // saved as shown (level n is build index n)
        Host.Run(2.5f);
        Assert.True(On(Mb.turtle));
        Assert.Equal(fast ? "rappit" : "turtle", Mb.turtle.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OnlyThePlayerWinsAtTheFlag()
    {
        Play.Load("Walk");
        Gm.bossDied();
        // Boss1 is moved onto the flag instead of the player, and winMode staying false shows that
        // only the player's arrival wins.
        GameObject.FindGameObjectWithTag("Boss1").transform.position = new Vector3(300, 4, 0);
        Host.Step();
        Assert.False(Mb.winMode);
    }

    [Fact]
    public void PauseGivesBackTheTimeScaleItFoundAndPausesAgain()
    {
        Play.Load("Walk");
        Time.timeScale = 1.7f;                  // after a boss's death
        Host.Tap(KeyCode.Escape);
        // Each tap needs its own frame: the second tap gives back 1.7, not 1, and a third pauses
        // again.
        Host.Step();
        Host.Tap(KeyCode.Escape);
        Assert.Equal(1.7f, Time.timeScale);
        Host.Step();
        Host.Tap(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void NoPauseOnceWon()
    {
        Play.Load("Walk");
        WinWalk();
        // Once the level is won, Escape does nothing: the time scale stays 1 and no slider shows.
        Host.Tap(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Gm.sliderMusic.gameObject.activeSelf);
    }

    // Walk's floor, Jog's two (left and right of x 900), runFaster's (y 150)
    [Theory]
    [InlineData("Walk", 0, -34, false)]
    [InlineData("Walk", 0, -36, true)]
    [InlineData("Jog", 500, -71, true)]
    [InlineData("Jog", 1000, -100, false)]
    [InlineData("Jog", 1000, -111, true)]
    [InlineData("runFaster", 0, 151, false)]
    [InlineData("runFaster", 1000, 149, true)]
    public void EachLevelHasItsFloor(string level, float x, float y, bool back)
    {
        Play.Load(level);
        // Back means the player was returned to p1 with 195 health, otherwise it stays put with
        // 200. Jog's floor is higher left of x 900 (-71 falls) than right of it (-100 holds, -111
        // falls).
        MovePlayer(x, y);
        Host.Step();
        Assert.Equal(back, Player.transform.position == GameObject.Find("p1").transform.position);
        Assert.Equal(back ? 195f : 200f, Player.GetComponent<PlayerGettingHit>().curHealth);
    }

    // star 3 by the enemies killed: Walk and marathonEnd any, Jog 15, runFaster 7, Bonus never
    [Theory]
    [InlineData("Walk", 1, true)]
    [InlineData("Jog", 14, false)]
    [InlineData("Jog", 15, true)]
    [InlineData("runFaster", 6, false)]
    [InlineData("runFaster", 7, true)]
    [InlineData("marathonEnd", 1, true)]
    [InlineData("Bonus", 20, false)]
    public void StarThreeFollowsTheLevelsEnemyRule(string level, int deaths, bool star3)
    {
        Play.Load(level);
        Assert.False(Mb.gotStar3);
        // Deaths are sent as EnemyDied messages and counted in numberOfDeadEnemies on every level,
        // Bonus included, though Bonus never gives star 3.
        for (int i = 0; i < deaths; i++) Events.SendMessage("EnemyDied");
        Assert.Equal(deaths, Gm.numberOfDeadEnemies);
        Assert.Equal(star3, Mb.gotStar3);
    }

    [Fact]
    public void OnAndroidTheJoystickShowsFromTheStart()
    {
        Play.Load("Walk");
        try
        {
            // The platform is set before a second load so the new scene starts as on Android; the
            // finally sets LinuxPlayer again even on failure.
            Application.platform = RuntimePlatform.Android;
            Application.LoadLevel("Walk");
            Host.Step();
            Assert.All(Gm.uiImagesJoystick, j => Assert.True(j.activeSelf));
        }
        finally { Application.platform = RuntimePlatform.LinuxPlayer; }
    }

    // a card is open once the level before is won, shows its stars and best time and opens its level;
    // locked, it shows "0:00" (no time yet) and opens nothing
    [Theory]
    [InlineData(0, "Walk", true)]
    [InlineData(1, "Jog", true)]
    [InlineData(1, "Jog", false)]
    [InlineData(2, "runFaster", true)]
    [InlineData(2, "runFaster", false)]
    [InlineData(3, "marathonEnd", true)]
    [InlineData(3, "marathonEnd", false)]
    [InlineData(4, "Bonus", true)]
    [InlineData(4, "Bonus", false)]
    public void EachCardShowsItsLevel(int card, string level, bool won)
    {
        Play.Load("Walk");                      // a level played: no best times yet
        int n = card + 1;
        if (won)
        {
            // A card's lock reads the previous level's Win key (lvl0Win for Walk's card), while
            // its stars and time come from its own level n; 1 minute 5 seconds shows as 1:05. On
            // the Bonus card the middle star follows the win and stars 1 and 3 stay off, though
            // their keys are set.
            PlayerPrefs.SetInt("lvl" + card + "Win", 1);
            PlayerPrefs.SetInt("lvl" + n + "Star1", 1);
            PlayerPrefs.SetInt("lvl" + n + "Star3", 1);
            PlayerPrefs.SetInt("Timelvl" + n + "Min", 1);
            PlayerPrefs.SetInt("Timelvl" + n + "Sec", 5);
        }
        Mb.MainMenu();
        Host.Step();
        EventManager menu = Play.Find<EventManager>("Events");
        // One rightLevel per card index pages from Walk to the card under test.
        for (int i = 0; i < card; i++) menu.rightLevel();
        Assert.Equal("level" + n + " " + level, menu.levelImage.sprite.name);
        Assert.Equal(!won, menu.lockImage.enabled);
        Assert.Equal(won ? "1:05" : "0:00", menu.textTime.text);
        bool[] stars = { menu.star1.enabled, menu.star2.enabled, menu.star3.enabled };
        Assert.Equal(card == 4 ? new[] { false, won, false } : new[] { won, false, won }, stars);
        Assert.Equal(card != 4, menu.start1Picutre.enabled);
        menu.LoadLevel();
        Assert.Equal(won ? level : "Run", Application.loadedLevelName);
    }
}
