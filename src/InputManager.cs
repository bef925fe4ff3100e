using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance => _instance;
    private static InputManager _instance;
    private Player player;
    
    // Awake is called when this is first loaded
    private void Awake()
    {
        // Only the first InputManager is kept as the singleton, and any later copy destroys its
        // own GameObject.
        if (_instance != null && _instance != this)
        {
            Object.Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }
        // Create the input actions
        player = new Player();
    }

    // Enable the input actions while this is active
    private void OnEnable()
    {
        player.Enable();
    }

    private void OnDisable()
    {
        player.Disable();        
    }

    // Movement values returned from Input System 
    public Vector2 GetPlayerMovement()
    {
        return player.KeyboardMouse.Move.ReadValue<Vector2>();
    }

    // Look values returned from Input System 
    public Vector2 GetMouseDelta()
    {
        return player.KeyboardMouse.Look.ReadValue<Vector2>();
    }

    // Quit values returned from Input System 
    public bool QuitPressed()
    {
        // Quit is read as the current value, so it fires while held, not just on the press frame.
        return player.KeyboardMouse.Quit.ReadValue<float>() == 1f;
    }

    // Pickup values returned from Input System 
    public bool PickupPressed()
    {
        // Triggered is true only on the frame the action fires, so a single press toggles once.
        return player.KeyboardMouse.Pickup.triggered;
    }

    // Throw values returned from Input System 
    public bool ThrowPressed()
    {
        return player.KeyboardMouse.Throw.triggered;
    }

    public bool OpenPressed()
    {
        return player.KeyboardMouse.Open.triggered;
    }

    public bool RestartPressed()
    {
        return player.KeyboardMouse.Restart.triggered;
    }
}
