/*
 * A candle that acts as one lever for a DoorControler: while a Ghost is in its trigger and Left
 * Shift is held, it lights once and counts down the door's levers. Any collider leaving the
 * trigger undoes the count unless the door is already open.
 */
using UnityEngine;

public class CandleController : MonoBehaviour
{
    [SerializeField] private bool isActive; 
    public DoorControler door;
    public void Start()
    {
        isActive = false;
    }
    public void OnTriggerStay(Collider other) {
        if (other.CompareTag("Ghost")) {
            if(!isActive && Input.GetKey(KeyCode.LeftShift)){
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
