using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ProbeTests
{
    readonly ITestOutputHelper o;
    public ProbeTests(ITestOutputHelper o) { this.o = o; }
    [Theory]
    [InlineData(530)]
    [InlineData(535)]
    [InlineData(533)]
    public void Probe(float px)
    {
        Play.Load("Walk");
        Host.Run(1f);
        var P = GameObject.FindGameObjectWithTag("Player");
        P.transform.position = new Vector3(px, 2, 0);
        var e = GameObject.Find("EnemyV3"); var m = e.GetComponent<EnemeyV3Movement>();
        for (int i = 0; i < 5; i++) { Host.Step(); o.WriteLine(px + " " + i + " d " + m.distance + " stop " + m.stopChoosingSystem + " A4R " + m.animator.GetTrigger("Attack4Ready") + " A3 " + m.animator.GetTrigger("Attack3") + " r " + m.randomRange1 + " far " + m.groundIsFrontFar); }
    }
}
