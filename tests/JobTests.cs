/*
 * Checks the scene from Level.Build through timed runs of the stub engine. Each test gets a
 * freshly built scene, and one frame has already run. The tests assert on component fields,
 * positions, the log and the object list.
 */
using UnityEngine;
using Xunit;
using static Level;
using static UnityEngine.Engine;
using static Xunit.Assert;

public class JobTests
{
    /// <summary>
    /// The single 0.02 s frame lets the active behaviours run Start before each test begins.
    /// </summary>
    public JobTests()
    {
        Build();
        Run(0.02f);
    }

    DamagePanel Panel => panel.GetComponent<DamagePanel>();

    [Fact]
    public void PanelWear()
    {
        Panel.TakeDamage(2);
        Equal(1, panel.GetComponent<Renderer>().material["_Damage"]);
        // Build gives the panel no Rigidbody, so this also expects the damage to have added one
        // and detached the panel from the plane.
        Null(panel.GetComponent<Rigidbody>().transform.parent);
    }

    [Fact]
    public void PanelRepair()
    {
        Panel.TakeDamage(0.5f);
        Panel.Repair(2);
        Equal(0, panel.GetComponent<Renderer>().material["_Damage"]);
    }

    [Fact]
    public void BrokenPanelFallsAway()
    {
        Panel.TakeDamage(1);
        Run(5);
        DoesNotContain(panel, objects);
    }

    [Fact]
    public void EnemyFire()
    {
        Run(6.28f);
        Equal(0.8f, Panel.health, 3);
        Run(10);
        Equal(0.13f, enemies[0].GetComponent<EnemyShoot>().damage, 3);
    }

    [Fact]
    public void HitEffect()
    {
        Run(6.28f);
        // The last entry is the newest object created during the run; it is expected to be gone
        // five seconds later.
        var effect = objects[^1];
        Contains("plays ricochet", log[0]);
        Run(5);
        DoesNotContain(effect, objects);
    }

    [Fact]
    public void MatchStart()
    {
        // Together with the constructor's frame this reaches frame 300, exactly 6 s.
        Run(5.98f);
        True(lamp.activeSelf && enemies[1].activeSelf);
    }

    [Fact]
    public void GameOver()
    {
        Object.FindObjectOfType<GameManager>().GameOver();
        Equal(2, log.Count);
        Run(20);
        // Run(20) would end at 20.02 s; only Application.Quit sets quit, which stops Run early, so
        // 14.02 means a quit came 14 s in.
        Equal(14.02f, Time.time, 3);
    }

    [Fact]
    public void WalkAndLook()
    {
        Input.axes = new() { ["Mouse X"] = 1, ["Mouse Y"] = 0.5f };
        Run(1);
        Input.axes = new() { ["Vertical"] = 1 };
        Run(0.5f);
        Equal(1, player.transform.position.x, 3);
        Equal(0.707f, Camera.main.transform.forward.y, 3);
    }

    [Fact]
    public void TorchRepair()
    {
        Panel.TakeDamage(0.5f);
        Input.mouseHeld = true;
        // 0.1 s is five frames with the mouse held.
        Run(0.1f);
        Equal(0.56f, Panel.health, 3);
        Equal(new Vector3(0, 0, 1), torch.transform.localPosition);
        Input.mouseHeld = false;
        Run(0.02f);
        Equal(new Vector3(0, -1, 0), torch.transform.localPosition);
    }

    [Fact]
    public void FallAndDeath()
    {
        player.transform.position = new(5, 94, 0);
        Input.axes["Horizontal"] = 1;
        Run(0.5f);
        True(player.transform.position is { x: < 5.05f, z: < -1 });
        Equal(-0.179f, Camera.main.transform.forward.y, 3);
        Equal(2, log.Count);
    }

    [Fact]
    public void RotatingLamp()
    {
        Run(6.48f);
        Equal(1, lamp.transform.forward.x, 3);
    }

    [Fact]
    public void ForwardGizmo()
    {
        DrawGizmosSelected(gizmo);
        // The muzzle's rotation is its own identity, not its parent's, so forward (0, 0, 1) scaled
        // by the length 5 gives the logged direction.
        Equal("red ray from (8.00, 99.00, 1.00) along (0.00, 0.00, 5.00)", Single(log));
    }
}
