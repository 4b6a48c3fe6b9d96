/*
 * A plate that counts as one door lever while a Box rests on it. A Box staying in the trigger
 * activates it once, and a Box leaving releases it, even after the door has opened.
 */
using UnityEngine;

public class PressurePlate : MonoBehaviour
{
    [SerializeField] private bool steppedOn;
    public DoorControler door;
    // Start is called before the first frame update
    public void Start()
    {
        steppedOn = false;
    }

    public void OnTriggerStay(Collider other) {
        if (other.CompareTag("Box")) {
            if(!steppedOn){
                steppedOn = true;
                door.ActiveLever();
            }
        }
    }
    public void OnTriggerExit(Collider other) {
        if (other.CompareTag("Box")) {
            if(steppedOn){
                steppedOn = false;
                door.DesactiveLever();
            }
        }
    }
}
