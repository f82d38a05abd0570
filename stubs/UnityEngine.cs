// A plain stand-in for the game engine, which these machines lack.
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;
using static UnityEngine.Engine;
using N = System.Numerics.Vector3;
using Q = System.Numerics.Quaternion;

namespace UnityEngine;

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public enum Space { World, Self }

public enum Color { red }

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 back => new(0, 0, -1);
    public static implicit operator N(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N v) => new(v.X, v.Y, v.Z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N)a - (N)b;
    public static Vector3 operator *(Vector3 a, float d) => (N)a * d;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Lerp(a, b, Math.Clamp(t, 0, 1));
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public static class Quaternion
{
    public static Q LookRotation(Vector3 forward) =>
        Q.CreateFromRotationMatrix(System.Numerics.Matrix4x4.CreateWorld(N.Zero, -(N)forward, N.UnitY));
}

public class Object
{
    public string name;
    public static void Destroy(GameObject obj, float delay = 0) => Later(delay, () => objects.Remove(obj));

    /// <summary>
    /// Only components are copied, shallowly; child objects are not, unlike Unity, which clones the
    /// whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Q rotation)
    {
        var copy = new GameObject(original.name) { transform = { position = position, rotation = rotation } };
        copy.components.AddRange(original.components.Select(component => (Component)component.MemberwiseClone()));
        copy.components.ForEach(component => component.gameObject = copy);
        return copy;
    }

    public static T FindObjectOfType<T>() => Active<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        objects.Add(this);
    }

    /// <summary>
    /// Only this object's own flag is set; children of an inactive parent keep running here, unlike
    /// Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components.Last();
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    internal void Call(string method) =>
        GetType().GetMethod(method, Instance | Public | NonPublic)?.Invoke(this, null);

    public void Invoke(string method, float delay) => Later(delay, () => Call(method));
    public void InvokeRepeating(string method, float delay, float rate) =>
        Later(delay, () => { Call(method); InvokeRepeating(method, rate, rate); });
}

public class Transform : Component
{
    const float Degree = MathF.PI / 180;
    /// <summary>
    /// position and localPosition are separate fields, and moving or rotating a parent never moves
    /// its children, unlike Unity.
    /// </summary>
    public Vector3 position, localPosition;
    public Q rotation = Q.Identity;
    public Transform parent;

    public Vector3 forward
    {
        get => N.Transform(N.UnitZ, rotation);
        set => rotation = Quaternion.LookRotation(value);
    }
    public Vector3 right => N.Transform(N.UnitX, rotation);
    public Vector3 up => N.Transform(N.UnitY, rotation);
    public Transform GetChild(int index) => objects.FindAll(o => o.transform.parent == this)[index].transform;
    public void SetParent(Transform p) => parent = p;

    /// <summary>
    /// The Space argument is ignored here: Translate and the first Rotate always act on local axes,
    /// and the axis Rotate always acts on world axes, whereas Unity honours the argument.
    /// </summary>
    public void Translate(Vector3 v, Space self) => position = (N)position + N.Transform(v, rotation);
    public void Rotate(Vector3 eulers, Space self) =>
        rotation *= Q.CreateFromYawPitchRoll(eulers.y * Degree, eulers.x * Degree, eulers.z * Degree);
    public void Rotate(Vector3 axis, float angle, Space world) =>
        rotation = Q.CreateFromAxisAngle(N.Normalize(axis), angle * Degree) * rotation;
}

public class Camera : Component
{
    public static Camera main => Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
}

public class Renderer : Component
{
    public Material material = new();
}

public class Material : Dictionary<string, float>
{
    public void SetFloat(string name, float value) => this[name] = value;
}

public class Animator : Component
{
    public void SetBool(string name, bool value) => Log($"{gameObject.name} {name} = {value}");
}

public class AudioClip : Object;

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Log("plays " + clip.name);
}

public class BoxCollider : Component
{
    public Vector3 size;
}

public class Rigidbody : Component
{
    N velocity;
    public void AddForce(Vector3 force) => velocity += (N)force * Time.deltaTime;

    internal void Move()
    {
        velocity.Y -= Physics.Raycast(transform.position, new(0, -1, 0), out _, 1) ? 0 : 9.81f * Time.deltaTime;
        transform.position = (N)transform.position + velocity * Time.deltaTime;
    }
}

public record struct RaycastHit(Vector3 point, Vector3 normal, Transform transform);

public static class Physics
{
    /// <summary>
    /// Only box colliders are tested, as world-axis boxes that ignore their own rotation, unlike
    /// Unity's rotated boxes.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.MaxValue)
    {
        hitInfo = default;
        N d = N.Normalize(direction);
        foreach (var box in Active<BoxCollider>())
        {
            N centre = box.transform.position - origin, half = box.size * 0.5f, low = (centre - half) / d, high = (centre + half) / d,
                enter = N.Min(low, high), exit = N.Max(low, high);
            float t = Math.Max(enter.X, Math.Max(enter.Y, enter.Z));
            if (t >= 0 && t <= maxDistance && t <= Math.Min(exit.X, Math.Min(exit.Y, exit.Z)))
            {
                maxDistance = t;
                var face = new N(enter.X == t ? 1 : 0, enter.Y == t ? 1 : 0, enter.Z == t ? 1 : 0);
                hitInfo = new((N)origin + d * t, N.Normalize(-d * face), box.transform);
            }
        }
        return hitInfo.transform != null;
    }
}

public static class Time
{
    public const float deltaTime = 0.02f;
    internal static int frame;
    public static float time => frame * deltaTime;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static bool mouseHeld;
    internal static bool heldBefore;
    public static float GetAxis(string axis) => axes.GetValueOrDefault(axis);
    /// <summary>
    /// The button index is ignored; every button reads the single mouseHeld flag, unlike Unity.
    /// </summary>
    public static bool GetMouseButton(int button) => mouseHeld;
    public static bool GetMouseButtonUp(int button) => heldBefore && !mouseHeld;
}

public static class Gizmos
{
    public static Color color;
    public static void DrawRay(Vector3 from, Vector3 direction) => Log($"{color} ray from {from} along {direction}");
}

public static class Application
{
    public static void Quit()
    {
        Log("Quit");
        quit = true;
    }
}

public static class Engine
{
    public static List<GameObject> objects = new();
    public static List<string> log = new();
    static List<(int due, Action act)> timers = new();
    internal static bool quit;

    public static void Reset()
    {
        objects.Clear();
        log.Clear();
        timers.Clear();
        Input.axes.Clear();
        Input.mouseHeld = Input.heldBefore = quit = false;
        Time.frame = 0;
    }

    public static void Run(float seconds)
    {
        for (int end = Time.frame + Frames(seconds); Time.frame < end && !quit;)
        {
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            Time.frame++;
            var due = timers.FindAll(timer => timer.due <= Time.frame);
            timers.RemoveAll(due.Contains);
            due.ForEach(timer => timer.act());
            Active<Rigidbody>().ForEach(body => body.Move());
            Input.heldBefore = Input.mouseHeld;
        }
    }

    public static void Log(string text)
    {
        log.Add(text);
        Console.WriteLine($"{Time.time,6:0.00}s {text}");
    }

    public static void DrawGizmosSelected(GameObject selected) => selected.GetComponent<MonoBehaviour>().Call("OnDrawGizmosSelected");
    internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
    internal static void Later(float delay, Action act) => timers.Add((Time.frame + Frames(delay), act));
    static int Frames(float seconds) => (int)MathF.Round(seconds / Time.deltaTime);
}
