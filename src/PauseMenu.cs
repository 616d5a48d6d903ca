/*
 * Escape toggles pause. Pausing sets timeScale to 0, which stops physics steps and deltaTime-based
 * timers, and shows the menu; resuming reverses both. Return loads build index 0 and sets
 * timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public bool gamePaused;
    public GameObject pauseMenu;

    void Start() {

    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(gamePaused) {
                Resume();
            } else {
                Pause();
            }
        }
    }
    public void Pause() {
        gamePaused = true;
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
    }
    public void Resume() {
        gamePaused = false;
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
    }
    public void Return() {
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
}
