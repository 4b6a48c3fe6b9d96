/*
 * Shows the bridge and removes its wall on ActiveLever, and reverses both on DesactiveLever,
 * without counting levers.
 */
using UnityEngine;

public class TemporalBridge : MonoBehaviour
{
    public MeshRenderer mesh;
    public GameObject wall;

    public bool openDoor;
    public void ActiveLever(){
        openDoor = true;
        mesh.enabled = true;
        wall.SetActive(false);
    }
    public void DesactiveLever(){
        openDoor = false;
        mesh.enabled = false;
        wall.SetActive(true);
    }
}
