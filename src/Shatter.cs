/*
 * When a "Pickup"-layer object collides, spawns the shatter prefab in this object's place, pushes
 * the hitting body forward with an impulse equal to impact speed, and hides this object.
 */
using UnityEngine;

public class Shatter : MonoBehaviour
{
    public GameObject shatterPrefab;

    private void OnCollisionEnter(Collision collision){
        if(collision.gameObject.layer == LayerMask.NameToLayer("Pickup")){
            GameObject DestroyedVersion = Instantiate(shatterPrefab, transform.position, transform.rotation);
            // Width is fixed at 1 while height and depth are halved.
            DestroyedVersion.transform.localScale = new Vector3(1, transform.localScale.y * .5f, transform.localScale.z * .5f);

            collision.rigidbody.AddForce(collision.transform.forward * collision.relativeVelocity.magnitude,ForceMode.Impulse);
            gameObject.SetActive(false);
        }
    }
}
