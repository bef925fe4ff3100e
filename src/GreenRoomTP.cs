/*
 * Teleports any entering collider that has a CharacterController by a quarter turn about the
 * vertical axis through the origin. It then turns the assigned player object by +90 degrees,
 * mirroring BlueRoomTP.
 */
using UnityEngine;

public class GreenRoomTP : MonoBehaviour
{
    public GameObject player;

    private void OnTriggerEnter(Collider other)
    {
        float otherX = other.transform.position.x;
        float otherY = other.transform.position.y;
        float otherZ = other.transform.position.z;

        CharacterController charControl = other.transform.gameObject.GetComponent<CharacterController>();
        if (charControl == null)
        {
            return;
        }
        charControl.enabled = false;

        // Maps (x, y, z) to (z, y, -x), so (10, 1, 4) becomes (4, 1, -10).
        other.transform.position = new Vector3(otherZ, otherY, otherX * -1);
        player.transform.Rotate(Vector3.up * 90);

        charControl.enabled = true;
    }
}
