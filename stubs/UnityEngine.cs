// Plain stand-in for the Unity engine: only what src/ and the start call; Engine runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject g = new(original.name + "(Clone)") { tag = original.tag };
        g.transform.position = position;
        g.transform.rotation = rotation;
        g.components.AddRange(original.components.Select(c => c.CopyTo(g)));
        Engine.objects.Add(g);
        return g;
    }

    public static void Destroy(GameObject obj, float t = 0) => Engine.Later(obj, t, () => Engine.dead.Add(obj));
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new();
    public GameObject(string name) { this.name = name; transform = new() { gameObject = this }; }
    public T AddComponent<T>() where T : Component, new() { T c = new() { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string t) => tag == t;
    public void SendMessage(string method, params object[] args) { foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) Engine.Call(b, method, args); }
    public static GameObject FindGameObjectWithTag(string t) => FindGameObjectsWithTag(t).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string t) => Engine.objects.Where(g => g.tag == t).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string t) => gameObject.CompareTag(t);
    internal Component CopyTo(GameObject g) { Component c = (Component)MemberwiseClone(); c.gameObject = g; return c; }
}

public class Transform : Component { public Vector3 position, forward = new(0, 0, 1); public Quaternion rotation; }
public class MonoBehaviour : Component { public void Invoke(string method, float t) => Engine.Later(gameObject, t, () => Engine.Call(this, method)); }
public class Rigidbody : Component { public Vector3 velocity; }
public class Collider : Component { public float radius = 0.5f; public bool isTrigger; }
/// <summary>
/// Prints "sound: " and the clip name instead of playing audio.
/// </summary>
public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name); }
public class AudioClip : Object { }
public class Material : Object { public Color color = new(1, 1, 1); }

public class Renderer : Component
{
    Material shared;
    Renderer owner;
    /// <summary>
    /// The first read copies the material but keeps its name unchanged, unlike Unity, which appends
    /// " (Instance)" to the copy's name.
    /// </summary>
    public Material material { get { if (owner != this) (shared, owner) = (new() { name = shared.name, color = shared.color }, this); return shared; } set => (shared, owner) = (value, null); }
}

public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    /// <summary>
    /// The screen point is added to the camera position as a world offset with no projection,
    /// unlike Unity, which maps pixels through the camera's view.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 p) => new() { origin = transform.position + new Vector3(p.x, p.y, 0), direction = transform.forward };
}

public struct Ray { public Vector3 origin, direction; }
public struct RaycastHit { public Transform transform; }

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue)
    {
        hit = default;
        foreach (Collider c in Engine.Colliders())
        {
            Vector3 d = c.transform.position - ray.origin;
            float t = Vector3.Dot(d, ray.direction);
            if (t >= 0 && t < maxDistance && d.sqrMagnitude - t * t <= c.radius * c.radius) (maxDistance, hit.transform) = (t, c.transform);
        }
        return hit.transform != null;
    }
}

public static class Input
{
    public static bool mouseDown;
    public static Vector3 mousePosition;
    public static List<Touch> touches = new();
    /// <summary>
    /// Stays true on every frame while mouseDown is set, and never for buttons other than 0. In
    /// Unity it is true only on the frame the button went down.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int i) => touches[i];
}

public struct Touch { public Vector3 position; }
public struct Quaternion { }
public static class Application { public static void Quit() => Environment.Exit(0); }

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    /// <summary>
    /// The maximum is never returned here, unlike Unity, whose float Range includes max.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public float sqrMagnitude => Dot(this, this);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    public static readonly Color magenta = new(1, 0, 1), green = new(0, 1, 0), red = new(1, 0, 0), blue = new(0, 0, 1),
        clear = new(0, 0, 0, 0), yellow = new(1, 1, 0), cyan = new(0, 1, 1), grey = new(0.5f, 0.5f, 0.5f);
    public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}

public struct Color32
{
    Color color;
    public Color32(byte r, byte g, byte b, byte a) => color = new(r / 255f, g / 255f, b / 255f, a / 255f);
    public static implicit operator Color(Color32 c) => c.color;
}

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<GameObject> dead = new();
    static List<(double at, GameObject owner, Action run)> timers = new();
    static HashSet<object> started = new(), entered = new();
    static double time;

    public static void Clear() { objects.Clear(); dead.Clear(); timers.Clear(); started.Clear(); entered.Clear(); time = 0; }

    public static void Frame(float seconds)
    {
        time += seconds;
        List<MonoBehaviour> behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour b in behaviours) if (started.Add(b)) Call(b, "Start");
        foreach (GameObject g in objects) g.transform.position += (g.GetComponent<Rigidbody>()?.velocity ?? default) * seconds;
        foreach (MonoBehaviour b in behaviours) Call(b, "Update");
        List<Collider> colliders = Colliders().ToList();
        // Each mover–trigger pair fires OnTriggerEnter only once until Engine.Clear, since entered
        // pairs are never removed. Unity fires it again when the colliders separate and meet
        // again.
        foreach (Collider m in colliders.Where(c => c.GetComponent<Rigidbody>() != null)) foreach (Collider t in colliders.Where(c => c.isTrigger))
            if ((m.transform.position - t.transform.position).sqrMagnitude < Math.Pow(m.radius + t.radius, 2) && entered.Add((m, t)))
                t.gameObject.SendMessage("OnTriggerEnter", m);
        for (int i = 0; i < timers.Count; i++)
            if (timers[i].at <= time) { var timer = timers[i]; timers.RemoveAt(i--); if (Alive(timer.owner)) timer.run(); }
        objects.RemoveAll(dead.Contains);
        dead.Clear();
    }

    internal static IEnumerable<Collider> Colliders() => objects.Where(Alive).Select(g => g.GetComponent<Collider>()).Where(c => c != null);
    internal static bool Alive(GameObject g) => objects.Contains(g) && !dead.Contains(g);
    internal static void Later(GameObject owner, float t, Action run) => timers.Add((time + t, owner, run));
    internal static void Call(MonoBehaviour b, string method, params object[] args) =>
        b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
}
