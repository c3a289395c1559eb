/*
 * Exercises the moving parts of the "Walk" level by loading it through Play.Load, placing the
 * player with Put, advancing Host's clock and firing clip events by SendMessage or by setting the
 * flag a clip would set. Results are read from renderers, colliders, active flags and animator
 * parameters. The helpers look components up on each call, so they follow whichever player the
 * last Load found. Put and the player properties need Load to have run first, since player is null
 * until then.
 */
using UnityEngine;
using Xunit;

// The moving parts of "Walk" (example/MovingParts.cs): plates, ropes, transporters, distance switches, elevators.
public class MovingPartsTests
{
    /// <summary>
    /// Static and set only by Load. Sharing it across tests holds because the assembly attribute in
    /// Play turns off parallel test runs.
    /// </summary>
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
        // Zeroing the velocity makes each placement start at rest, so leftover motion can't shift
        // the landing heights the tests assert.
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    static Animator PlayerAnimator { get { return player.GetComponent<Animator>(); } }
    /// <summary>
    /// climb sits on a child of the player, hence GetComponentInChildren.
    /// </summary>
    static climb Climb { get { return player.GetComponentInChildren<climb>(); } }

    /// <summary>
    /// "there" means shown and solid: the mesh renderer and every BoxCollider2D must all match it.
    /// Assert.All passes when there are no colliders.
    /// </summary>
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
        // Half a second lets the player fall from y 66 and settle on the plate, which should then
        // have its Size trigger set.
        Host.Run(0.5f);
        Assert.True(plate.GetComponent<Animator>().GetTrigger("Size"));
        Assert.Equal(62.5f, player.transform.position.y, 1);

        // Sends the event the plate's scaling clip would send. From here the plate is hidden, its
        // climbApplyer children are off and the player drops through.
        plate.SendMessage("AnimationScaled");
        AssertThere(plate, false);
        Assert.False(plate.transform.FindChild("climbApplyerL").gameObject.activeSelf);
        Assert.False(plate.transform.FindChild("climbApplyerR").gameObject.activeSelf);
        // Still gone 0.9 s after the event but back by 1.1 s, so the plate returns somewhere in
        // that window.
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
        // x -46.5 is 6.5 past the plate at -40, so the player catches its edge and hangs. 59.2 is
        // that hanging height, 3.3 below the standing 62.5.
        Put(-46.5f, 66);
        Host.Run(0.5f);
        Assert.True(Climb.hangMode);
        Assert.True(plate.GetComponent<Animator>().GetTrigger("Size"));
        Assert.Equal(59.2f, player.transform.position.y, 1);

        plate.SendMessage("AnimationScaled");
        // HangFall2 marks being dropped from a hang. The jump-off test checks that it stays false
        // when no one is hanging.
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
        // Space releases the hang before the plate goes, so the plate's event finds no one to
        // drop.
        Host.Tap(KeyCode.Space);
        Host.Run(0.1f);
        Assert.False(Climb.hangMode);

