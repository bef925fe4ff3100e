using UnityEngine;

public class DoorMover : MonoBehaviour
{
    private InputManager inputManager;
    private bool canOpen;
    private bool isOpen;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        inputManager = InputManager.Instance;
        animator = GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Only the Player layer counts, so objects such as thrown props entering the trigger do
        // not allow opening.
        if (col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            canOpen = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            canOpen = false;
        }
    }

    // Move is called to open and close the door according to 
    // the isOpen boolean by playing the correct animation
    void Move()
    {
        // The animation is picked from the stored state rather than read from the Animator, so
        // isOpen must stay in step with what is shown.
        if (isOpen)
        {
            animator.Play("Base Layer.Close");
        }
        else
        {
            animator.Play("Base Layer.Open");
        }
        // Flipping after each play makes each press alternate between Open and Close.
        isOpen = !isOpen;
    }

    // Update is called once per frame
    void Update()
    {
        // Toggle the door when open is pressed while the player is in the trigger
        if (inputManager.OpenPressed() && canOpen)
        {
            Move();
        }
    }
}
