// Stand-in for the Input System package: controls are set by the host per path and made current
// once a frame; actions bound to them read values and presses while enabled.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem;

public static class InputSystem
{
    static Dictionary<string, Vector2> set = new(), now = new();
    static HashSet<string> presses = new(), pressed = new();

    // A button is held at (1, 0) and released at zero; the mouse delta is a vector
    public static void SetControl(string path, Vector2 value)
    {
        if (value.x >= 0.5f && set.GetValueOrDefault(path).x < 0.5f)
        {
            presses.Add(path);
        }
        set[path] = value;
    }

    // Makes the values set current, and the presses since the last update
    public static void Update()
    {
        now = new Dictionary<string, Vector2>(set);
        pressed = presses;
        presses = new HashSet<string>();
    }

    internal static Vector2 Read(string path) => now.GetValueOrDefault(path);
    internal static bool Pressed(string path) => pressed.Contains(path);
}

public class InputActionMap
{
    readonly List<InputAction> actions = new List<InputAction>();
    public readonly string name;

    public InputActionMap(string name)
    {
        this.name = name;
    }

    public InputAction AddAction(string name, string binding = null)
    {
        var action = new InputAction(name);
        actions.Add(action);
        return binding == null ? action : action.With(null, binding);
    }

    public void Enable() => actions.ForEach(a => a.enabled = true);
    public void Disable() => actions.ForEach(a => a.enabled = false);
}

public class InputAction
{
    readonly List<(string part, string path)> bindings = new List<(string part, string path)>();
    public readonly string name;

    public InputAction(string name)
    {
        this.name = name;
    }

    public bool enabled { get; internal set; }

    // True only in the frame a bound control went from released to pressed
    public bool triggered => enabled && bindings.Any(b => InputSystem.Pressed(b.path));

    // Only the 2D vector composite is stood in for, its parts Up, Down, Left and Right
    public InputAction AddCompositeBinding(string composite) => this;

    public InputAction With(string part, string path)
    {
        bindings.Add((part, path));
        return this;
    }

    public T ReadValue<T>() where T : struct
    {
        var v = Vector2.zero;
        foreach (var (part, path) in bindings)
        {
            var c = InputSystem.Read(path);
            v += part switch
            {
                "Up" => new Vector2(0, c.x),
                "Down" => new Vector2(0, -c.x),
                "Left" => new Vector2(-c.x, 0),
                "Right" => new Vector2(c.x, 0),
                _ => c
            };
        }
        object value = typeof(T) == typeof(float) ? v.x : v;
        return enabled ? (T)value : default;
    }
}
