using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch34
{
    readonly ITestOutputHelper o;
    public Scratch34(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Bul()
    {
        Play.Load("marathonEnd");
        var p = GameObject.FindGameObjectWithTag("Player");
        p.transform.position = new Vector3(100, 2, 0);
        Host.Step();
        var boss = GameObject.Find("Boss4");
        boss.SendMessage("Attack3Value");
        BossBullet bullet = Object.FindObjectsOfType<BossBullet>()[0];
        Host.Run(0.35f);
        Host.Tap(KeyCode.Space);
        for (int i = 0; i < 40; i++) { Host.Step(); o.WriteLine(i + " p " + p.transform.position + " b " + (bullet == null ? "gone" : bullet.transform.position.ToString()) + " hp " + p.GetComponent<PlayerGettingHit>().curHealth + " gr " + p.GetComponent<JM>().grounded); }
        Play.Load("marathonEnd");
        p = GameObject.FindGameObjectWithTag("Player");
        p.transform.position = new Vector3(100, 2, 0);
        Host.Step();
        boss = GameObject.Find("Boss4");
        boss.SendMessage("groundHit");
        var m = boss.GetComponent<Boss4Movement>();
        for (int i = 0; i < 30; i++) { Host.Step(); o.WriteLine(i + " p " + p.transform.position + " s " + m.sword.position + " en " + m.swordCollider.enabled + " hp " + p.GetComponent<PlayerGettingHit>().curHealth + " d3 " + p.GetComponent<PlayerGettingHit>().damage3Mode); }
    }
}
