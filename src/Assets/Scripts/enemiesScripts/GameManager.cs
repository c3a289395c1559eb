/*
 * Runs the game flow of each level, choosing behaviour by scene name. Start finds the player and
 * the UI images and sliders by name or tag, moves the player to the start marker, restores volumes
 * kept in static fields across scene loads, and shows the on-screen joystick images only on
 * Android. Update toggles pause on Escape, counts play time, sends the player back to a save point
 * after a fall below a per-level height, and lets the 0 key toggle the joystick images. Enemy
 * scripts report kills through EnemyDied and EnemyKind1Died, which award the third star and, in
 * marathonEnd, open blocked areas and release a second wave.
 */
using UnityEngine;
using UnityEngine.UI;                      
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;

public class GameManager : MonoBehaviour {


    /// <summary>
    /// Found by name in Start; in the Walk level EnemyKind1Died forwards each kill to it as
    /// numberKilledPlus.
    /// </summary>
    public GameObject eventTrigger1;
    public GameObject player;
    public GameObject playerStart;
    /// <summary>
    /// Hidden by bossMode and shown again by bossModeOff; null entries are skipped in both.
    /// </summary>
    public GameObject[] objectsDisable;
    public GameObject[] uiImagesJoystick;
    /// <summary>
    /// Moves from 0 to 1 to 2 on key-down of 0 and returns to 0 on key-up at 2. The first press
    /// shows the joystick images, the second hides them, and releasing after the second press
    /// rearms the cycle.
    /// </summary>
    public int joystickCase;
    public playerSavePoints playerSaveP;
    public float timeSec;
    public float timeMin;
    public GameObject win;
    public JM jm;
    public menuButtons menuButtons1;
    /// <summary>
    /// Counts EnemyKind1Died calls in marathonEnd; the values 14 and 16 open the two sets of
    /// blocks.
    /// </summary>
    public int lastLvlEnemeis;
    public GameObject[] blocks12;
    public GameObject[] blocks34;
    public GameObject[] blocks56;
    public GameObject[] secondEnemies;
    public int numberOfDeadEnemies;
    /// <summary>
    /// 0 means this script has not paused. Escape at 0 pauses and the count becomes 1. Escape at 1
    /// resumes, sets it to 0, and the trailing += 1 makes it 1 again, which resetPauseInt then
    /// clears.
    /// </summary>
    public int pauseInt;
    public float timeScaleSaverBeforePause;
    public bool resetPauseInt;
    /// <summary>
    /// Decreased by a whole 1 each frame, so from 0.0001 it reaches zero on the first check and
    /// pauseInt is cleared in the same Update.
    /// </summary>
    public float resetPauseIntTimer = 0.0001f;
    public static bool gamePaused;
    public AudioSource audioSource;
    public Slider sliderMusic;
    public Slider sliderEffects;
    /// <summary>
    /// Static volumes outlive scene loads, so a reloaded level gets the last slider settings
    /// instead of the sliders' scene defaults.
    /// </summary>
    public static float SliderEVolume;
    public static float SliderMVolume;
    public PlayerGettingHit playerGettingHit;
    public bool lateStart = true;
    public float lateStartTimer = 0.5f;
    public Image music;
    public Image effects;
    public AudioSource climbASource;
    /// <summary>
    /// Static and true only until the first Start in a run, so the sliders' initial scene values
    /// are captured into the statics just once.
    /// </summary>
    public static bool playOnce = true;

