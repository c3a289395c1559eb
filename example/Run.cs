// "Run", the level-select menu: one card at a time (picture "Levels", its lock, three stars, the best time);
// EventManager.rightLevel/leftLevel page through the cards and LoadLevel opens the shown level.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The MainCamera tag is what Camera.main looks up, and z -10 puts the camera in front of the
    /// canvas objects at z 0.
    /// </summary>
    static void BuildRun()
    {
        GameObject cam = Obj("Main Camera", null, 0, 0);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();

        GameObject canvas = UiObj("Canvas", null, 640, 360);
        canvas.AddComponent<Canvas>();
        Transform c = canvas.transform;
        Ui<Image>("Levels", c, 0, 40);
        // The lock sits at the level picture's position and, added later under the same canvas, is
        // drawn over it.
        Ui<Image>("lockImage", c, 0, 40).sprite = new Sprite("lock");
        Image star1Picture = Ui<Image>("Star1Picture", c, -80, -120);
        star1Picture.sprite = new Sprite("starOutline");
        Image star2Picture = Ui<Image>("Star2Picture", c, 0, -100);
        star2Picture.sprite = new Sprite("starOutline");
        // The filled stars come after the outlines at the first two spots, so they draw over them;
        // the third star has no outline behind it.
        Ui<Image>("Star1", c, -80, -120).sprite = new Sprite("star");
        Ui<Image>("Star2", c, 0, -100).sprite = new Sprite("star");
        Ui<Image>("Star3", c, 80, -120).sprite = new Sprite("star");
        Ui<Text>("Time", c, 0, -180);

        GameObject events = Obj("Events", null, 0, 0);
        UIResourcesHolder res = events.AddComponent<UIResourcesHolder>();
        res.level1 = new Sprite("level1 Walk");
        res.level2 = new Sprite("level2 Jog");
        res.level3 = new Sprite("level3 runFaster");
        res.level4 = new Sprite("level4 marathonEnd");
        res.level5 = new Sprite("level5 Bonus");
        res.about = new Sprite("about");

        EventManager em = events.AddComponent<EventManager>();
        // EventManager gets the two outline images straight from these locals, since nothing else
        // here holds a reference to them.
        em.start1Picutre = star1Picture;
        em.star2Picture = star2Picture;
        MenuHelpers(c);
    }
}
