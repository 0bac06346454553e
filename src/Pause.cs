/*
 * Toggles pause from the pause button, Escape or the app losing focus. Play, Restart and Back
 * unpause first; Restart reloads the scene and Back loads the menu. PauseGame sets the shared
 * pause flags, audio, time scale and window position together. It does nothing once the run is
 * over.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

    public Button PauseButton;
    public Button BackButton;
    public Button RestartButton;
    public Button PlayButton;
    public Transform PauseWindowTransform;
    Transform _Pause, _Play;
    public static bool IsPaused;
    bool Paused;

    void Start () 
	{
		Paused = false;
        BackButton.onMouseClick += BackButton_onMouseClick;
        RestartButton.onMouseClick += RestartButton_onMouseClick;
		PlayButton.onMouseClick += PlayButton_onMouseClick;
        PauseButton.onMouseClick += PauseButton_onMouseClick;
        // Child 1 is the pause icon and child 0 is the play icon. Only one of them is active at a
        // time.
        _Pause = transform.GetChild(1);
        _Play = transform.GetChild(0);
    }

    void PlayButton_onMouseClick ()
    {
        PauseGame(false);       
    }

    void PauseButton_onMouseClick()
    {
        PauseGame(!Paused);
    }

    void RestartButton_onMouseClick()
    {
        PauseGame(false);
        Application.LoadLevel(Application.loadedLevel);
    }

    void BackButton_onMouseClick ()
    {
        PauseGame (false);
        Global_Controller.Menu_State = MenuState.Single;
        Application.LoadLevel ("Menu");
    }
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			PauseGame(!Paused);
		}
	}

    /// <summary>
    /// The game pauses when the app goes to the background and unpauses when it returns.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        PauseGame(paused);
    }

    public void PauseGame(bool on)
    {
        // After death the call is ignored, so the end-of-run flow in Game_Control keeps running.
        if (Game_Control.Alive)
        {
            IsPaused = on;
            Paused = on;
            AudioListener.pause = on;
            Game_Control.Paused = on;

            if (on)
            {
                // A tiny time scale rather than zero keeps time moving very slowly, while
                // Game_Control.Paused stops the game Updates.
                Time.timeScale = 0.000001f;
                PauseWindowTransform.position = new Vector3(0, 0, -5);
                _Pause.gameObject.SetActive(false);
                _Play.gameObject.SetActive(true);
            }
            else
            {
                Time.timeScale = 1;
                // Hiding the window moves it to x 13, outside the play area.
                PauseWindowTransform.position = new Vector3(13, 0, 0);
                _Pause.gameObject.SetActive(true);
                _Play.gameObject.SetActive(false);
            }
        }
    }
}
