/*
 * Moves a CharacterController every physics step by combining input-driven horizontal motion along
 * the camera's flattened axes with a vertical velocity that accumulates gravity. A small sphere at
 * the groundCheck object decides whether the player is grounded, which clears any downward
 * velocity.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private InputManager inputManager;
    private CharacterController controller;
    private Transform cameraTransform;

    //movement variables
    private float gravity = -10;
    [SerializeField]
    private float groundSpeed = 2;

    //grounded check
    private bool isGrounded;
    public GameObject groundCheck;
    private Vector3 velocity = Vector3.zero;
    
    void Start()
    {
        inputManager = InputManager.Instance;
        controller = GetComponent<CharacterController>();
        cameraTransform = Camera.main.transform;
    }

    private void Move()
    {
        //ground check
        int layerMask = 1 << 10;
        // Inverting the single-bit mask makes the ground check hit every layer except layer 10.
        layerMask = ~layerMask;

        isGrounded = Physics.CheckSphere(groundCheck.transform.position, 0.1f, layerMask);
        // Only downward velocity is cleared, so standing on ground stops gravity from building up,
        // while upward velocity is kept.
        if (isGrounded && velocity.y < 0)
        {
            velocity.y = 0f;
        }

        //player movement
        Vector2 movement = inputManager.GetPlayerMovement();
        Vector3 move = new Vector3(movement.x, 0, movement.y);
        move = cameraTransform.forward * move.z + cameraTransform.right * move.x;
        // Zeroing y keeps camera pitch from pushing the player into or off the ground.
        move.y = 0;
        controller.Move(move * Time.deltaTime * groundSpeed);

        //falling velocity
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        Move();
    }
}
