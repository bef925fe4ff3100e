/*
 * Shifts any entering collider that has a CharacterController 32 units along positive x, keeping y
 * and z.
 */
using UnityEngine;

public class YellowTeleport : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        float xPos = other.transform.position.x;
        float yPos = other.transform.position.y;
        float zPos = other.transform.position.z;

        CharacterController charControl = other.transform.gameObject.GetComponent<CharacterController>();
        if (charControl == null)
        {
            return;
        }
        // The controller is off during the position write and back on right after it.
        charControl.enabled = false;

        // For example, (-20, 1, 5) becomes (12, 1, 5).
        other.transform.position = new Vector3(xPos + 32.0f, yPos, zPos);

        charControl.enabled = true;
    }
}
