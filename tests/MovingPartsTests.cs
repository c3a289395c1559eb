using UnityEngine;
using Xunit;

// The moving parts of "Walk" (example/MovingParts.cs): plates, ropes, transporters, distance switches, elevators.
public class MovingPartsTests
{
    static GameObject player;

    static void Load()
    {
        Play.Load("Walk");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // the player taken to (x, y) at rest, as a jump or a fall would bring it there
    static void Put(float x, float y)
    {
        player.transform.position = new Vector3(x, y, 0);
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    static Animator PlayerAnimator { get { return player.GetComponent<Animator>(); } }
    static climb Climb { get { return player.GetComponentInChildren<climb>(); } }

    static void AssertThere(GameObject plate, bool there)
    {
        Assert.Equal(there, plate.GetComponent<MeshRenderer>().enabled);
        Assert.All(plate.GetComponents<BoxCollider2D>(), b => Assert.Equal(there, b.enabled));
    }

    // ---- falling plates ----

    [Fact]
    public void AFallingPlateLandedOnFallsAndComesBack()
    {
        Load();
        GameObject plate = GameObject.Find("plateOptimized");
        Put(-40, 66);
        Host.Run(0.5f);
        Assert.True(plate.GetComponent<Animator>().GetTrigger("Size"));
        Assert.Equal(62.5f, player.transform.position.y, 1);

        plate.SendMessage("AnimationScaled");
        AssertThere(plate, false);
        Assert.False(plate.transform.FindChild("climbApplyerL").gameObject.activeSelf);
        Assert.False(plate.transform.FindChild("climbApplyerR").gameObject.activeSelf);
        Host.Run(0.9f);
        AssertThere(plate, false);
        Assert.True(player.transform.position.y < 55);

        Host.Run(0.2f);
        AssertThere(plate, true);
        Assert.True(plate.transform.FindChild("climbApplyerL").gameObject.activeSelf);
        Assert.True(plate.transform.FindChild("climbApplyerR").gameObject.activeSelf);
    }

    [Fact]
    public void AFallingPlateDropsAPlayerHangingFromItsEdge()
    {
        Load();
        GameObject plate = GameObject.Find("plateOptimized");
        Put(-46.5f, 66);
        Host.Run(0.5f);
        Assert.True(Climb.hangMode);
        Assert.True(plate.GetComponent<Animator>().GetTrigger("Size"));
        Assert.Equal(59.2f, player.transform.position.y, 1);

        plate.SendMessage("AnimationScaled");
        Assert.True(PlayerAnimator.GetBool("HangFall2"));
        Assert.False(Climb.hangMode);
        Host.Run(0.3f);
        Assert.True(player.transform.position.y < 58);
    }
    [Fact]
    public void AFallingPlateLeavesAPlayerWhoJumpedOff()
    {
        Load();
        GameObject plate = GameObject.Find("plateOptimized");
        Put(-46.5f, 66);
        Host.Run(0.5f);
        Assert.True(Climb.hangMode);
        Host.Tap(KeyCode.Space);
        Host.Run(0.1f);
        Assert.False(Climb.hangMode);

        plate.SendMessage("AnimationScaled");
        Assert.False(PlayerAnimator.GetBool("HangFall2"));
        AssertThere(plate, false);
    }

    // ---- animated plates ----

    [Fact]
    public void AnAnimatedPlateDropsAPlayerHangingFromItAndComesBack()
    {
        Load();
        GameObject plate = GameObject.Find("plateAnimatedPre");
        Put(-76.5f, 66);
        Host.Run(0.5f);
        Assert.True(Climb.hangMode);
        Assert.True(plate.GetComponent<plateAnimation>().thisObjectHang);

        plate.GetComponent<plateAnimation>().destroy = true;   // as the clip sets it
        Host.Step();
        Assert.True(PlayerAnimator.GetTrigger("hangFall"));
        Assert.False(Climb.hangMode);
        AssertThere(plate, false);
        Host.Run(1f);
        Assert.True(player.transform.position.y < 50);

        Host.Run(2.1f);
        AssertThere(plate, true);
        Assert.False(plate.GetComponent<Animator>().GetTrigger("Size"));
    }

    [Fact]
    public void AnAnimatedPlateSetsSizeWhenAPlayerLandsOnIt()
    {
        Load();
        GameObject plate = GameObject.Find("plateAnimatedPre");
        Put(-70, 66);
        Host.Run(0.5f);
        Assert.True(plate.GetComponent<Animator>().GetTrigger("Size"));
        Assert.Equal(62.5f, player.transform.position.y, 1);
    }

    [Fact]
    public void AnAnimatedPlateLeftByAJumpDoesNotDropThePlayer()
    {
        Load();
        GameObject plate = GameObject.Find("plateAnimatedPre");
        Put(-76.5f, 66);
        Host.Run(0.5f);
        Host.Tap(KeyCode.Space);
        Host.Run(0.5f);

        plate.GetComponent<plateAnimation>().destroy = true;
        Host.Step();
        Assert.False(PlayerAnimator.GetTrigger("hangFall"));
        AssertThere(plate, false);
    }

    [Fact]
    public void ThePlateManagerPutsANewPlateThreeSecondsLater()
    {
        Load();
        plateManager manager = Play.Find<plateManager>("plateManager");
        manager.plate1ReinstantiateTime = true;
        Host.Run(2.9f);
        Assert.Null(GameObject.Find("plateAnimatedPre(Clone)"));
        Host.Run(0.2f);
        GameObject plate = GameObject.Find("plateAnimatedPre(Clone)");
        Assert.Equal(manager.plate1Pos, plate.transform.position);
        Assert.False(manager.plate1ReinstantiateTime);
    }
}
