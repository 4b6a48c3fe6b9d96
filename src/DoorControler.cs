/*
 * Counts the levers still needed, two by default; when ActiveLever brings the count to zero, the
 * door sets openDoor and deactivates its own GameObject.
 */
using UnityEngine;

public class DoorControler : MonoBehaviour
{
    public int numberLevers = 2;
    public bool openDoor;
    public void OpenDoor(){
        if(numberLevers == 0){
            openDoor = true;
            gameObject.SetActive(false);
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
