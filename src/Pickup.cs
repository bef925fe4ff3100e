using UnityEngine;

public class Pickup : MonoBehaviour
{
    public Camera cam;
    private InputManager inputManager;

    public Transform hand;

    public LayerMask pickupLayer;

    public float range = 3.0f;
    public float throwForce = 10.0f;

    private Rigidbody currRB;
    private Collider currCol;

    // Start is called before the first frame update
    void Start()
    {
        inputManager = InputManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (inputManager.PickupPressed())
        {
            // Check to see if we are currently holding something
            if (currRB)
            {
                // Dropping gives physics and collision back to the held object.
                currRB.isKinematic = false;
                currCol.enabled = true;

                currRB = null;
                currCol = null;
            }
            else
            {
                // Ray origin is the position of the Camera, it casts in the direction of the Camera
                Ray ray = new Ray(cam.transform.position, cam.transform.forward);
                RaycastHit hitInfo;
                bool hit = Physics.Raycast(ray, out hitInfo, range, pickupLayer);

                // currRB is always null in this branch, so this only guards the hit.
                if (hit && currRB == null)
                {
                    currRB = hitInfo.rigidbody;
                    currCol = hitInfo.collider;

                    // While held, the object is kinematic and its collider is off, so it does not
                    // collide with the player or fall while following the hand.
                    currRB.isKinematic = true;
                    currCol.enabled = false;
                }
            }
        }

        // Throw whatever we are holding if there is anything
        if (inputManager.ThrowPressed())
        {
            // A throw with nothing held does nothing.
            if (currRB)
            {
                currRB.isKinematic = false;
                currCol.enabled = true;
                // The impulse is applied after physics is restored. The force is along the camera
                // view, so pitch sets the throw angle.
                currRB.AddForce(cam.transform.forward * throwForce, ForceMode.Impulse);

                currRB = null;
                currCol = null;
            }
        }
 
        if (currRB)
        {
            // Attach the thing we picked up to the hand object
            currRB.position = hand.position;
            currRB.rotation = hand.rotation;
        }

    }
}
