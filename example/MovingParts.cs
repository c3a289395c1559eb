// "Walk"'s moving parts, an upper course at y0 + 60 that a walking or jumping player does not reach from the
// start: left of it a falling plate, an animated plate with its plateManager, the ropes and the transporters,
// each group switched by its distance to the player; right of it the elevators and the distance switches
// 100, 140, 160, 200 (which switches at 260) and 300, each D + 20 to the right of x 0.
using UnityEngine;

public static partial class Scenes
{
    static void AddMovingParts(float y0)
    {
        float y = y0 + 60;

        // falling plate: falls when landed on or hung from, comes back after getBackTimer
        GameObject plate = Plate("plateOptimized", -40, y);
        plate.AddComponent<plateOptimized>().getBackTimer = 1f;

        // animated plate: the template that plateManager puts again at plate1Pos
        GameObject animated = Plate("plateAnimatedPre", -70, y);
        animated.AddComponent<plateManager2>();
        animated.AddComponent<plateAnimation>();
        plateManager manager = Obj("plateManager", null, -85, y).AddComponent<plateManager>();
        manager.plate1Pos = new Vector3(-85, y, 0);

        // ropes hanging from y + 10, the second starting late (ropeAnimation names it ropeL)
        GameObject ropes = Obj("ropes", null, -180, y + 10);
        ropes.AddComponent<distanceDisable160Rope>();
        Rope("rope", ropes.transform, 0, false);
        Rope("ropeL", ropes.transform, 10, true);

        // transporters: the platforms under transporterL start late when the player comes back
        GameObject transporters = Obj("transporters", null, -220, y);
        transporters.AddComponent<distanceDisable160Transporter>();
        Transporter(Obj("transporterL", transporters.transform, 0, 0).transform);
        Transporter(Obj("transporterR", transporters.transform, -15, 0).transform);

        Elevator("elevator", 70, y, false);
        Elevator("elevatorL", 85, y, true);

        Scenery(Obj("distance100", null, 120, y)).AddComponent<distanceDisable100Universal>();
        Scenery(Obj("distance140", null, 160, y)).AddComponent<distanceDisable140Universal>();
        Scenery(Obj("distance160", null, 180, y)).AddComponent<distanceDisable160Universal>();
        Scenery(Obj("distance260", null, 280, y)).AddComponent<distanceDisable200Universal>();
        Scenery(Obj("distance300", null, 320, y)).AddComponent<distanceDisable300Universal>();
    }

    // an 8 x 1 plate of ground with a trigger on its top and the climb edges climbApplyerL/R beside it
    static GameObject Plate(string name, float x, float y)
    {
        GameObject plate = Obj(name, null, x, y);
        plate.layer = Layers.Ground;
        plate.AddComponent<MeshRenderer>();
        plate.AddComponent<Animator>();
        Box(plate, 8, 1, false);
        Box(plate, 8, 2, true).offset = new Vector2(0, 1);
        ClimbEdge("climbApplyerL", plate.transform, -5.5f);
        ClimbEdge("climbApplyerR", plate.transform, 5.5f);
        return plate;
    }

    static void ClimbEdge(string name, Transform plate, float x)
    {
        GameObject edge = Obj(name, plate, x, 0);
        edge.tag = "climbApplyer";
        edge.AddComponent<climbThisObject>();
        Box(edge, 2, 2, true);
    }

    // a rope of 10 hanging from its pivot; a player catching it hangs 8 below the pivot
    static void Rope(string name, Transform group, float x, bool lateStart)
    {
        GameObject rope = Obj(name, group, x, 0);
        rope.AddComponent<SpriteRenderer>().sprite = new Sprite("rope");
        rope.AddComponent<Animator>();
        rope.AddComponent<ropeAnimation>().lateStart = lateStart;
        rope.AddComponent<ropeRadius>().playerRadius = 8f;
        Box(rope, 1, 10, true).offset = new Vector2(0, -5);
    }

    static void Transporter(Transform parent)
    {
        GameObject t = Obj("transporter", parent, 0, 0);
        t.layer = Layers.Ground;
        t.AddComponent<MeshRenderer>();
        t.AddComponent<Animator>();
        t.AddComponent<transporter>();
        Box(t, 6, 1, false);
    }

    static void Elevator(string name, float x, float y, bool lateStart)
    {
        GameObject e = Obj(name, null, x, y);
        e.layer = Layers.Ground;
        e.AddComponent<MeshRenderer>();
        e.AddComponent<Animator>();
        e.AddComponent<elavatorLateStart>().lateStart = lateStart;
        Box(e, 6, 1, false);
    }

    // a distance switch's part of the level: blank scenery under it
    static GameObject Scenery(GameObject group)
    {
        Obj("scenery", group.transform, 0, 0).AddComponent<SpriteRenderer>().sprite = new Sprite("scenery");
        return group;
    }
}
