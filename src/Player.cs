/*
 * Defines the player's input in code: one action map whose actions bind to keyboard and mouse
 * paths, with movement built from the W, A, S and D keys. A caller constructs it, enables the map,
 * and then reads or polls each action through KeyboardMouse.
 */
using UnityEngine.InputSystem;

// The input actions of the "Player" asset: one map, KeyboardMouse, with an action for each
// control that InputManager reads
public class Player
{
    private readonly InputActionMap map = new InputActionMap("KeyboardMouse");
    public readonly KeyboardMouseActions KeyboardMouse;

    public Player()
    {
        KeyboardMouse = new KeyboardMouseActions(map);
    }

    public void Enable()
    {
        map.Enable();
    }

    public void Disable()
    {
        map.Disable();
    }

    public class KeyboardMouseActions
    {
        public readonly InputAction Move, Look, Quit, Pickup, Throw, Open, Restart;

        public KeyboardMouseActions(InputActionMap map)
        {
            // With the stub's composite, holding W and A reads as (-1, 1), and opposite keys
            // cancel to zero.
            Move = map.AddAction("Move").AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
            Look = map.AddAction("Look", binding: "<Mouse>/delta");
            Quit = map.AddAction("Quit", binding: "<Keyboard>/escape");
            Pickup = map.AddAction("Pickup", binding: "<Keyboard>/e");
            Throw = map.AddAction("Throw", binding: "<Mouse>/leftButton");
            Open = map.AddAction("Open", binding: "<Keyboard>/f");
            Restart = map.AddAction("Restart", binding: "<Keyboard>/r");
        }
    }
}
