using UnityEngine;

public class CameraPOV : MonoBehaviour
{
    private InputManager inputManager;

    public float sensitivity = 0.4f;
    public Transform player;

    private float xRot = 0.0f;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        inputManager = InputManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 input = inputManager.GetMouseDelta();

        // Scale the mouse input by sensitivity; the delta is already per frame
        float x = input.x * sensitivity;
        float y = input.y * sensitivity;

        // Up / down rotation
        xRot -= y;
        // Pitch is clamped so the camera cannot flip past straight up or straight down.
        xRot = Mathf.Clamp(xRot, -90f, 90f);

        // Yaw turns the player body while pitch only turns the camera locally, so moving follows
        // the horizontal facing and ignores the vertical look.
        player.Rotate(Vector3.up * x);
        transform.localRotation = Quaternion.Euler(xRot, 0f, 0f);
    }
}
