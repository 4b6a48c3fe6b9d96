/*
 * Destroys the bullet as soon as its trigger touches a wall, the player or a rope.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Wall") || other.CompareTag("Player") || other.CompareTag("Rope")) {
                Destroy(gameObject);
        }
    }
}
