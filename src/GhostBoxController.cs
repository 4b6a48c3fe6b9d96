/*
 * A box the Ghost can carry: E picks it up while the Ghost is in its trigger and no rope hooks it,
 * and Q drops it shifted by boxPosition from where it is. Input is read in Update, while following
 * stoppedTarget plus offsets happens in FixedUpdate.
 */
using UnityEngine;


public class GhostBoxController : MonoBehaviour
{
    public bool caught;
    private bool ghostHit;
    public bool hook;
    public Vector3 boxPosition;
    public GameObject rope;
    public Transform stoppedTarget;
    public Vector3 offsets;
    Collider trigger;
    public void Start()
    {
        trigger = GetComponentInChildren<Collider>();
        if (rope == null){
            hook = false;
        }else{
            hook = true;
        }
    }

    public void Update()
    {
        PutBox();
        CaughtBox();
    }

    private void FixedUpdate() {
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
            caught = false;
            // The drop is relative: the box lands at its current carried spot plus boxPosition,
            // not at a fixed target.
            transform.position = transform.position + boxPosition;
        }
    }
}
public void CaughtBox(){
    if (Input.GetKeyDown(KeyCode.E)){
        if(!caught && ghostHit && !hook){
            caught = true;
        }
    }
}
    
        public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Ghost")) {
              ghostHit = true;

        }
        
    }
    public void OnTriggerExit(Collider other) {
        if (other.CompareTag("Ghost")) {
              ghostHit = false;

        }
    }
}
