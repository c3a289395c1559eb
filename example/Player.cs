// "Walk"'s player course, on the ground left of the ETrigger1 arena (x -235 to -180, off the way to the flag): a
// ledge whose right edge the player hangs from, a rope that it catches with a jump, and a slide that it enters
// from the ground.
using UnityEngine;

public static partial class Scenes
{
    static void AddPlayerCourse(float y0)
    {
        // a 10 x 1 ledge of ground, 10 up; its right edge (climbApplyerR: the player hangs facing left) 1.5 beside it
        GameObject ledge = Obj("ledge", null, -190, y0 + 10);
        ledge.layer = Layers.Ground;
        ledge.AddComponent<MeshRenderer>();
        Box(ledge, 10, 1, false);
        GameObject edge = Obj("climbApplyerR", ledge.transform, 6.5f, 0);
        edge.tag = "climbApplyer";
        Box(edge, 2, 2, true);

        // a rope of 8 from its pivot 16 up; a player catching it hangs 6 below the pivot
        GameObject rope = Obj("courseRope", null, -205, y0 + 16);
        rope.AddComponent<SpriteRenderer>().sprite = new Sprite("rope");
        rope.AddComponent<Animator>();
        rope.AddComponent<ropeAnimation>();
        rope.AddComponent<ropeRadius>().playerRadius = 6f;
        Box(rope, 1, 8, true).offset = new Vector2(0, -4);

        // a slide (not ground: no attacks and no ground jump on it) 16 long, its top 6.5 up; walking left into its
        // edge on the ground puts the player at pPos on its top
        GameObject slide = Obj("slide", null, -227, y0 + 6);
        slide.AddComponent<MeshRenderer>();
        slide.AddComponent<slide>();
        Box(slide, 16, 1, false);
        GameObject slideEdge = Obj("sliderEdge", slide.transform, 10, -4);
        slideEdge.AddComponent<sliderEdge>();
        Box(slideEdge, 2, 4, true);
        Obj("pPos", slideEdge.transform, -4, 6.5f);
    }
}
