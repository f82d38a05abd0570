/*
 * Builds a test scene in the stub engine and drives it through scripted phases. Build resets the
 * engine. It then creates a plane with a damage panel, a hidden alarm lamp, a hidden hit effect,
 * two hidden enemies and a player with a camera and a torch, and wires these into the Player and
 * GameManager scripts. The static fields keep handles that Main, Play and the tests read. Main
 * sets Input between timed runs and logs panel, torch, player and lamp state after each.
 */
using UnityEngine;
using static UnityEngine.Engine;

public static class Level
{
    public static GameObject panel, player, torch, lamp, gizmo;
    public static GameObject[] enemies = new GameObject[2];

    /// <summary>
    /// Position is set in world space and the parent is only linked; a null parent leaves the
    /// object at the root.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name) { transform = { position = new(x, y, z), parent = parent?.transform } };
        made.SetActive(active);
        return made;
    }

    public static void Build()
    {
        Reset();
        var plane = Make("Plane", 0, 99, 0);
        plane.AddComponent<BoxCollider>().size = new(4, 2, 20);
        panel = Make("Panel", 3, 99, 0, plane);
        panel.tag = "Panel";
        panel.AddComponent<BoxCollider>().size = new(2, 2, 4);
        panel.AddComponent<Renderer>();
        panel.AddComponent<DamagePanel>();
        lamp = Make("Alarm", 0, 0, 0, null, false);
        lamp.AddComponent<RotateLamp>().rot = new(0, 180, 0);
        var effect = Make("HitEffect", 0, 0, 0, null, false);
        effect.AddComponent<AudioSource>();
        effect.AddComponent<HitEffect>().ricochets = [new AudioClip { name = "ricochet1" }, new AudioClip { name = "ricochet2" }];
        // Each enemy gets two children named Muzzle, and gizmo is overwritten each pass, so it
        // ends as the second enemy's ray-drawing muzzle at (8, 99, 1).
        for (int i = 0; i < 2; i++)
        {
            var enemy = enemies[i] = Make("Enemy", 8, 99, i, null, false);
            enemy.transform.forward = new(-1, 0, 0);
            gizmo = Make("Muzzle", 8, 99, i, enemy);
            gizmo.AddComponent<ShowMyForward>().raylenght = 5;
            Make("Muzzle", 0, 0, 0, enemy);
            enemy.AddComponent<EnemyShoot>().hitEffect = effect;
        }
        player = Make("Player", 0, 101, -1);
        player.AddComponent<Rigidbody>();
        var camera = Make("Camera", 0, 102, -1, player);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var script = player.AddComponent<Player>();
        script.torchMain = torch = Make("Torch", 0, 0, 0, camera);
        var muzzle = script.torchMuzzle = Make("TorchMuzzle", 6, 99, 0, torch);
        muzzle.transform.forward = new(-1, 0, 0);
        script.torchFire = Make("TorchFire", 0, 0, 0, muzzle, false);
        script.planeNose = Make("PlaneNose", 0, 100, 10, plane);
        script.torchOnPos = new(0, 0, 1);
        script.torchOffPos = new(0, -1, 0);
        var manager = plane.AddComponent<GameManager>();
        manager.alarm = lamp;
        manager.enemies = enemies;
        manager.PlaneAnim = plane.AddComponent<Animator>();
        manager.UIAnim = Make("UI", 0, 0, 0).AddComponent<Animator>();
    }

    static void Play(string phase, float seconds)
    {
        Run(seconds);
        // kept turns false once a destroy has removed the panel from the engine's object list.
        Log($"{phase}: panel {panel.GetComponent<DamagePanel>().health:0.00}, kept {objects.Contains(panel)}; "
            + $"torch {torch.transform.localPosition}; player {player.transform.position} facing {player.transform.forward}; lamp {lamp.transform.forward}");
    }

    public static void Main()
    {
        Build();
        // Runs before any frame, so its ray is logged at time zero.
        DrawGizmosSelected(gizmo);
        Play("under fire", 6.5f);
        Input.mouseHeld = true;
        Play("torch on", 0.5f);
        // Releasing the button here makes GetMouseButtonUp true on the first frame of the next
        // phase, because heldBefore still holds the last press.
        Input.mouseHeld = false;
        // A new dictionary replaces the axes, so only the named axis is non-zero in that phase.
        Input.axes = new() { ["Mouse X"] = 1 };
        Play("torch off, turning", 1);
        Input.axes = new() { ["Vertical"] = 1 };
        Play("walking off", 30);
    }
}
