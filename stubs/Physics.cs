// Stand-in for the engine's physics: axis-aligned box colliders, the character controller, rigid
// bodies under gravity, ray and sphere queries, trigger and collision messages, and layer names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;

    // Half the size of the box, centred on the object
    internal virtual Vector3 half => default;
    internal N.Vector3 min => transform.position - half;
    internal N.Vector3 max => transform.position + half;
}

public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);

    /// <summary>
    /// The box follows the object's scale but ignores its rotation and has no centre offset, unlike
    /// Unity's BoxCollider.
    /// </summary>
    internal override Vector3 half => N.Vector3.Abs((N.Vector3)size * transform.localScale / 2);
}

public class CharacterController : Collider
{
    public float radius = 0.5f;
    public float height = 2f;

    /// <summary>
    /// A box of radius by height by radius stands in for Unity's capsule.
    /// </summary>
    internal override Vector3 half => new Vector3(radius, height / 2, radius);

    /// <summary>
    /// Returns nothing, where Unity's Move returns CollisionFlags, and has no step offset or slope
    /// limit.
    /// </summary>
    public void Move(Vector3 motion) => Physics.Sweep(this, ref motion);
}

public enum ForceMode
{
    Impulse
}

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;

    public Vector3 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    public Quaternion rotation
    {
        get => transform.rotation;
        set => transform.rotation = value;
    }

    // The mass is 1, so an impulse adds to the velocity as it is
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction;
    }
}

public struct RaycastHit
{
    public Collider collider;
    public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
}

public class Collision
{
    public GameObject gameObject;
    public Vector3 relativeVelocity;
    public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    public Transform transform => gameObject.transform;
}

public struct LayerMask
{
    static string[] names;
    public int value;

    public static implicit operator int(LayerMask m) => m.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };

    // The names come from the layers list of the project's settings; -1 when there is none
    public static int NameToLayer(string name) => Array.IndexOf(names ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
        .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith('-'))
        .Select(l => l.Trim().TrimStart('-').Trim()).ToArray(), name);
}

public static class Physics
{
    static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
    static HashSet<(Collider, Collider)> touching = new(), inside = new();

    static Collider[] Live(int layerMask = ~0) => GameObject.all.Where(g => g.activeInHierarchy && (1 << g.layer & layerMask) != 0)
        .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();

    static bool Overlap(Collider a, Collider b) => N.Vector3.Max(a.min, b.min) - N.Vector3.Min(a.max, b.max) is { X: < 0, Y: < 0, Z: < 0 };

    // The nearest collider on the mask that the ray meets within range
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        foreach (var c in Live(layerMask))
        {
            // near starts at 0, so a collider that holds the ray's origin is hit at distance 0,
            // while Unity skips such colliders.
            float near = 0, far = maxDistance;
            N.Vector3 lo = c.min, hi = c.max;
            for (int i = 0; i < 3; i++)
            {
                float t1 = (lo[i] - ray.origin[i]) / ray.direction[i], t2 = (hi[i] - ray.origin[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near <= far)
            {
                maxDistance = near;
                hitInfo.collider = c;
            }
        }
        return hitInfo.collider != null;
    }

    public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
        Live(layerMask).Any(c => N.Vector3.Distance(N.Vector3.Clamp(position, c.min, c.max), position) <= radius);

    // Moves the collider's object one axis at a time, stopping at the face of any solid collider
    // in the way; motion is left as what was moved, and the colliders met are returned
    internal static List<Collider> Sweep(Collider self, ref Vector3 motion)
    {
        var met = new List<Collider>();
        var solid = Live().Where(c => c != self && !c.isTrigger).ToArray();
        Vector3 p = self.transform.position, h = self.half;
        for (int i = 0; i < 3; i++)
        {
            int j = (i + 1) % 3, l = (i + 2) % 3;
            foreach (var c in solid)
            {
                Vector3 q = c.transform.position, k = c.half;
                float d = motion[i], gap = Math.Sign(d) * (q[i] - p[i]) - h[i] - k[i];
                if (d != 0 && gap > -0.001f && gap < Math.Abs(d) && Math.Abs(p[j] - q[j]) < h[j] + k[j] - 0.001f && Math.Abs(p[l] - q[l]) < h[l] + k[l] - 0.001f)
                {
                    motion[i] = Math.Sign(d) * Math.Max(gap, 0);
                    met.Add(c);
                }
            }
            p[i] += motion[i];
        }
        self.transform.position = p;
        return met;
    }

    // The physics step: bodies fall and meet solid colliders, then triggers are entered and left
    internal static void Step()
    {
        var now = new HashSet<(Collider, Collider)>();
        foreach (var rb in GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(rb => rb && !rb.isKinematic).ToArray())
        {
            // One step per frame with Time.deltaTime, where Unity steps with Time.fixedDeltaTime,
            // possibly several times a frame.
            var v = rb.velocity += gravity * Time.deltaTime;
            var motion = v * Time.deltaTime;
            var col = rb.GetComponent<Collider>();
            if (!col || !col.enabled)
            {
                rb.position += motion;
                continue;
            }
            var met = Sweep(col, ref motion);
            for (int i = 0; i < 3; i++)
            {
                if (motion[i] != v[i] * Time.deltaTime)
                {
                    rb.velocity[i] = 0;
                }
            }
            // Resting on something, the body slows as friction of 0.6 would slow it
            if (motion.y != v.y * Time.deltaTime)
            {
                rb.velocity = rb.velocity * Math.Max(0, 1 + 0.6f * gravity.y * Time.deltaTime / rb.velocity.magnitude);
            }
            // Only OnCollisionEnter is sent; Unity also sends OnCollisionStay and OnCollisionExit.
            foreach (var c in met.Distinct().Where(c => !touching.Contains((col, c))))
            {
                var other = c.GetComponent<Rigidbody>();
                var relative = v - (other ? other.velocity : Vector3.zero);
                col.gameObject.Send("OnCollisionEnter", new Collision { gameObject = c.gameObject, relativeVelocity = relative });
                c.gameObject.Send("OnCollisionEnter", new Collision { gameObject = rb.gameObject, relativeVelocity = relative });
            }
            now.UnionWith(met.Select(c => (col, c)));
        }
        touching = now;

        var live = Live();
        now = new HashSet<(Collider, Collider)>(
            from m in live
            where !m.isTrigger && (m is CharacterController || m.GetComponent<Rigidbody>())
            from t in live
            where t.isTrigger && t.gameObject != m.gameObject && Overlap(m, t)
            select (m, t));
        foreach (var (m, t) in now.Except(inside))
        {
            t.gameObject.Send("OnTriggerEnter", m);
            m.gameObject.Send("OnTriggerEnter", t);
        }
        foreach (var (m, t) in inside.Except(now))
        {
            t.gameObject.Send("OnTriggerExit", m);
            m.gameObject.Send("OnTriggerExit", t);
        }
        inside = now;
    }
}
