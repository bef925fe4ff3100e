/*
 * Teleports a player-layer object entering this trigger 24 units down from a "Top" trigger or 24
 * units up from a "Bottom" trigger, keeping x and z.
 */
using UnityEngine;

public class StairwellTP : MonoBehaviour
{
    public string side;

    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.layer == LayerMask.NameToLayer("Player")){
            float x = other.transform.position.x;
            float y = other.transform.position.y;
            float z = other.transform.position.z;

            CharacterController characterController = other.transform.gameObject.GetComponent<CharacterController>();
            // The controller is disabled around the move because an enabled CharacterController
            // can overwrite a direct position change.
            characterController.enabled = false;
            // Any other side value leaves the position unchanged.
            switch(side){
                case "Top":
                other.transform.position = new Vector3(x, y - 24, z);
                break;
                case "Bottom":
                other.transform.position = new Vector3(x, y + 24, z);
                break;
            }
            characterController.enabled = true;
        }
    }
}
