/*
 * Teleports any entering collider that has a CharacterController by turning its position a quarter
 * turn about the vertical axis through the world origin. It then turns the assigned player object
 * by -90 degrees to match.
 */
using UnityEngine;

public class BlueRoomTP : MonoBehaviour
{
    public GameObject player;
    
    private void OnTriggerEnter(Collider other)
    {
        float otherX = other.transform.position.x;
        float otherY = other.transform.position.y;
        float otherZ = other.transform.position.z;

        CharacterController charControl = other.transform.gameObject.GetComponent<CharacterController>();
        // Colliders without a CharacterController are ignored.
        if (charControl == null)
        {
            return;
        }
        charControl.enabled = false;

        // Maps (x, y, z) to (-z, y, x), so (10, 1, 4) becomes (-4, 1, 10), with height kept.
        other.transform.position = new Vector3(otherZ * -1, otherY, otherX);
        player.transform.Rotate(Vector3.up * -90);

        charControl.enabled = true;
    }
}
