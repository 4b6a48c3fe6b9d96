/*
 * Toggles a pause state with Escape, freezing the time scale, swapping the HUD for the pause menu
 * and disabling the player's movement script while paused. GamePaused is static, so it outlives a
 * scene load; MainMenu and Restart reset it and the time scale so the next scene does not start
 * frozen. The menu buttons switch between the pause and sound panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    public static bool GamePaused;
    public GameObject SoundOptionsMenu;
    public PlayerMovement playerController;
    public GameObject HUD;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){

            if(GamePaused){
                Resume();
            }else{
                Pause();
            }
        }
        // Every frame the movement script's enabled flag is set from GamePaused, so it follows
        // whichever path changed the flag.
        if(GamePaused){
            playerController.enabled = false;
        }
        if(!GamePaused){
            playerController.enabled = true;
        }
    }
    public void Resume(){
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
        SoundOptionsMenu.SetActive(false);
        HUD.SetActive(true);
        GamePaused = false;
    }
    public void Pause(){
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        HUD.SetActive(false);
        GamePaused = true;
    }
    public void QuitGame(){
        Application.Quit();
    }
    public void MainMenu(){
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1f;
        GamePaused = false;
    }
    public void Restart(){
        GamePaused = false;
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    public void SoundOptions(){
        pauseMenu.SetActive(false);
        SoundOptionsMenu.SetActive(true);
    }
    public void BackToOptions(){
        pauseMenu.SetActive(true);
        SoundOptionsMenu.SetActive(false);
    }
}