        plate.SendMessage("AnimationScaled");
        Assert.False(PlayerAnimator.GetBool("HangFall2"));
        AssertThere(plate, false);
    }

    // ---- animated plates ----

    [Fact]
    public void AnAnimatedPlateLandedOnGoesWhenItsClipSaysAndComesBack()
    {
        Load();
        GameObject plate = GameObject.Find("plateAnimatedPre");
        Put(-70, 66);
        Host.Run(0.5f);
        Assert.True(plate.GetComponent<Animator>().GetTrigger("Size"));
        Assert.Equal(62.5f, player.transform.position.y, 1);

        // The plate reacts to destroy on its next update, hence one Host.Step before anything is
        // checked.
        plate.GetComponent<plateAnimation>().destroy = true;   // as the clip sets it
        Host.Step();
        AssertThere(plate, false);
        // A player standing on the plate, rather than hanging from it, gets no hangFall trigger.
        Assert.False(PlayerAnimator.GetTrigger("hangFall"));
        // Hidden for 2.8 s after the step and back by 3.1 s. On its return its Size trigger is
        // clear again.
        Host.Run(2.8f);
        AssertThere(plate, false);
        Assert.True(player.transform.position.y < 55);

        Host.Run(0.3f);
        AssertThere(plate, true);
        Assert.False(plate.GetComponent<Animator>().GetTrigger("Size"));
    }

    [Fact]
    public void AnAnimatedPlateDropsAPlayerHangingFromIt()
    {
        Load();
        GameObject plate = GameObject.Find("plateAnimatedPre");
        // Same 6.5 edge offset as on the falling plate: -70 - 6.5.
        Put(-76.5f, 66);
        Host.Run(0.5f);
        Assert.True(Climb.hangMode);

        plate.GetComponent<plateAnimation>().destroy = true;
        Host.Step();
        Assert.True(PlayerAnimator.GetTrigger("hangFall"));
        Assert.False(Climb.hangMode);
        AssertThere(plate, false);
        Host.Run(0.3f);
        Assert.True(player.transform.position.y < 58);
    }

    [Fact]
    public void AnAnimatedPlateLeftByAJumpDoesNotDropThePlayerHangingElsewhere()
    {
        Load();
        GameObject plate = GameObject.Find("plateAnimatedPre");
        Put(-76.5f, 66);
        Host.Run(0.5f);
        Host.Tap(KeyCode.Space);
        Host.Run(0.2f);
        // The player has jumped off the animated plate and now hangs on the other plate. The
        // animated plate going away must leave that hang alone.
        Put(-46.5f, 66);   // on to the falling plate's edge
        Host.Run(0.5f);
        Assert.True(Climb.hangMode);

        plate.GetComponent<plateAnimation>().destroy = true;
        Host.Step();
        Assert.False(PlayerAnimator.GetTrigger("hangFall"));
        Assert.True(Climb.hangMode);
        AssertThere(plate, false);
    }

    [Fact]
    public void ThePlateManagerPutsANewPlateThreeSecondsLater()
    {
        Load();
        plateManager manager = Play.Find<plateManager>("plateManager");
        // Sets the flag the way a plate's removal would. The manager waits, puts a clone at
        // plate1Pos and clears the flag. Unity names instantiated copies with "(Clone)".
        manager.plate1ReinstantiateTime = true;
        Host.Run(2.9f);
        Assert.Null(GameObject.Find("plateAnimatedPre(Clone)"));
        Host.Run(0.2f);
        GameObject plate = GameObject.Find("plateAnimatedPre(Clone)");
        Assert.Equal(manager.plate1Pos, plate.transform.position);
        Assert.False(manager.plate1ReinstantiateTime);
    }
    // ---- ropes ----

    static bool Swings(string rope)
    {
        // RopeBool on a rope's animator is what marks it as swinging.
        return GameObject.Find("ropes").transform.FindChild(rope).GetComponent<Animator>().GetBool("RopeBool");
    }

    static bool RopesOn()
    {
        Transform ropes = GameObject.Find("ropes").transform;
        // Counts as on only when both ropes are active.
        return ropes.FindChild("rope").gameObject.activeSelf && ropes.FindChild("ropeL").gameObject.activeSelf;
    }

    [Fact]
    public void RopesSwingNearThePlayerTheLateOneASecondLate()
    {
        Load();
        Assert.False(RopesOn());
        // Two steps at this position before the ropes are read as switched on.
        Put(-100, 60);
        Host.Step();
        Host.Step();
        Assert.True(RopesOn());
        Assert.True(Swings("rope"));
        Assert.False(Swings("ropeL"));
        // ropeL starts about a second after rope: false at once, true by 1.1 s.
        Host.Run(1.1f);
        Assert.True(Swings("ropeL"));

        // Moving away to x 10 switches both ropes off within one step. The second approach checks
        // that the late start repeats rather than happening only once.
        Put(10, 60);
        Host.Step();
        Assert.False(RopesOn());

        Put(-100, 60);
        Host.Step();
        Host.Step();
        Assert.True(RopesOn());
        Assert.True(Swings("rope"));
        Assert.False(Swings("ropeL"));
        Host.Run(1.1f);
        Assert.True(Swings("ropeL"));
    }

    // ---- transporters ----

    static bool Transports(string parent)
    {
        // Each named group holds a child called transporter whose animator carries the Transport
        // bool.
        return GameObject.Find("transporters").transform.FindChild(parent).FindChild("transporter")
            .GetComponent<Animator>().GetBool("Transport");
    }

    [Fact]
    public void TransportersMoveFromTheirStartAndThoseUnderTransporterLStartLateOnComingBack()
    {
        Load();
        // Right after loading, both bools are already set while their groups are still inactive.
        Assert.True(Transports("transporterL"));
        Assert.True(Transports("transporterR"));
        Transform group = GameObject.Find("transporters").transform;
        Assert.False(group.FindChild("transporterL").gameObject.activeSelf);
        Assert.False(group.FindChild("transporterR").gameObject.activeSelf);

        Put(-100, 60);
        Host.Step();
        Host.Step();
        Assert.True(group.FindChild("transporterL").gameObject.activeSelf);
        Assert.True(group.FindChild("transporterR").gameObject.activeSelf);
        // Once the player is near, transporterL's bool is clear and comes back within 1.1 s, while
        // transporterR's stays set.
        Assert.False(Transports("transporterL"));
        Assert.True(Transports("transporterR"));
        Host.Run(1.1f);
        Assert.True(Transports("transporterL"));

        Put(10, 60);
        Host.Step();
        // Leaving to x 10 deactivates the group again.
        Assert.False(group.FindChild("transporterL").gameObject.activeSelf);
    }

    // ---- distance switches ----

    [Theory]
    [InlineData("distance100")]
    [InlineData("distance140")]
    [InlineData("distance160")]
    [InlineData("distance260")]   // distanceDisable200Universal
    [InlineData("distance300")]
    public void ADistanceSwitchShowsItsPartOnlyWithinItsDistance(string name)
    {
        Load();   // each stands its distance + 20 right of x 0
        // The switch acts on its scenery child's active flag. activeSelf is read, not rendering.
        GameObject part = GameObject.Find(name).transform.FindChild("scenery").gameObject;
        Assert.False(part.activeSelf);
        Put(30, 60);      // its distance - 10 away
        Host.Step();
        Assert.True(part.activeSelf);
        Put(10, 60);      // its distance + 10 away
        Host.Step();
        Assert.False(part.activeSelf);
        // Returning to 30 checks that the part shows again, so the switch works in both
        // directions.
        Put(30, 60);
        Host.Step();
        Assert.True(part.activeSelf);
    }

    // ---- elevators ----

    [Fact]
    public void AnElevatorStartsAtOnceOrASecondLate()
    {
        Load();
        Animator now = GameObject.Find("elevator").GetComponent<Animator>();
        Animator late = GameObject.Find("elevatorL").GetComponent<Animator>();
        // elevator's Elv trigger is set as soon as the level loads. elevatorL's appears between
        // 0.9 s and 1.1 s.
        Assert.True(now.GetTrigger("Elv"));
        Host.Run(0.9f);
        Assert.False(late.GetTrigger("Elv"));
        Host.Run(0.2f);
        Assert.True(late.GetTrigger("Elv"));
    }
}
