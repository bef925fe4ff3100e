/*
 * Teleports any entering collider that has a CharacterController by a quarter turn about the
 * vertical axis plus a 16-unit height change, chosen by tpPoint. It also turns the assigned player
 * object to match. Cyan and Blue undo each other, as do Yellow and Pink.
 */
using UnityEngine;

public class SixRoomTP : MonoBehaviour
{
    public string tpPoint;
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

        // An unmatched tpPoint leaves the position unchanged, but the controller is still toggled.
        switch (tpPoint)
        {
            case "Cyan":
                // For example, (10, 0, 4) becomes (4, 16, -10); Blue then maps it back to (10, 0,
                // 4).
                other.transform.position = new Vector3(otherZ, otherY + 16f, otherX * -1);
                player.transform.Rotate(Vector3.up * 90);
                break;
            case "Yellow":
                // For example, (10, 0, 4) becomes (-4, 16, 10); Pink maps it back.
                other.transform.position = new Vector3(otherZ * -1, otherY + 16f, otherX);
                player.transform.Rotate(Vector3.up * -90);
                break;
            case "Blue":
                // Uses the Yellow layout, going down 16 units instead of up.
                other.transform.position = new Vector3(otherZ * -1, otherY - 16f, otherX);
                player.transform.Rotate(Vector3.up * -90);
                break;
            case "Pink":
                // Uses the Cyan layout, going down 16 units instead of up.
                other.transform.position = new Vector3(otherZ, otherY - 16f, otherX * -1);
                player.transform.Rotate(Vector3.up * 90);
                break;
        }

        charControl.enabled = true;
    }
}
