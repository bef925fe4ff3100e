// Stand-in for the parts of the Unity engine that the game's scripts call: objects and their
// components, the messages sent to scripts, the player loop, the transform math and small globals.
// The engine itself is not on these machines; a host builds the scene and calls PlayerLoop.Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    internal bool dead;

    // A destroyed object equals null and is false, as in the engine
    static bool Alive(Object o) => o is not null && !o.dead;
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => Alive(o);

    // Takes effect at the end of the frame
    public static void Destroy(Object o) => PlayerLoop.destroyed.Add((GameObject)o);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { layer = original.layer, tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = original.transform.localScale;
        copy.SetActive(original.activeSelf);
        // Only this object's own components are copied, shallowly, so children are left out and
        // fields still point at the original's objects, where Unity copies the hierarchy and
        // remaps references inside it.
        foreach (var c in original.components.Where(c => c is not Transform))
        {
            var clone = (Component)c.Copy();
            if (clone is Behaviour b)
            {
                b.awoken = b.started = false;
            }
            copy.Attach(clone);
        }
        return copy;
    }
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();

    public string name;
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name = "New Game Object")
    {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    internal Component Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        if (c is Behaviour b && activeInHierarchy)
        {
            b.Wake();
        }
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        if (value == activeSelf)
        {
            return;
        }
        activeSelf = value;
        // Only this object's behaviours get OnEnable or OnDisable, not its children's, unlike
        // Unity.
        foreach (var b in components.OfType<Behaviour>().ToArray())
        {
            if (value)
            {
                b.Wake();
            }
            else if (b.enabled)
            {
                b.Call("OnDisable");
            }
        }
    }

    // Sends a message to every enabled behaviour, if this object is active
    internal void Send(string message, object arg = null)
    {
        foreach (var b in components.OfType<Behaviour>().ToArray())
        {
            if (!dead && activeInHierarchy && b.enabled)
            {
                b.Call(message, arg);
            }
        }
    }

    internal void DestroyNow()
    {
        SetActive(false);
        all.Remove(this);
        dead = true;
        components.ForEach(c => c.dead = true);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal object Copy() => MemberwiseClone();
}

public class Behaviour : Component
{
    bool on = true;
    internal bool awoken, started;

    public bool enabled
    {
        get => on;
        set
        {
            if (on != value && awoken && gameObject.activeInHierarchy)
            {
                Call(value ? "OnEnable" : "OnDisable");
            }
            on = value;
        }
    }

    internal void Wake()
    {
        if (!awoken)
        {
            awoken = true;
            Call("Awake");
        }
        if (on)
        {
            Call("OnEnable");
        }
    }

    // Calls the script's method of that name, private ones included; an error is logged and
    // the frame goes on, as in the engine
    internal void Call(string message, object arg = null)
    {
        var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
        }
    }
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);

    // Turns in local space
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

// One frame of the engine's player loop, run by the host
public static class PlayerLoop
{
    internal static readonly List<GameObject> destroyed = new List<GameObject>();
    internal static bool running;

    /// <summary>
    /// Runs Start, one FixedUpdate, the physics step and Update, with no LateUpdate, where Unity
    /// may run FixedUpdate zero or several times a frame.
    /// </summary>
    public static void Frame()
    {
        if (Application.hasQuit)
        {
            return;
        }
        running = true;
        InputSystem.InputSystem.Update();
        Each(b =>
        {
            if (!b.started)
            {
                b.started = true;
                b.Call("Start");
            }
        });
        Each(b => b.Call("FixedUpdate"));
        Physics.Step();
        Each(b => b.Call("Update"));
        destroyed.ForEach(g => g.DestroyNow());
        destroyed.Clear();
        running = false;
        SceneManagement.SceneManager.LoadPending();
    }

    static void Each(Action<Behaviour> act)
    {
        foreach (var g in GameObject.all.ToArray())
        {
            foreach (var b in g.components.OfType<Behaviour>().ToArray())
            {
                if (!g.dead && g.activeInHierarchy && b.enabled)
                {
                    act(b);
                }
            }
        }
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => default;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => default;
    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => ((N.Vector3)this).Length();

    public float this[int i]
    {
        get => i == 0 ? x : i == 1 ? y : z;
        set
        {
            x = i == 0 ? value : x;
            y = i == 1 ? value : y;
            z = i == 2 ? value : z;
        }
    }

    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    N.Quaternion q;

    public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

    // Turns about Z, then X, then Y, as the engine's Euler angles do
    public static Quaternion Euler(float x, float y, float z) =>
        new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };

    public static Quaternion Inverse(Quaternion a) => new Quaternion { q = N.Quaternion.Inverse(a.q) };
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
    public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v, a.q);
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    /// <summary>
    /// A fixed value the host may set, where Unity's is read-only and measured each frame.
    /// </summary>
    public static float deltaTime { get; set; } = 0.02f;
}

public enum CursorLockMode
{
    None,
    Locked
}

public static class Cursor
{
    /// <summary>
    /// Only stored; it locks no cursor.
    /// </summary>
    public static CursorLockMode lockState { get; set; }
}

public static class Application
{
    // Once it is set, no more frames run
    public static bool hasQuit { get; set; }

    public static void Quit() => hasQuit = true;
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
        .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
}

public class Animator : Behaviour
{
    // The state now playing, for the host to show
    public string state { get; private set; }

    /// <summary>
    /// Only records the name: no animation runs and the object does not move, unlike a Unity
    /// Animator playing its controller's state.
    /// </summary>
    public void Play(string stateName) => state = stateName;
}

public class SerializeField : Attribute
{
}
