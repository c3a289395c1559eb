/*
 * Drives a level-select menu. Start reads win flags, star flags and best times from PlayerPrefs,
 * finds the UI objects by name, then calls levelImageChange to draw the card for the current
 * levelNumber (0 to 4). rightLevel and leftLevel step that index and redraw the card. LoadLevel
 * opens the matching scene only if that level is unlocked. Index n above 0 counts as unlocked when
 * lvl{n}Win is stored as 1, which happens once the level before it has been won, and index 0 is
 * always open. Update also quits on Escape and keeps the screen auto-rotating.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// Index of the level shown. rightLevel and leftLevel keep it in 0..4, and each value picks one
    /// branch in levelImageChange and in LoadLevel.
    /// </summary>
    public int levelNumber;
    public Image levelImage;
    public UIResourcesHolder uiResourcesHolder;
    public int savelol;
    /// <summary>
    /// Star flags are cached once in Start, and a missing key reads as 0 and so as false. The fifth
    /// level has no cached flags and is read straight from PlayerPrefs instead.
    /// </summary>
    public bool Savelvl1Star1;
    public bool Savelvl1Star2;
    public bool Savelvl1Star3;
    public bool Savelvl2Star1;
    public bool Savelvl2Star2;
    public bool Savelvl2Star3;
    public bool Savelvl3Star1;
    public bool Savelvl3Star2;
    public bool Savelvl3Star3;
    public bool Savelvl4Star1;
    public bool Savelvl4Star2;
    public bool Savelvl4Star3;
    public int Savelvl1Time;
    public int Savelvl2Time;
    public int Savelvl3Time;
    public int Savelvl4Time;
    public Image star1;
    public Image star2;
    public Image star3;
    public Text textTime;
    public bool lvl1Win;
    public bool lvl2Win;
    public bool lvl3Win;
    public bool lvl4Win;
    public static bool debugMode;
    public Image lockImage;
    /// <summary>
    /// These two are not looked up in Start, so they need a value before levelImageChange first
    /// runs, because that method dereferences them for every levelNumber.
    /// </summary>
    public Image start1Picutre;
    public Image star2Picture;
    //This script is an triger supported by other buttons and event calls;
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        // Every reference that levelImageChange touches is assigned here before it is called at
        // the end of Start, and calling it earlier would hit null fields. Each named object must
        // exist in the scene, or the chained GetComponent call throws.
        lockImage = GameObject.Find("lockImage").GetComponent<Image>();
        // GetInt yields 0 for an absent key, so on a fresh install every win flag is false and
        // only index 0 is playable.
        lvl1Win = PlayerPrefs.GetInt("lvl1Win") == 1 ? true : false;
        lvl2Win = PlayerPrefs.GetInt("lvl2Win") == 1 ? true : false;
        lvl3Win = PlayerPrefs.GetInt("lvl3Win") == 1 ? true : false;
        lvl4Win = PlayerPrefs.GetInt("lvl4Win") == 1 ? true : false;
          //Load Star Range
        star1 = GameObject.Find("Star1").GetComponent<Image>();
        star2 = GameObject.Find("Star2").GetComponent<Image>();
        star3 = GameObject.Find("Star3").GetComponent<Image>();
        Savelvl1Star1 = PlayerPrefs.GetInt("lvl1Star1") == 1 ? true : false;
        Savelvl1Star2 = PlayerPrefs.GetInt("lvl1Star2") == 1 ? true : false;
        Savelvl1Star3 = PlayerPrefs.GetInt("lvl1Star3") == 1 ? true : false;
        Savelvl2Star1 = PlayerPrefs.GetInt("lvl2Star1") == 1 ? true : false;
        Savelvl2Star2 = PlayerPrefs.GetInt("lvl2Star2") == 1 ? true : false;
        Savelvl2Star3 = PlayerPrefs.GetInt("lvl2Star3") == 1 ? true : false;
        Savelvl3Star1 = PlayerPrefs.GetInt("lvl3Star1") == 1 ? true : false;
        Savelvl3Star2 = PlayerPrefs.GetInt("lvl3Star2") == 1 ? true : false;
        Savelvl3Star3 = PlayerPrefs.GetInt("lvl3Star3") == 1 ? true : false;
        Savelvl4Star1 = PlayerPrefs.GetInt("lvl4Star1") == 1 ? true : false;
        Savelvl4Star2 = PlayerPrefs.GetInt("lvl4Star2") == 1 ? true : false;
        Savelvl4Star3 = PlayerPrefs.GetInt("lvl4Star3") == 1 ? true : false;
          //Load Time Score
          textTime = GameObject.Find("Time").GetComponent<Text>();
          uiResourcesHolder = GetComponent<UIResourcesHolder>();
          levelImage = GameObject.Find("Levels").GetComponent<Image>();
          // Draws the first card only after all the references above are in place.
          levelImageChange();
          savelol = PlayerPrefs.GetInt("savedHB");
    }

    public void About()
    {
        levelImage.sprite = uiResourcesHolder.about;
    }

    public void levelImageChange()
    {
        if (levelNumber == 0)
        {
            // Level index 0 is never locked.
            lockImage.enabled = false;
            levelImage.sprite = uiResourcesHolder.level1;
            star1.enabled = Savelvl1Star1;
            star2.enabled = Savelvl1Star2;
            star3.enabled = Savelvl1Star3;
            // Shows the minutes, a colon, then the seconds padded to two digits. For example, 1
            // minute and 5 seconds gives "1:05", and missing keys give "0:00".
            textTime.text = PlayerPrefs.GetInt("Timelvl1Min") + ":" + PlayerPrefs.GetInt("Timelvl1Sec").ToString("00");
              // A stored seconds value of exactly 70 replaces the text with "0:00".
              if (PlayerPrefs.GetInt("Timelvl1Sec") == 70)
              {
                  textTime.text = "0:00";
              }
        }
        if (levelNumber == 1)
        {
              // Index 1 unlocks on a won level 1, so each card's lock mirrors the previous level's
              // win flag.
              if (lvl1Win == true)
              {
                  lockImage.enabled = false;
              }
              else
              {
                  lockImage.enabled = true;
              }
            levelImage.sprite = uiResourcesHolder.level2;
            star1.enabled = Savelvl2Star1;
            star2.enabled = Savelvl2Star2;
            star3.enabled = Savelvl2Star3;
            textTime.text = PlayerPrefs.GetInt("Timelvl2Min") + ":" + PlayerPrefs.GetInt("Timelvl2Sec").ToString("00");
              if (PlayerPrefs.GetInt("Timelvl2Sec") == 70)
              {
                  textTime.text = "0:00";
              }
        }
        if (levelNumber == 2)
        {
              if (lvl2Win == true)
              {
                  lockImage.enabled = false;
              }
              else
              {
                  lockImage.enabled = true;
              }
            levelImage.sprite = uiResourcesHolder.level3;
            star1.enabled = Savelvl3Star1;
            star2.enabled = Savelvl3Star2;
            star3.enabled = Savelvl3Star3;
            textTime.text = PlayerPrefs.GetInt("Timelvl3Min") + ":" + PlayerPrefs.GetInt("Timelvl3Sec").ToString("00");
              if (PlayerPrefs.GetInt("Timelvl3Sec") == 70)
              {
                  textTime.text = "0:00";
              }
        }
        if (levelNumber == 3)
        {
              if (lvl3Win == true)
              {
                  lockImage.enabled = false;
              }
              else
              {
                  lockImage.enabled = true;
              }
            levelImage.sprite = uiResourcesHolder.level4;
            star1.enabled = Savelvl4Star1;
            star2.enabled = Savelvl4Star2;
            star3.enabled = Savelvl4Star3;
            textTime.text = PlayerPrefs.GetInt("Timelvl4Min") + ":" + PlayerPrefs.GetInt("Timelvl4Sec").ToString("00");
              if (PlayerPrefs.GetInt("Timelvl4Sec") == 70)
              {
                  textTime.text = "0:00";
              }
        }
          // The fifth card shows only the middle star, read from lvl5Star3, and hides the first
          // two star pictures.
          if (levelNumber == 4)
          {
              if (lvl4Win == true)
              {
                  lockImage.enabled = false;
              }
              else
              {
                  lockImage.enabled = true;
              }
              levelImage.sprite = uiResourcesHolder.level5;
              start1Picutre.enabled = false;
              star2Picture.enabled = false;
              star1.enabled = false;
              star2.enabled = PlayerPrefs.GetInt("lvl5Star3") == 1 ? true : false;
              star3.enabled = false;
              textTime.text = PlayerPrefs.GetInt("Timelvl5Min") + ":" + PlayerPrefs.GetInt("Timelvl5Sec").ToString("00");
              if (PlayerPrefs.GetInt("Timelvl5Sec") == 70)
              {
                  textTime.text = "0:00";
              }
          }
        else
        {
            // This else belongs only to the index 4 test, so every other index turns the two star
            // pictures back on after the fifth card has hidden them.
            start1Picutre.enabled = true;
            star2Picture.enabled = true;
        }
    }

    public void rightLevel()
    {
        // Stops at 4. Pressing past the end still redraws the same card.
        if (levelNumber < 4)
        {
            levelNumber++;
        }
        levelImageChange();
    }

    public void leftLevel()
    {
        if (levelNumber > 0)
        {
            levelNumber--;
        }
        levelImageChange();
    }
    //PLEASE do anythink but dont trigger the level loading out of this method;
    public void LoadLevel()
    {
        // Index 0 loads without a check. The others load their scene only when the matching win
        // flag is true, and otherwise the call does nothing.
        if (levelNumber == 0)
        {
            Application.LoadLevel("Walk");
        }
        if (levelNumber == 1)
        {
            if (lvl1Win == true)
            {
                Application.LoadLevel("Jog");
            }
        }
        if (levelNumber == 2)
        {
            if (lvl2Win == true)
            {
                Application.LoadLevel("runFaster");
            }
        }
        if (levelNumber == 3)
        {
            if (lvl3Win == true)
            {
                Application.LoadLevel("marathonEnd");
            }
        }
        if (levelNumber == 4)
        {
            if (lvl4Win == true)
            {
                Application.LoadLevel("Bonus");
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        // Reapplied every frame: portrait and upside-down portrait are allowed, and the
        // orientation follows the device.
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
}
