/*
 * Reloads the scene named levelRestart as soon as the Player collides with the spikes' collider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpikesRestart : MonoBehaviour
{
    public string levelRestart;
    public void ChangeScene(string name){
        SceneManager.LoadScene(name);
        
    }
    
    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.CompareTag("Player")) {
            ChangeScene(levelRestart);
        }
    }
}
