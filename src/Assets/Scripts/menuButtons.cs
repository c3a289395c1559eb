/*
 * Runs a level's clock and its end-of-level result sequence. Update advances a minutes:seconds
 * clock each frame until Win sets stopTime. Win then stores the level's win flag, earned stars and
 * best time in PlayerPrefs, keyed by the loaded scene name, and opens the result panel. From then
 * on, Update steps through chained timers that reveal the stars one by one and finally the time,
 * the replay button and the turtle image. Start must run before Win or Update, because it looks up
 * every object they touch. MainMenu and ReloadLevel leave the scene and restore the time scale
 * captured in Start.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class menuButtons : MonoBehaviour {


    public GameObject resultScreen;
    public Transform turtle;
    public Transform time;
    public Transform replay;

    /// <summary>
    /// Set by Win. Once true, countDownToResultTimer runs down and then opens the star sequence
    /// through startResult.
    /// </summary>
    public bool countDownToResult;
    public float countDownToResultTimer = 1;

    /// <summary>
    /// The star flags start true. Within this class only star2FalseDied clears one, and Win and
    /// Update read them to decide what is saved and shown.
    /// </summary>
    public bool gotStar1 = true;
    public bool gotStar2 = true;
    public bool gotStar3 = true;

    /// <summary>
    /// Stage flags of the reveal sequence in Update, set in order: countDownTo2 after star 1, then
    /// countDownTo3 after star 2, with countDownToEnable3 set at the same time to start the star 3
    /// timer.
    /// </summary>
    public bool countDownTo2;
    public bool countDownTo3;
    public bool countDownToEnable3;

    public float countDownTo2Timer = .5f;
    public float countDownTo3Timer = .5f;
    public float countDownToEnable3Timer = .7f;

    public Transform star1;
    public Transform star2;
    public Transform star3;

    public bool startResult;
    public bool turtleResult;
    public float turtleResultTimer = 1;

    public GameManager gameManager;
    /// <summary>
    /// Running seconds within the current minute. Update keeps it below 60 by carrying whole
    /// minutes into timeMin, so timeSecInt stays between 0 and 59.
    /// </summary>
    public float timeSec;
    public int timeSecInt;
    public int timeMin;

    public bool stopTime;
    public Text count2;
    public JM jm;
    public GameObject player;

    public int timeMinSaver;

    public bool save1 = true;
    public bool save1Stop;

    public int show;

    /// <summary>
    /// Time.timeScale as read in Start. It is written back after each scene load because the time
    /// scale is global and carries over between scenes.
    /// </summary>
    public float timeScaleSaver;

    public bool winMode;

    public Sprite rappit;

    void Start()
    {

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        PlayerPrefs.GetInt("save1Stop");

        timeScaleSaver = Time.timeScale;

        // Seeds a best-time seconds value of 70 for all five levels the first time this runs on a
        // device. After that, save1Stop stays 1, so later starts skip this step. A recorded
        // seconds value is at most 59, so Win reads 70 as no best time yet.
        if (save1 == true && PlayerPrefs.GetInt("save1Stop") == 0)
        {
            Debug.Log("SavedApplyed");
            PlayerPrefs.SetInt("Timelvl1Sec", 70);
            PlayerPrefs.SetInt("Timelvl2Sec", 70);
            PlayerPrefs.SetInt("Timelvl3Sec", 70);
            PlayerPrefs.SetInt("Timelvl4Sec", 70);
            PlayerPrefs.SetInt("Timelvl5Sec", 70);

            PlayerPrefs.SetInt("save1Stop", 1);
        }

        show = PlayerPrefs.GetInt("save1Stop");

        player = GameObject.FindGameObjectWithTag("Player");

        jm = player.GetComponent<JM>();

        // GameObject.Find returns only active objects, so the clock text and the result panel must
        // be active when the scene loads. The panel's parts are looked up first and hidden only
        // afterwards.
        count2 = GameObject.Find("Time2").GetComponent<Text>();
        gameManager = GetComponent<GameManager>();
        resultScreen = GameObject.Find("ResultImage");
        turtle = resultScreen.transform.FindChild("turtle");
        time = resultScreen.transform.FindChild("Time");
        replay = resultScreen.transform.FindChild("replay");

        star1 = resultScreen.transform.FindChild("Star1");
        star2 = resultScreen.transform.FindChild("Star2");
        star3 = resultScreen.transform.FindChild("Star3");

        // Each part is hidden on its own, so when Win shows the panel it starts empty and Update
        // can reveal the parts one at a time.
        time.gameObject.SetActive(false);
        turtle.gameObject.SetActive(false);
        replay.gameObject.SetActive(false);

        star1.gameObject.SetActive(false);
        star2.gameObject.SetActive(false);
        star3.gameObject.SetActive(false);
        resultScreen.SetActive(false);

    }

    /// <summary>
    /// Clears star 2 for this run, so Win skips saving it and Update never reveals it.
    /// </summary>
    public void star2FalseDied()
    {
        gotStar2 = false;
    }

    /// <summary>
    /// Shows an ad, then loads the Run scene.
    /// </summary>
    public void MainMenu()
    {
        Advertisement.Show(null, null);
        Application.LoadLevel("Run");
        Time.timeScale = timeScaleSaver;
    }

    public void ReloadLevel()
    {
        // Restarts the current scene by its build index.
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = timeScaleSaver;
    }

    public void Win()
    {
        winMode = true;
        // Freezes the clock in Update, so the time shown and saved here stays the final time.
        stopTime = true;

        time.GetComponent<Text>().text =  timeMin + ":" + timeSecInt.ToString("00");

        timeMinSaver = timeMin;

        if (Application.loadedLevelName == "Walk")
        {
            PlayerPrefs.SetInt("lvl1Win", 1);

            // Star 1 needs the star flag and a finish under the level's minute limit. Here the
            // limit is timeMin below 3, so 2:59 qualifies and 3:00 does not. Only earned stars are
            // written, always as 1, so a later weaker run never clears a star already saved.
            if (gotStar1 == true && timeMin < 3)
            {
                PlayerPrefs.SetInt("lvl1Star1", gotStar1 ? 1 : 0);
            }

            if (gotStar2 == true)
            {
                PlayerPrefs.SetInt("lvl1Star2", gotStar2 ? 1 : 0);
            }

            if (gotStar3 == true)
            {
                PlayerPrefs.SetInt("lvl1Star3", gotStar3 ? 1 : 0);
            }
            
            // Replaces the best time when none exists yet or when this run is as fast or faster,
            // comparing total seconds. For example, a stored 1:20 is 80 and a run of 1:15 is 75;
            // since 80 >= 75, 1:15 is saved. A tie also overwrites.
            if (PlayerPrefs.GetInt("Timelvl1Sec") == 70 || PlayerPrefs.GetInt("Timelvl1Min") * 60 + PlayerPrefs.GetInt("Timelvl1Sec") >= timeMin * 60 + timeSecInt)
            {
                PlayerPrefs.SetInt("Timelvl1Sec", timeSecInt);
                PlayerPrefs.SetInt("Timelvl1Min", timeMin);
            }
            
        }

        // Same pattern as Walk, with a five-minute limit for star 1.
        if (Application.loadedLevelName == "Jog")
        {
            PlayerPrefs.SetInt("lvl2Win", 1);

            if (gotStar1 == true && timeMin < 5)
            {
                PlayerPrefs.SetInt("lvl2Star1", gotStar1 ? 1 : 0);
            }

            if (gotStar2 == true)
            {
                PlayerPrefs.SetInt("lvl2Star2", gotStar2 ? 1 : 0);
            }

            if (gotStar3 == true)
            {
                PlayerPrefs.SetInt("lvl2Star3", gotStar3 ? 1 : 0);
            }
            
            if (PlayerPrefs.GetInt("Timelvl2Sec") == 70 || PlayerPrefs.GetInt("Timelvl2Min") * 60 + PlayerPrefs.GetInt("Timelvl2Sec") >= timeMin * 60 + timeSecInt)
            {
                PlayerPrefs.SetInt("Timelvl2Sec", timeSecInt);
                PlayerPrefs.SetInt("Timelvl2Min", timeMin);
            }
            
        }
        
        // Same pattern, with a seven-minute limit for star 1.
        if (Application.loadedLevelName == "runFaster")
        {
            PlayerPrefs.SetInt("lvl3Win", 1);

            if (gotStar1 == true && timeMin < 7)
            {
                PlayerPrefs.SetInt("lvl3Star1", gotStar1 ? 1 : 0);
            }

            if (gotStar2 == true)
            {
                PlayerPrefs.SetInt("lvl3Star2", gotStar2 ? 1 : 0);
            }

            if (gotStar3 == true)
            {
                PlayerPrefs.SetInt("lvl3Star3", gotStar3 ? 1 : 0);
            }
            
            if (PlayerPrefs.GetInt("Timelvl3Sec") == 70 || PlayerPrefs.GetInt("Timelvl3Min") * 60 + PlayerPrefs.GetInt("Timelvl3Sec") >= timeMin * 60 + timeSecInt)
            {
                PlayerPrefs.SetInt("Timelvl3Sec", timeSecInt);
                PlayerPrefs.SetInt("Timelvl3Min", timeMin);
            }
            
        }

        // Same pattern, with a five-minute limit for star 1.
        if (Application.loadedLevelName == "marathonEnd")
        {
            PlayerPrefs.SetInt("lvl4Win", 1);

            if (gotStar1 == true && timeMin < 5)
            {
                PlayerPrefs.SetInt("lvl4Star1", gotStar1 ? 1 : 0);
            }

            if (gotStar2 == true)
            {
                PlayerPrefs.SetInt("lvl4Star2", gotStar2 ? 1 : 0);
            }

            if (gotStar3 == true)
            {
                PlayerPrefs.SetInt("lvl4Star3", gotStar3 ? 1 : 0);
            }
            
            if (PlayerPrefs.GetInt("Timelvl4Sec") == 70 || PlayerPrefs.GetInt("Timelvl4Min") * 60 + PlayerPrefs.GetInt("Timelvl4Sec") >= timeMin * 60 + timeSecInt)
            {
                PlayerPrefs.SetInt("Timelvl4Sec", timeSecInt);
                PlayerPrefs.SetInt("Timelvl4Min", timeMin);
            }
            
        }

        // The Bonus scene records only lvl5Star3, set to 1 on every win whatever the star flags
        // are, plus its best time.
        if (Application.loadedLevelName == "Bonus")
        {
            PlayerPrefs.SetInt("lvl5Star3", 1);

            if (PlayerPrefs.GetInt("Timelvl5Sec") == 70 || PlayerPrefs.GetInt("Timelvl5Min") * 60 + PlayerPrefs.GetInt("Timelvl5Sec") >= timeMin * 60 + timeSecInt)
            {
                PlayerPrefs.SetInt("Timelvl5Sec", timeSecInt);
                PlayerPrefs.SetInt("Timelvl5Min", timeMin);
            }
        }

        jm.StopMovement();

        // Opening the panel and starting the countdown here hands the rest of the reveal to
        // Update.
        countDownToResult = true;
        resultScreen.SetActive(true);
    }

    void Update()
    {
        if (stopTime == false)
        {
            // Carry example: timeSec 59.9 plus a 0.2 frame gives 60.1, so timeMin goes up by one
            // and timeSec drops to 0.1. This displays as 1:00, with the seconds padded to two
            // digits.
            timeSec += Time.deltaTime;
            if (timeSec >= 60)
            {
                timeMin ++;
                timeSec -= 60;
            }
            timeSecInt = (int)timeSec;
            count2.text =  timeMin + ":" + timeSecInt.ToString("00");
        }
        
        if (countDownToResult == true)
        {
            countDownToResultTimer -= Time.deltaTime;
            if (countDownToResultTimer <=0)
            {
                startResult = true;
            }
        }

        // Timing from a Win at time zero: startResult at about 1 s, star 1 at 1.5 s, star 2 at 2.0
        // s, star 3 at 2.7 s, and the time, replay and turtle at 3.7 s. Each stage's timer starts
        // counting in the same frame the previous stage finishes, because the blocks below run in
        // order within one Update.
        if (startResult == true)
        {
            countDownTo2Timer -= Time.deltaTime;
            if (countDownTo2Timer <=0 && countDownTo2 == false)
            {
                // These minute limits repeat the ones Win uses to save star 1, so the star shown
                // matches the star stored. For Bonus, this check turns on star2 instead.
                if (gotStar1 == true)
                {
                    
                    if(Application.loadedLevelName == "Walk" && timeMin < 3)
                    {
                        Debug.Log("star14");
                        star1.gameObject.SetActive(true);
                    }

                    if (Application.loadedLevelName == "Jog" && timeMin < 5)
                    {
                        Debug.Log("star17");
                        star1.gameObject.SetActive(true);
                    }

                    if (Application.loadedLevelName == "runFaster" && timeMin < 7)
                    {
                        Debug.Log("star12");
                        star1.gameObject.SetActive(true);
                    }

                    if (Application.loadedLevelName == "marathonEnd" && timeMin < 5)
                    {
                        Debug.Log("star10");
                        star1.gameObject.SetActive(true);
                    }

                    if (Application.loadedLevelName == "Bonus" && timeMin < 5)
                    {
                        Debug.Log("star15");
                        star2.gameObject.SetActive(true);
                    }
                    
                }

                countDownTo2 = true;
                countDownTo2Timer =.5f;
            }

            if (countDownTo2 == true && countDownTo3 == false)
            {
                countDownTo3Timer -= Time.deltaTime;
                if (countDownTo3Timer <=0)
                {
                    if (gotStar2 == true)
                    {
                        star2.gameObject.SetActive(true);
                    }
                    countDownToEnable3 = true;

                    countDownTo3 = true;
                    countDownTo3Timer = .5f;
                }
            }

            if (countDownTo3 == true && countDownToEnable3 == true)
            {
                countDownToEnable3Timer -= Time.deltaTime;
                if (countDownToEnable3Timer <=0)
                {
                    if (gotStar3 == true)
                    {
                        star3.gameObject.SetActive(true);
                    }
                    turtleResult = true;
                }
            }

            // Once turtleResultTimer has run out, this block runs every frame, setting the same
            // visibility and sprite again each time.
            if (turtleResult == true)
            {
                turtleResultTimer -= Time.deltaTime;

                if (turtleResultTimer <=0)
                {
                    replay.gameObject.SetActive(true);
                    time.gameObject.SetActive(true);
                    turtle.gameObject.SetActive(true);

                    // Swaps the turtle image for the rappit sprite when the run beat the level's
                    // star 1 minute limit. Otherwise the turtle keeps its own sprite.
                    if (Application.loadedLevelName == "Walk" && timeMin < 3)
                    {
                        turtle.GetComponent<Image>().sprite = rappit;
                    }

                    if (Application.loadedLevelName == "Jog" && timeMin < 5)
                    {
                        turtle.GetComponent<Image>().sprite = rappit;
                    }

                    if (Application.loadedLevelName == "runFaster" && timeMin < 7)
                    {
                        turtle.GetComponent<Image>().sprite = rappit;
                    }

                    // For marathonEnd and Bonus, 5 minutes or more leaves the already active
                    // turtle unchanged, and anything under 5 swaps in rappit.
                    if (Application.loadedLevelName == "marathonEnd")
                    {
                        if (timeMin >= 5)
                        {
                            turtle.gameObject.SetActive(true);
                        }
                        else
                        {
                            turtle.GetComponent<Image>().sprite = rappit;
                        }
                    }

                    if (Application.loadedLevelName == "Bonus")
                    {
                        if (timeMin >= 5)
                        {
                            turtle.gameObject.SetActive(true);
                        }
                        else
                        {
                            turtle.GetComponent<Image>().sprite = rappit;
                        }
                    }
                }
            }
        }
    }

}
