/*
 * When a bullet hits the rope, the rope is destroyed and its box becomes pickable.
 */
using UnityEngine;

public class RopeController : MonoBehaviour
{
    public BoxController boxHooked;

        public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Bullet")) {
            boxHooked.hook = false; 
            Destroy(gameObject);
        }
    }
}
