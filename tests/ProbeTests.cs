using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ProbeTests
{
    readonly ITestOutputHelper o;
    public ProbeTests(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Probe()
    {
        Play.Load("Walk");
        Host.Run(1f);
        var P = GameObject.FindGameObjectWithTag("Player");
        P.transform.position = new Vector3(560, 2, 0);
        var e = GameObject.Find("EnemyV3"); var hit = e.GetComponent<Enemy1V3GettingHit>(); var m = e.GetComponent<EnemeyV3Movement>();
        o.WriteLine("x " + e.transform.position);
        e.SendMessage("Damage", 25);
        for (int i = 0; i < 20; i++) { Host.Step(); o.WriteLine(i + " x " + e.transform.position + " xd " + m.xDirection + " mb " + hit.moveBack + " v " + e.GetComponent<Rigidbody2D>().velocity + " d " + m.distance + " cw " + m.canWalk); }
    }
}
