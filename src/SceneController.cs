/*
 * Loads nextLevel when the Player collides with this object, and offers scene loading and quitting
 * for UI buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{

    public string nextLevel;
    public void ChangeScene(string name){
        SceneManager.LoadScene(name);
        
    }
    public void ExitGame(){

        Application.Quit();
    }
    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.CompareTag("Player")) {
            SceneManager.LoadScene(nextLevel);
        }
    }
}
