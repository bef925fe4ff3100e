/*
 * Shifts any entering collider that has a CharacterController 32 units along negative z, keeping x
 * and y.
 */
using UnityEngine;

public class GreenTeleport : MonoBehaviour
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

        // For example, (3, 1, 40) becomes (3, 1, 8).
        other.transform.position = new Vector3(xPos, yPos, zPos - 32.0f);

        charControl.enabled = true;
    }
}
