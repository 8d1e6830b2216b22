/*
 * Owns the end of a level, pausing and scene loading. Lose_UI and Win_UI each show their canvas,
 * enable a post-processing volume and pick a random message. isLevelFinished lets only the first
 * of them act, so only one end screen appears. Escape or P pauses by setting timeScale to zero
 * unless the level is finished, and restart, menu and resume set timeScale back to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Button TryAgainButton; // Button referance

    public bool isLevelFinished;
    public bool playerDestroyed;
    public GameObject LoseCanvas;
    public GameObject WinCanvas;
    public GameObject PauseCanvas;
    public Volume volumeforLose;
    public Volume volumeforWin;

    public Text loseText;
    public Text winText;

    private List<string> LoseTexts = new List<string>() {
        "Try Again!",
        "Never Give Up!",
        "You can do that better!",
        "Try harder!"
    };

    private List<string> WinTexts = new List<string>() {
        "You are awesome!",
        "Congrats!",
        "You did it!",
        "I knew you can do it!",
        "Good Job"
    };

    void Start()
    {
        TryAgainButton.onClick.AddListener(RestartLevel); // restart your level
        LoseCanvas.SetActive(false);
        WinCanvas.SetActive(false);
        PauseCanvas.SetActive(false);
        volumeforLose.enabled = false;
        volumeforWin.enabled = false;
        isLevelFinished = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
        {
            if (isLevelFinished)
                return;

            PauseGame();
        }
    }
    public void Lose_UI()
    {
        if (isLevelFinished)
            return;

        isLevelFinished = true;
        LoseCanvas.SetActive(true);
        volumeforLose.enabled = true;
        // Random.Range with int arguments excludes the maximum, so with four texts the index is 0
        // to 3.
        loseText.text = LoseTexts[Random.Range(0, LoseTexts.Count)];
    }
    public void Win_UI()
    {

        if (isLevelFinished)
            return;

        isLevelFinished = true;
        WinCanvas.SetActive(true);
        volumeforWin.enabled = true;
        winText.text = WinTexts[Random.Range(0, WinTexts.Count)];
    }
    public void RestartLevel()
    {
        // timeScale is global and outlives a scene load, so it is reset first; otherwise a paused
        // value of 0 would carry into the reloaded scene.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void GoNextLevel()
    {
        var nextSceneIndex = SceneManager.GetActiveScene().buildIndex + 1;
        // On the last scene in the build settings nothing is loaded. With three scenes, index 2
        // gives 3, which is not below the count.
        if (SceneManager.sceneCountInBuildSettings > (nextSceneIndex))
            SceneManager.LoadScene(nextSceneIndex);
    }

    public void BackToMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        PauseCanvas.SetActive(true);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        PauseCanvas.SetActive(false);
    }
}
