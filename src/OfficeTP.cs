/*
 * Moves a Player-layer collider between rooms by a quarter turn plus an offset, chosen by the side
 * string. It also turns the assigned player object to match the new facing. GreenYellow and
 * YellowGreen undo each other. CyanBlue uses the GreenYellow layout one floor down.
 */
using UnityEngine;

public class OfficeTP : MonoBehaviour
{
    public string side;
    public GameObject player;

    void OnTriggerEnter(Collider other)
    {
        // Double check that this called for the player
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            float otherX = other.transform.position.x;
            float otherY = other.transform.position.y;
            float otherZ = other.transform.position.z;

            CharacterController charControl = other.transform.gameObject.GetComponent<CharacterController>();
            charControl.enabled = false;

            // A side with no matching case leaves the position and the player's rotation
            // unchanged.
            switch (side)
            {
                case "BlueGreen":
                    // For example, (10, 0, 20) becomes (-38, 0, -56): x takes z - 58 and z takes
                    // -x - 46.
                    other.transform.position = new Vector3(otherZ - 58, otherY, otherX * -1 - 46);
                    player.transform.Rotate(Vector3.up * 90);
                    break;
                case "GreenYellow":
                    // (-38, 0, -56) becomes (10, 12, 20); applying YellowGreen then returns it to
                    // (-38, 0, -56).
                    other.transform.position = new Vector3(otherZ * -1 - 46, otherY + 12, otherX + 58);
                    player.transform.Rotate(Vector3.up * -90);
                    break;
                case "YellowGreen":
                    // Same mapping as BlueGreen, but it drops 12 units, reversing the climb in
                    // GreenYellow.
                    other.transform.position = new Vector3(otherZ - 58, otherY - 12, otherX * -1 - 46);
                    player.transform.Rotate(Vector3.up * 90);
                    break;
                case "CyanBlue":
                    // Same mapping as GreenYellow, but it drops 12 units instead of climbing.
                    other.transform.position = new Vector3(otherZ * -1 - 46, otherY - 12, otherX + 58);
                    player.transform.Rotate(Vector3.up * -90);
                    break;
            }
            charControl.enabled = true;
        }
    }
}
