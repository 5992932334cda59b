/*
 * Pauses by setting the global time scale to 0 and showing the pause window, and resumes by
 * setting it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenuWindow;

    void Awake()
    {
        // Time.timeScale survives scene loads, so leaving a paused race would otherwise start the
        // next scene frozen.
        Time.timeScale = 1;
        if (pauseMenuWindow.activeSelf)
        {
            pauseMenuWindow.SetActive(false);
        }
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        pauseMenuWindow.SetActive(true);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        pauseMenuWindow.SetActive(false);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene("Race");
    }
}
