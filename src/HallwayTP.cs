/*
 * Moves a Player-layer collider 78 units along z, backward for side "Left" and forward for
 * "Right", with its CharacterController off during the move.
 */
using UnityEngine;

public class HallwayTP : MonoBehaviour
{
    public string side;

    void OnTriggerEnter(Collider other)
    {
        // Double check that this is only for the Player
        if (other.gameObject.layer == LayerMask.NameToLayer("Player")) {
            float otherX = other.transform.position.x;
            float otherY = other.transform.position.y;
            float otherZ = other.transform.position.z;

            CharacterController charControl = other.transform.gameObject.GetComponent<CharacterController>();
            // The CharacterController is taken from the Player-layer object without a null check.
            charControl.enabled = false;

            // The match is exact and case-sensitive; any other side value leaves the position
            // unchanged, though the controller is still toggled.
            if (side == "Left")
            {
                other.transform.position = new Vector3(otherX, otherY, otherZ - 78);
            }
            else if (side == "Right")
            {
                // For example, z of 10 becomes 88.
                other.transform.position = new Vector3(otherX, otherY, otherZ + 78);
            }
            charControl.enabled = true;
        }
    }
}
