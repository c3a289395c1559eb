// The game's flow in the scenes: what GameManager hides in boss mode and the sound trigger (Walk), marathonEnd's
// gates and second enemies, and the menu's level strip with its helpers (Run).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Walk: ChangeSong, a child of Events, stops the level's music before the boss arena; boss mode hides the
    // ETrigger1 arena and the enemy (GameManager.objectsDisable).
    static void WalkFlow(GameObject events)
    {
        GameObject song = Obj("ChangeSong", events.transform, 150, GroundTop("Walk") + 20);
        song.AddComponent<ChangeSong>();
        Box(song, 4, 40, true);

        events.GetComponent<GameManager>().objectsDisable = new GameObject[]
        {
            GameObject.Find("ETrigger1Enemies"),
            GameObject.Find("enemy1"),
        };
    }

    // marathonEnd, left of the start: the gates block1/block2 (opened by the 14th enemy of kind 1), the two
    // second enemies behind them (hidden half a second after the start, woken with that gate), then block3/block4
    // (opened by the 16th).
    static void MarathonEndFlow(GameObject events)
    {
        float y0 = GroundTop("marathonEnd");
        GameManager gm = events.GetComponent<GameManager>();
        gm.blocks12 = new GameObject[] { Block("block1", -60, y0), Block("block2", -64, y0) };
        gm.secondEnemies = new GameObject[]
        {
            Enemy1(Obj("secondEnemy1", null, -100, y0 + 2)),
            Enemy1(Obj("secondEnemy2", null, -110, y0 + 2)),
        };
        gm.blocks34 = new GameObject[] { Block("block3", -150, y0), Block("block4", -154, y0) };
    }

    static GameObject Block(string name, float x, float y0)
    {
        GameObject b = Obj(name, null, x, y0 + 20);
        b.layer = Layers.Ground;
        b.AddComponent<MeshRenderer>();
        Box(b, 2, 40, false);
        return b;
    }

    // Run: the level strip that the mouse drags (UIMovement, DownTrue/DownFalse from its pointer events), its five
    // cards sized by their distance from the middle (far) with the middle one at far's centre (349.5, 276.5);
    // "p" kept on the first card (uiParent); the frame that stays where it started (savePosition).
    static void MenuHelpers(Transform canvas)
    {
        Vector3 middle = new Vector3(349.5f, 276.5f, 0);
        GameObject strip = UiObj("LevelStrip", canvas, 0, 0);
        strip.transform.position = middle;
        strip.AddComponent<UIMovement>();
        for (int i = 0; i < 5; i++)
        {
            GameObject card = UiObj("card" + (i + 1), strip.transform, (i - 2) * 40, 0);
            card.AddComponent<Image>().sprite = new Sprite("card" + (i + 1));
            card.AddComponent<far>();
            card.AddComponent<debugLocalPos>();
        }
        strip.transform.GetChild(0).gameObject.AddComponent<uiParent>();
        UiObj("p", canvas, 0, 0);
        UiObj("frame", strip.transform, 0, 0).AddComponent<savePosition>();
    }
}
