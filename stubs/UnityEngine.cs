// Stand-in for the Unity engine: the members that src/ and the example call, enough to run the game's
// scripts frame by frame. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 forward => new(0, 0, 1);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

// Kept as Euler angles in 0..360, all that the game's scripts use.
public struct Quaternion
{
    Vector3 euler;
    public Vector3 eulerAngles
    {
        get => euler;
        set => euler = new(Wrap(value.x), Wrap(value.y), Wrap(value.z));
    }
    static float Wrap(float a) => (a % 360 + 360) % 360;
}

public static class Mathf
{
    public const float Infinity = float.PositiveInfinity;
    public static float Abs(float f) => Math.Abs(f);
}

public class Object
{
    public string name;

    // Copies the public fields of each component after the Transform, as Unity copies serialized ones.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        foreach (Component c in original.components.Skip(1))
        {
            var k = (Component)Activator.CreateInstance(c.GetType());
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                f.SetValue(k, f.GetValue(c));
            k.gameObject = copy;
            copy.components.Add(k);
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.components.ForEach(c => c.Send("Awake"));
        return copy;
    }

    public static void Destroy(GameObject obj)
    {
        // Removes the object at once and calls OnDestroy on its components, whereas Unity destroys
        // it at the end of the frame; destroying an object that is no longer live does nothing.
        if (Engine.objects.Remove(obj))
            obj.components.ForEach(c => c.Send("OnDestroy"));
    }
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    public List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Only sets the flag; Unity also stops the object's coroutines, while Engine.Frame here
    /// resumes them as long as the object is in objects, active or not.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (Engine.objects.Contains(this))
            c.Send("Awake");
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// Only the object's own components, as there is no hierarchy; Unity also searches its
    /// children.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().ToArray();
    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

// No hierarchy: local and world rotation are the same.
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Quaternion localRotation => rotation;
    public Vector3 eulerAngles => rotation.eulerAngles;

    public void Rotate(float x, float y, float z) => rotation.eulerAngles = eulerAngles + new Vector3(x, y, z);

    public void LookAt(Transform target)
    {
        Vector3 d = target.position - position;
        rotation.eulerAngles = new Vector3(MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
    }

    // Pitch about x, then yaw about y, as Unity turns an object that does not roll, as none here does.
    public Vector3 TransformDirection(Vector3 v)
    {
        Vector3 e = eulerAngles * (MathF.PI / 180);
        v = new(v.x, v.y * MathF.Cos(e.x) - v.z * MathF.Sin(e.x), v.y * MathF.Sin(e.x) + v.z * MathF.Cos(e.x));
        return new(v.x * MathF.Cos(e.y) + v.z * MathF.Sin(e.y), v.y, v.z * MathF.Cos(e.y) - v.x * MathF.Sin(e.y));
    }
}

public class RectTransform
{
    public Vector2 sizeDelta;
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new();
    public List<string> triggers { get; } = new();
    /// <summary>
    /// Triggers are only recorded and never consumed, unlike in Unity's Animator.
    /// </summary>
    public void SetTrigger(string name) => triggers.Add(name);
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class AudioSource : Component
{
    public int played { get; private set; }
    /// <summary>
    /// Only counts calls; no sound is played.
    /// </summary>
    public void Play() => played++;
}

// A sphere of this radius around the object's position.
public class Collider : Component
{
    public float radius = 0.5f;
}

public struct RaycastHit
{
    public Vector3 point;
    public Collider collider;
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        Vector3 d = direction * (1 / direction.magnitude);
        foreach (Collider c in Engine.Live<Collider>())
        {
            Vector3 oc = c.transform.position - origin;
            float along = Vector3.Dot(oc, d), miss = Vector3.Dot(oc, oc) - along * along;
            float t = along - MathF.Sqrt(c.radius * c.radius - miss);
            if (miss <= c.radius * c.radius && t >= 0 && t < maxDistance)
            {
                maxDistance = t;
                hitInfo = new RaycastHit { point = origin + d * t, collider = c };
            }
        }
        return hitInfo.collider != null;
    }
}

public enum TouchPhase { Moved }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 deltaPosition;
}

public static class Input
{
    public static Touch[] touches = new Touch[0];
    public static int touchCount => touches.Length;
}

// Kept in a file, so that they outlive the program as on a phone.
public static class PlayerPrefs
{
    public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zombi-playerprefs");

    static Dictionary<string, int> Read() => !File.Exists(path) ? new Dictionary<string, int>()
        : File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

    public static int GetInt(string key, int defaultValue = 0) => Read().GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value)
    {
        Dictionary<string, int> prefs = Read();
        prefs[key] = value;
        File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

// The host's side: the live objects and the frame loop that the start drives.
public static class Engine
{
    public static List<GameObject> objects = new();
    static double time;
    static List<(MonoBehaviour owner, IEnumerator routine, double wake)> waiting = new();

    public static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

    // Runs the routine to its next yield.
    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // One frame over the objects live at its start; a coroutine stops with its object.
    public static void Frame(float deltaTime)
    {
        time += deltaTime;
        List<Component> live = Live<Component>();
        foreach (MonoBehaviour b in live.OfType<MonoBehaviour>().Where(b => !b.started))
        {
            b.started = true;
            b.Send("Start");
        }
        foreach (MonoBehaviour b in live.OfType<MonoBehaviour>().Where(b => objects.Contains(b.gameObject)))
            b.Send("Update");
        foreach (NavMeshAgent a in live.OfType<NavMeshAgent>())
            a.Walk(deltaTime);
        foreach (var w in waiting.Where(w => w.wake <= time + 1e-4).ToList())
        {
            waiting.Remove(w);
            if (objects.Contains(w.owner.gameObject))
                Resume(w.owner, w.routine);
        }
    }
}
