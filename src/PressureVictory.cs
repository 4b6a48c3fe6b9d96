/*
 * Loads the scene named levelRestart the first time a Box enters its trigger; steppedOn stops
 * another Box entry from loading it again before the scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PressureVictory : MonoBehaviour
{
    [SerializeField] private bool steppedOn;
    public DoorControler door;
    public string levelRestart;
    private void Start()
    {
        steppedOn = false;
    }
    

    void Update()
    {
        
    }

    public void ChangeScene(string name){
        SceneManager.LoadScene(name);
        
    }
  public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Box")) {
            if(!steppedOn){
                steppedOn = true;
                ChangeScene(levelRestart);
            }
        }
    }
}
