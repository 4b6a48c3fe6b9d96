/*
 * A candle that holds a TemporalBridge open only while it is lit. A Ghost holding Left Shift in
 * its trigger lights it, which shows the bridge object and activates the TemporalBridge; the Ghost
 * leaving reverses both. The bridge object starts hidden in Start.
 */
using UnityEngine;

public class CendleTemporalBridge : MonoBehaviour
{
    [SerializeField] private bool isActive;
    public TemporalBridge door;
    public GameObject bridge;
    public void Start()
    {
        isActive = false;
        bridge.SetActive(false);
    }
    public void OnTriggerStay(Collider other) {
        if (other.CompareTag("Ghost")) {
            if(!isActive && Input.GetKey(KeyCode.LeftShift)){
                isActive = true;
                door.ActiveLever();
                bridge.SetActive(true);
            }
        }
    }
    public void OnTriggerExit(Collider other) {
        if (isActive && other.CompareTag("Ghost")) {
            door.DesactiveLever();
            isActive = false;
            bridge.SetActive(false);
        }
    }
}
