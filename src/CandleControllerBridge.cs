/*
 * A candle that acts as one lever for a BridgeController: a Ghost holding Left Shift inside its
 * trigger lights it once and counts down the bridge's levers. Any collider leaving the trigger
 * undoes the count unless the bridge is already open.
 */
using UnityEngine;

public class CandleControllerBridge : MonoBehaviour
{
    [SerializeField] private bool isActive; 
    public BridgeController door;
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
