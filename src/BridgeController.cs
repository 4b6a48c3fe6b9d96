/*
 * Counts the levers still to pull; when ActiveLever brings the count to zero, it shows the bridge
 * mesh, enables its collider, hides the blocking wall and sets openDoor.
 */
using UnityEngine;

public class BridgeController : MonoBehaviour
{
    public int numberLevers = 1;
    public MeshRenderer mesh;
    public GameObject wall;
    public Collider gridCollider;

    public bool openDoor;
    public void OpenDoor(){
        if(numberLevers == 0){
            gridCollider.enabled = true;
            openDoor = true;
            mesh.enabled = true;
            wall.SetActive(false);
        }
    }
    public void ActiveLever(){
        numberLevers--;
        OpenDoor();
    }
    public void DesactiveLever(){
        numberLevers++;
    }
}
