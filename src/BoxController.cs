/*
 * Lets the player carry a box: E picks it up while the player is inside its trigger and no rope
 * holds it, and Q drops it at dropTarget. Each frame Update checks for a drop, then a pickup, then
 * moves a carried box to stoppedTarget plus offsets. The trigger callbacks keep playerHit in step
 * with whether the player is present.
 */
using UnityEngine;

public class BoxController : MonoBehaviour
{
    public bool caught;
    private bool playerHit;
    public bool hook;
    public GameObject rope;
    public Transform stoppedTarget;
    public Vector3 offsets;
    public Transform dropTarget;
    Collider trigger;
    public void Start()
    {
        trigger = GetComponentInChildren<Collider>();
        // hook starts true only when a rope is assigned; RopeController clears it, and that is
        // what lets CaughtBox pick the box up.
        if (rope == null){
            hook = false;
        }else{
            hook = true;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        PutBox();
        CaughtBox();
        Follow();
    }


public void Follow(){
    if (caught){
        transform.position = stoppedTarget.position + offsets;
    }
}
public void PutBox(){
    if (Input.GetKeyDown(KeyCode.Q)){
        if(caught){
            Debug.Log("Soltado");
            caught = false;
            transform.position = dropTarget.position;
        }
    }
}
public void CaughtBox(){
    if (Input.GetKeyDown(KeyCode.E)){
        if(!caught && playerHit && !hook){
            Debug.Log("Cogido");
            caught = true;
        }
    }
}
    
        public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
              playerHit = true;

        }
        
    }
    public void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
              playerHit = false;

        }
    }
}
