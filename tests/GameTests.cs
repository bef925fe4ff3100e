/*
 * Plays scene 0 through typed commands and checks what the player would see: positions, yaw and
 * pitch, the door's state, the pane, the fade and the quit flag. xUnit makes a new instance per
 * test, so the constructor resets the static cursor and frame time and rebuilds the scene each
 * time; the assembly attribute stops tests running side by side, since all engine state is static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through scene 0, driven by the commands a user types
public class GameTests
{
    public GameTests()
    {
        Cursor.lockState = CursorLockMode.None;
        Time.deltaTime = 0.02f;
        Scene0.Start();
    }

    /// <summary>
    /// Asserts every line was read, so a mistyped command fails the test instead of doing nothing.
    /// </summary>
    static void Run(params string[] lines) => Array.ForEach(lines, l => Assert.Null(Scene0.Run(l)));

    static void Near(Vector3 expected, GameObject g) => Near(expected, g.transform.position);

    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{actual} is not {expected}");

    [Fact]
    public void MouseTurnsYawAndPitchUpToNinety()
    {
        Run("look 100 -50");
        Assert.Equal(40, Scene0.yaw, 1);
        Assert.Equal(20, Scene0.pitch, 1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // With the frame time halved, the same look still adds 40 degrees (40 to 80), so the turn
        // must not scale with frame time.
        Time.deltaTime = 0.01f;
        Run("look 100 -50");
        Assert.Equal(80, Scene0.yaw, 1);
        Run("look 0 -1000");
        Assert.Equal(90, Scene0.pitch, 1);
        Run("look 0 1000");
        Assert.Equal(-90, Scene0.pitch, 1);
    }

    [Fact]
    public void WalkingFollowsTheCameraOnTheFloorAndFallsOffIt()
    {
        // Ten frames move 0.4, that is 0.04 a frame or 2 units a second at 0.02 s.
        Run("w 10");
        Near(new Vector3(0, 1, 0.4f), Scene0.player);
        // At 40 degrees per 100 units, 225 turns 90 degrees, so the next walk goes along +x.
        Run("look 225 0", "w 10");
        Near(new Vector3(0.4f, 1, 0.4f), Scene0.player);
        // x 150 lies past the floor's edge at 100, so nothing holds the player up.
        Scene0.player.transform.position = new Vector3(150, 1, 0);
        Run("wait 20");
        Assert.True(Scene0.player.transform.position.y < 0.5f);
    }

    [Fact]
    public void DoorTogglesOnlyInsideItsTrigger()
    {
        var animator = Scene0.door.GetComponent<Animator>();
        Run("f");
        Assert.Null(animator.state);
        // 115 frames of 0.04 bring the player to z -4.6, where its box, z -5.1 to -4.1, overlaps
        // the door trigger's, z -7 to -5.
        Run("s 115", "f 2");
        Assert.Equal("Base Layer.Open", animator.state);
        // The first f, still inside, closes the door; the last, back at the start, changes
        // nothing.
        Run("f", "w 115", "f");
        Assert.Equal("Base Layer.Close", animator.state);
    }

    [Fact]
    public void PropIsHeldAtTheHandAndDroppedToTheFloor()
    {
        // The first e, with the view level at eye height 1.6, leaves the prop in place; only after
        // looking 40 degrees down does the next e take it.
        Run("e", "look 0 -100");
        Near(new Vector3(0, 0.25f, 1.5f), Scene0.prop);
        Run("e");
        Near(Scene0.cam.position + Scene0.cam.forward, Scene0.prop);
        Run("e", "wait 40");
        Assert.Equal(0.25f, Scene0.prop.transform.position.y, 3);
    }

    [Fact]
    public void ThrowSendsTheHeldPropAlongTheView()
    {
        var body = Scene0.prop.GetComponent<Rigidbody>();
        Run("leftButton");
        Near(Vector3.zero, body.velocity);
        Run("look 0 -100", "e", "look 30 60", "leftButton");
        Near(Scene0.cam.forward * 10, body.velocity);
    }

    [Theory]
    [InlineData("Pickup", false)]
    [InlineData("Default", true)]
    public void ThrownPropBreaksThePaneOnlyFromThePickupLayer(string layer, bool whole)
    {
        Run("look 0 -100", "e", "look 0 100");
        Scene0.prop.layer = LayerMask.NameToLayer(layer);
        Run("leftButton", "wait 40");
        var broken = GameObject.Find("Broken glass(Clone)");
        Assert.Equal(whole, Scene0.pane.activeSelf);
        // The clone takes the pane's place at half its scale: (1, 1.5, 0.05) against (2, 3, 0.1).
        Assert.Equal(whole ? null : "(0.00, 1.50, 6.00) (1.00, 1.50, 0.05)", broken ? $"{broken.transform.position} {broken.transform.localScale}" : null);
    }

    [Fact]
    public void EndFadesToBlackThenQuitsForThePlayerOnly()
    {
        var end = GameObject.Find("End").transform.position;
        Scene0.prop.transform.position = end;
        Run("wait 1");
        Assert.False(Scene0.fade.gameObject.activeSelf);
        Scene0.player.transform.position = end;
        // Alpha is near 0.5 after 100 frames (2 s) and reaches 1, with the game quit, within 150
        // more.
        Run("wait 100");
        Assert.True(Scene0.fade.gameObject.activeSelf);
        Assert.Equal(0.5f, Scene0.fade.color.a, 1);
        Assert.False(Application.hasQuit);
        Run("wait 150");
        Assert.True(Application.hasQuit && Scene0.fade.color.a >= 1);
    }

    [Fact]
    public void RestartBuildsSceneZeroAgainAndEscapeQuits()
    {
        var first = Scene0.player;
        // After the reload, the second walk starts from the origin again and ends at z 0.4, as the
        // first did.
        Run("w 10", "r", "w 10");
        Assert.NotSame(first, Scene0.player);
        Near(new Vector3(0, 1, 0.4f), Scene0.player);
        Run("escape");
        Assert.True(Application.hasQuit);
    }

    // Each trigger is at (x, 1, -6); the player stands at its centre
    [Theory]
    [InlineData("RedTeleport", null, 12, 1, 26, 0)]
    [InlineData("GreenTeleport", null, -18, 1, -38, 0)]
    [InlineData("BlueTeleport", null, -62, 1, -6, 0)]
    [InlineData("YellowTeleport", null, 62, 1, -6, 0)]
    [InlineData("BlueRoomTP", null, 6, 1, 18, -90)]
    [InlineData("GreenRoomTP", null, -6, 1, -24, 90)]
    [InlineData("HallwayTP", "Left", -12, 1, -84, 0)]
    [InlineData("HallwayTP", "Right", -12, 1, 72, 0)]
    [InlineData("HallwayTP", "Up", -12, 1, -6, 0)]
    [InlineData("OfficeTP", "BlueGreen", -64, 1, -22, 90)]
    [InlineData("OfficeTP", "GreenYellow", -40, 13, 34, -90)]
    [InlineData("OfficeTP", "YellowGreen", -64, -11, -22, 90)]
    [InlineData("OfficeTP", "CyanBlue", -40, -11, 34, -90)]
    [InlineData("OfficeTP", "Red", -24, 1, -6, 0)]
    [InlineData("SixRoomTP", "Cyan", -6, 17, 6, 90)]
    [InlineData("SixRoomTP", "Yellow", 6, 17, -6, -90)]
    [InlineData("SixRoomTP", "Blue", 6, -15, -6, -90)]
    [InlineData("SixRoomTP", "Pink", -6, -15, 6, 90)]
    [InlineData("SixRoomTP", "Green", -6, 1, -6, 0)]
    [InlineData("StairwellTP", "Top", 6, -23, -6, 0)]
    [InlineData("StairwellTP", "Bottom", 6, 25, -6, 0)]
    [InlineData("StairwellTP", "Middle", 6, 1, -6, 0)]
    public void TeleportMovesAndTurnsThePlayer(string name, string side, float x, float y, float z, float turn)
    {
        var trigger = GameObject.Find(name);
        var script = trigger.GetComponent<MonoBehaviour>();
        // Only scripts with a public side or tpPoint field take the value; for the rest GetField
        // gives null and the ?. skips them.
        script.GetType().GetField(script is SixRoomTP ? "tpPoint" : "side")?.SetValue(script, side);
        Scene0.player.transform.position = trigger.transform.position;
        Run("wait 1");
        Near(new Vector3(x, y, z), Scene0.player);
        Assert.Equal((360 + turn) % 360, Scene0.yaw, 1);
    }

    [Theory]
    [InlineData("HallwayTP")]
    [InlineData("OfficeTP")]
    [InlineData("StairwellTP")]
    [InlineData("RedTeleport")]
    [InlineData("GreenTeleport")]
    [InlineData("BlueTeleport")]
    [InlineData("YellowTeleport")]
    [InlineData("BlueRoomTP")]
    [InlineData("GreenRoomTP")]
    [InlineData("SixRoomTP")]
    public void TeleportsIgnoreOtherObjects(string name)
    {
        var at = GameObject.Find(name).transform.position;
        Scene0.prop.transform.position = at;
        var errors = new StringWriter();
        var stderr = Console.Error;
        // Behaviour.Call writes a script's exception to Console.Error and goes on, so errors show
        // only in this capture.
        Console.SetError(errors);
        Run("wait 1");
        Console.SetError(stderr);
        Assert.Empty(errors.ToString());
        Assert.Equal((at.x, at.z), (Scene0.prop.transform.position.x, Scene0.prop.transform.position.z));
    }
}
