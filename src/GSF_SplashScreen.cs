/*
 * Resets time scale, frame rate, screen sleep and audio pause, loads saved progress if the game is
 * not yet initialized, then waits WaitTime seconds and loads the scene named by NextScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GSF_SplashScreen : MonoBehaviour
{
    [Header("Scene Selection")]
    public Scenes NextScene;

    [Header("Scene Settings")]
    public float WaitTime;

	// Use this for initialization
	void Start ()
    {
        Time.timeScale = 1f;
        Application.targetFrameRate = 300;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AudioListener.pause = false;

        // The flag keeps a second visit to this scene from replacing SaveData.Instance and
        // reloading progress.
        if(!GameManager.Instance.Initialized)
        {
            InitializeGame();
        }

        StartCoroutine(StartGame());
	}

    void InitializeGame()
    {
        SaveData.Instance = new SaveData();       
        GSF_SaveLoad.LoadProgress();
        GameManager.Instance.Initialized = true;
    }
	
    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(WaitTime);

        // The enum member's name must match a scene name in the build settings.
        SceneManager.LoadScene(NextScene.ToString());
    }

}
