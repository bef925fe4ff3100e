// Scene 0, built in code from the game's scripts as the engine would load it from the scene
// file, and the typed commands that drive it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps the scene's key objects in static fields so Status, the tests and the host can reach them.
/// Build sets them again on every load, so after a reload they point at the new objects.
/// </summary>
public static class Scene0
{
    /// <summary>
    /// Command words that become keyboard paths by prefixing "&lt;Keyboard&gt;/"; Run handles wait
    /// and leftButton on their own.
    /// </summary>
    static readonly string[] keys = { "w", "a", "s", "d", "e", "f", "r", "escape" };

    public static GameObject player, prop, pane, door;
    public static Transform cam;
    public static Image fade;

    // The player's yaw and the camera's pitch, in degrees
    public static double yaw => (Math.Atan2(player.transform.forward.x, player.transform.forward.z) * 180 / Math.PI + 360) % 360;
    /// <summary>
    /// Positive when the camera looks below the horizon, since forward.y is negated; the horizontal
    /// length is never negative, so the result stays between -90 and 90.
    /// </summary>
    public static double pitch => Math.Atan2(-cam.forward.y, Math.Sqrt(cam.forward.x * cam.forward.x + cam.forward.z * cam.forward.z)) * 180 / Math.PI;

    public static void Start()
    {
        // Cleared first because PlayerLoop.Frame does nothing once the game has quit, so a new
        // start would otherwise run no frames.
        Application.hasQuit = false;
        SceneManager.Register(0, Build);
        // Outside a frame the load is immediate: every existing object is destroyed and Build runs
        // before Start returns.
        SceneManager.LoadScene(0);
    }

    static void Build()
    {
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("GameManager").AddComponent<GameManager>();
        // Each floor is 1 thick, so its top is 0.5 above its centre, at heights 0, 16 and 24, and
        // it reaches 100 units out from the origin each way.
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
        Box("Floor 16", new Vector3(0, 15.5f, 0), new Vector3(200, 1, 200));
        Box("Floor 24", new Vector3(0, 23.5f, 0), new Vector3(200, 1, 200));

        player = new GameObject("Player") { layer = LayerMask.NameToLayer("Player") };
        // The controller's box is 2 high, so a centre at y 1 puts its bottom on the ground floor's
        // top.
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<CharacterController>();
        // Eye height is 1.6 at the start: the player's centre at 1 plus this 0.6.
        var camera = Child("Camera", player.transform, new Vector3(0, 0.6f, 0));
        camera.tag = "MainCamera";
        cam = camera.transform;
        camera.AddComponent<CameraPOV>().player = player.transform;
        var pickup = camera.AddComponent<Pickup>();
        pickup.cam = camera.AddComponent<Camera>();
        pickup.hand = Child("Hand", cam, new Vector3(0, 0, 1)).transform;
        pickup.pickupLayer = 1 << LayerMask.NameToLayer("Pickup");
        player.AddComponent<PlayerController>().groundCheck = Child("GroundCheck", player.transform, new Vector3(0, -1, 0));

        // A 0.5 cube whose centre at 0.25 rests it on the floor, 1.5 ahead of the player along +z.
        prop = Box("Prop", new Vector3(0, 0.25f, 1.5f), new Vector3(0.5f, 0.5f, 0.5f));
        prop.layer = LayerMask.NameToLayer("Pickup");
        prop.AddComponent<Rigidbody>();
        pane = Box("Pane", new Vector3(0, 1.5f, 6), new Vector3(2, 3, 0.1f));
        // A blank placeholder stands for the broken glass model
        pane.AddComponent<Shatter>().shatterPrefab = new GameObject("Broken glass");

        door = Trigger("Door", 0);
        door.AddComponent<Animator>();
        door.AddComponent<DoorMover>();
        var end = Trigger("End", 36).AddComponent<EndGame>();
        end.panel = new GameObject("Panel");
        end.panel.SetActive(false);
        fade = end.img = end.panel.AddComponent<Image>();
        fade.color = new Color(0, 0, 0, 0);

        Trigger("BlueTeleport", -30).AddComponent<BlueTeleport>();
        var office = Trigger("OfficeTP", -24).AddComponent<OfficeTP>();
        office.side = "BlueGreen";
        office.player = player;
        Trigger("GreenTeleport", -18).AddComponent<GreenTeleport>();
        Trigger("HallwayTP", -12).AddComponent<HallwayTP>().side = "Left";
        var six = Trigger("SixRoomTP", -6).AddComponent<SixRoomTP>();
        six.tpPoint = "Cyan";
        six.player = player;
        Trigger("StairwellTP", 6).AddComponent<StairwellTP>().side = "Bottom";
        Trigger("RedTeleport", 12).AddComponent<RedTeleport>();
        Trigger("BlueRoomTP", 18).AddComponent<BlueRoomTP>().player = player;
        Trigger("GreenRoomTP", 24).AddComponent<GreenRoomTP>().player = player;
        Trigger("YellowTeleport", 30).AddComponent<YellowTeleport>();
    }

    static GameObject Box(string name, Vector3 position, Vector3 scale)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        box.transform.localScale = scale;
        box.AddComponent<BoxCollider>();
        return box;
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        child.transform.localPosition = localPosition;
        return child;
    }

    // The triggers stand in a row behind the start, 2 units wide and 6 apart, at z -6
    static GameObject Trigger(string name, float x)
    {
        var trigger = Box(name, new Vector3(x, 1, -6), new Vector3(2, 2, 2));
        // As a trigger, the box is skipped by Physics.Sweep and only reports entering and leaving;
        // spanning y 0 to 2, it overlaps a player standing within its x and z range.
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        return trigger;
    }

    /// <summary>
    /// The 0;-0;0 format prints a yaw or pitch that rounds to zero as 0, never -0; the door shows -
    /// until its Animator plays a state.
    /// </summary>
    public static string Status() =>
        $"player {player.transform.position} yaw {yaw:0;-0;0} | pitch {pitch:0;-0;0} | door {door.GetComponent<Animator>().state ?? "-"} | " +
        $"prop {prop.transform.position} | pane {(pane.activeSelf ? "whole" : "broken")} | fade {fade.color.a:F2}";

    // Runs one typed command; returns what could not be read, or null
    public static string Run(string line)
    {
        // Runs of spaces are dropped, so an empty line has no words and falls through to the
        // cannot-read message.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // A look moves the mouse delta for one frame only.
        if (w.Length == 3 && w[0] == "look" && float.TryParse(w[1], out float dx) && float.TryParse(w[2], out float dy))
        {
            Hold("<Mouse>/delta", new Vector2(dx, dy), 1);
        }
        else if (w.Length is 1 or 2 && (w.Length == 1 || int.TryParse(w[1], out frames)) && frames > 0
            && (w[0] is "wait" or "leftButton" || keys.Contains(w[0])))
        {
            // Buttons are held at (1, 0); wait holds a zero mouse delta, which just runs frames.
            Hold(w[0] == "wait" ? "<Mouse>/delta" : w[0] == "leftButton" ? "<Mouse>/leftButton" : "<Keyboard>/" + w[0],
                w[0] == "wait" ? Vector2.zero : new Vector2(1, 0), frames);
        }
        else
        {
            return $"cannot read \"{line}\"";
        }
        return null;
    }

    // Holds a control for some frames, then releases it
    static void Hold(string path, Vector2 value, int frames)
    {
        // Set before the frames so the first frame's InputSystem.Update sees the press; holding
        // for several frames still counts one press, in the first frame only.
        InputSystem.SetControl(path, value);
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame();
        }
        InputSystem.SetControl(path, Vector2.zero);
    }
}