    // Use this for initialization
    void Awake()
    {
            string gameId = "YOUR_UNITY_ADS_GAME_ID";
            // Awake runs before any Start, so ads are initialized before the rest of the scene is
            // set up.
            Advertisement.Initialize(gameId, /*testMode:*/ false );
        
        
    }
    void Start()
    {
        effects = GameObject.Find("SoundEffects").GetComponent<Image>();
        music = GameObject.Find("MusicImage").GetComponent<Image>();
        audioSource = GetComponent<AudioSource>();
        sliderMusic = GameObject.Find("Music").GetComponent<Slider>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerGettingHit = player.GetComponent<PlayerGettingHit>();
        sliderEffects = GameObject.FindGameObjectWithTag("SliderE").GetComponent<Slider>();
        // First load: the statics take the sliders' values. Later loads: the statics are pushed
        // back into the sliders and the music source below.
        if (playOnce) { SliderEVolume = sliderEffects.value; SliderMVolume = sliderMusic.value; 
        playOnce = false;
        }
        sliderEffects.value = SliderEVolume;
        sliderMusic.value = SliderMVolume;
        audioSource.volume = SliderMVolume;
        // Static speed shared by all Boss2Ball instances, reset on each level start.
        Boss2Ball.speed = 40f;
        menuButtons1 = GetComponent<menuButtons>();
        // Cleared on each level start; EnemyDied sets it again once the level's kill condition is
        // met.
        menuButtons1.gotStar3 = false;
        win = GameObject.Find("Win");
        // Levels without a Win object skip this; bossDied uses win without a null check.
        if (win != null)
        {
            win.SetActive(false);
        }
        eventTrigger1 = GameObject.Find("ETrigger1Enemies");


        jm = player.GetComponent<JM>();
        playerStart = GameObject.Find("playerPos");
        // The player always starts at the playerPos marker, whatever its position in the scene.
        player.transform.position = playerStart.transform.position;
        playerSaveP = player.GetComponent<playerSavePoints>();

        // Only Android starts with the joystick images visible; elsewhere they stay hidden until
        // the 0 key toggles them.
        if (Application.platform == RuntimePlatform.Android)
        {
            print("Android");

            foreach (GameObject uiImageJoystick1 in uiImagesJoystick)
            {
                uiImageJoystick1.SetActive(true);

            }
        }
        else
        {
            foreach (GameObject uiImageJoystick2 in uiImagesJoystick)
            {
                uiImageJoystick2.SetActive(false);
            }
        }

        // The pause controls start hidden; Escape shows them.
        music.enabled = false;
       
        sliderMusic.gameObject.SetActive(false);
        effects.enabled = false;
    }
    /// <summary>
    /// Counts every reported kill and sets the third star by level. Walk and marathonEnd award it
    /// on the first kill, Jog on the 15th and runFaster on the 7th; for example, in Jog the call
    /// that raises the count from 14 to 15 sets it.
    /// </summary>
    public void EnemyDied()
    {
        numberOfDeadEnemies += 1;
        if (Application.loadedLevelName == "Walk")
        {
            menuButtons1.gotStar3 = true;
        }
        if (Application.loadedLevelName == "Jog")
        {
            if (numberOfDeadEnemies >= 15)
            {
                menuButtons1.gotStar3 = true;
            }
        }
        if (Application.loadedLevelName == "runFaster")
        {
            if (numberOfDeadEnemies >= 7)
            {
                menuButtons1.gotStar3 = true;
            }
        }
        if (Application.loadedLevelName == "marathonEnd")
        {
            menuButtons1.gotStar3 = true;
        }



    }
    public void bossDied()
    {
        win.SetActive(true);
    }

