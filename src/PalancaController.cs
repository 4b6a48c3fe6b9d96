/*
 * A lever the Player pulls by holding E inside its trigger, which counts once toward the
 * DoorControler. Any collider leaving the trigger undoes the count unless the door is already
 * open.
 */
using UnityEngine;

public class PalancaController : MonoBehaviour
{
    [SerializeField] private bool isActive; 
    public DoorControler door;
    public void Start()
    {
        isActive = false;
    }
    public void OnTriggerStay(Collider other) {
        if (other.CompareTag("Player")) {
            if(!isActive && Input.GetKey(KeyCode.E)){
                isActive = true;
                door.ActiveLever();
            }
        }
    }
    public void OnTriggerExit(Collider other) {
        if(!door.openDoor && isActive){
            door.DesactiveLever();
            isActive = false;
        }
    }
}