    /// <summary>
    /// Hides every listed object for a boss fight.
    /// </summary>
    public void bossMode()
    {

        foreach (GameObject objectDisable in objectsDisable)
        {
            if (objectDisable != null)
            {
                objectDisable.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the listed objects again; in Walk it also tells the bossBlockTrigger child to run
    /// bossModeOffChild.
    /// </summary>
    public void bossModeOff()
    {
        foreach (GameObject objectDisable in objectsDisable)
        {
            if (objectDisable != null)
            {
                objectDisable.SetActive(true);
            }
        }                        
        if (Application.loadedLevelName == "Walk")
        {
            transform.FindChild("bossBlockTrigger").SendMessage("bossModeOffChild");
        }
    }
    /// <summary>
    /// Falls back to the p1 marker when no save point is stored. It forces the FallingDown trigger
    /// if the base layer is in AT 1, moves the player to the save point and then takes 5 health
    /// through ReduceHb.
    /// </summary>
    public void getToSavePointsGM()
    {
        if (playerSaveP.savedPoint == null)
        {
            playerSaveP.savedPoint = GameObject.Find("p1").transform;
        }
        if (jm.animator.GetCurrentAnimatorStateInfo(0).IsName("AT 1"))
        {
            jm.animator.SetTrigger("FallingDown");
        }
        playerSaveP.GetToSavePoint();
        playerGettingHit.ReduceHb(5);
    }
	// Update is called once per frame
	void Update () {
        // The pause menu freezes time, so while paused the slider values are copied into the live
        // sources and the statics every frame.
        if( Time.timeScale == 0)
        {
            audioSource.volume = sliderMusic.value;
            SliderMVolume = sliderMusic.value;
            climbASource.volume = SliderEVolume;
            SliderEVolume = sliderEffects.value;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing while the win screen is up.
            if( !menuButtons1.winMode)
            {
            sliderEffects.gameObject.SetActive(true);
            sliderMusic.gameObject.SetActive(true);
            effects.enabled = true;
            music.enabled = true;

            jm.StopMovement();
            menuButtons1.resultScreen.SetActive(true);
            menuButtons1.replay.gameObject.SetActive(true);
            // Pausing stores the current time scale so that resuming restores it, not a fixed 1.
            if (pauseInt == 0)
            {
                timeScaleSaverBeforePause = Time.timeScale;
                Time.timeScale = 0;
            }
            // Second Escape: hides the pause UI, restores movement and the saved time scale.
            if( pauseInt >= 1)
            {
                music.enabled = false;
                sliderEffects.gameObject.SetActive(false);
                sliderMusic.gameObject.SetActive(false);
                effects.enabled = false;
                jm.StartMovement();
                menuButtons1.resultScreen.SetActive(false);
                menuButtons1.replay.gameObject.SetActive(false);
                Time.timeScale = timeScaleSaverBeforePause;
                pauseInt = 0;
                resetPauseInt = true;

            }
            pauseInt += 1;
        }
        }
       // Time.deltaTime is 0 while time scale is 0, so paused time is not counted. Resetting to 0
       // rather than subtracting 60 drops the part of the frame past 60 seconds.
       timeSec += Time.deltaTime;
        if( timeSec >= 60)
        {
            timeMin += 1;
            timeSec = 0;

        }
        if(resetPauseInt)
        {
            resetPauseIntTimer -= 1;
            if( resetPauseIntTimer <= 0)
            {
                pauseInt = 0;
                resetPauseInt = false;
                resetPauseIntTimer = 0.0001f;
            }
        }
        // In marathonEnd the second-wave enemies stay active for 0.5 s and are then hidden until
        // EnemyKind1Died reaches 14 kills.
        if( lateStart)
        {
            if(Application.loadedLevelName == "marathonEnd")
            {
                lateStartTimer -= Time.deltaTime;
                if( lateStartTimer <= 0)
                {
                    foreach (GameObject secondEnemy in secondEnemies)
                    {
                        secondEnemy.SetActive(false);
                    }
                    lateStart = false;
                }
            }
        }
        // Each level sends the player back to a save point once they fall below its own height.
        if( Application.loadedLevelName == "Walk")
        {
            if( player.transform.position.y < -35 )
            {
                getToSavePointsGM();
            }
        }
         // Jog uses two limits split at x = 900: left of it a fall below -70 triggers, right of it
         // a fall below -110 does.
         if( Application.loadedLevelName == "Jog")
        {//-70 y and 900x 
            if( player.transform.position.y < -70)
            {
                if( player.transform.position.x < 900)
                {
                   getToSavePointsGM();
                }
            }
            if(player.transform.position.y < -110)
            {
                if( player.transform.position.x > 900 )
                {
                    getToSavePointsGM();
                }
            }
        }
        // In runFaster the limit is y < 150 on either side of x = 900.
        if( Application.loadedLevelName == "runFaster")
        {
            if (player.transform.position.y < 150)
            {
                if (player.transform.position.x < 900)
                {
                    getToSavePointsGM();
                }
            }
            if (player.transform.position.y < 150)
            {
                if (player.transform.position.x > 900)
                {
                    getToSavePointsGM();
                }
            }
        }
        // Manual joystick toggle driven by joystickCase.
        if( Input.GetKeyDown(KeyCode.Alpha0))
        {
            Debug.Log("|press");
            if( joystickCase == 0)
            {
                foreach (GameObject uiImageJoystick1 in uiImagesJoystick)
                {
                    uiImageJoystick1.SetActive(true);

                }
            }
            if( joystickCase == 1)
            {
                 foreach (GameObject uiImageJoystick2 in uiImagesJoystick)
                {
                    uiImageJoystick2.SetActive(false);

                }
            }
            joystickCase += 1;
        }
        if( Input.GetKeyUp(KeyCode.Alpha0))
        {
            if( joystickCase == 2)
            {
                joystickCase = 0;
            }
        }
	}

    /// <summary>
    /// In Walk the kill goes to the arena trigger's counter. In marathonEnd the kills are counted:
    /// exactly 14 removes blocks12 and activates the second wave, and exactly 16 removes blocks34,
    /// so each step fires once.
    /// </summary>
    public void EnemyKind1Died()
    {
        if (Application.loadedLevelName == "Walk")
        {
            eventTrigger1.SendMessage("numberKilledPlus");
        }
        if (Application.loadedLevelName == "marathonEnd")
        {
            lastLvlEnemeis += 1;
            if( lastLvlEnemeis == 14)
            {
                foreach (GameObject Block12 in blocks12)
                {
                    Block12.SetActive(false);
                }
                foreach (GameObject secondEnemy in secondEnemies)
                {
                    secondEnemy.SetActive(true);
                }
            }
            if( lastLvlEnemeis == 16)
            {
                foreach (GameObject Block34 in blocks34)
                {
                    Block34.SetActive(false);
                }
            }
        }
    }
}
