/*
 * Drives the main menu. Update slides it vertically among three screens chosen by _MenuState: Main
 * at y 0, Options at y 12, Single at y -12. Start wires button, scroller and switch events to
 * Global_Controller settings, and each change is written straight to PlayerPrefs. Escape quits
 * from Main and returns to Main from the other screens once their slide has finished.
 */
using UnityEngine;

public class Menu_Controller : MonoBehaviour
{
    /// <summary>
    /// Start copies Global_Controller.Menu_State into this when that is not Main, so a scene reload
    /// can open on another screen.
    /// </summary>
    MenuState _MenuState;
	public Button ButtonSinglePlayer;
	public Button ButtonOptions;
	public Button ButtonFacebook;
	public Button ButtonRate;
    public  Button[] BackButtons;
    public Button ButtonCheat;
    public Scroller MusicScroller;
    public Scroller SoundsScroller;
    public Switch VibrationsSwitch;
    public Switch ControlSwitch;
    /// <summary>
    /// Static flag that Button checks before taking clicks and that blocks Escape on the Single
    /// screen.
    /// </summary>
    public static bool Enabled = true;
    // Use this for initialization
    void Start ()
    {
		if (Global_Controller.Menu_State != MenuState.Main)
        {
            // Placed at y 12 for any non-Main state; Update then slides it to that state's target,
            // so Single travels from 12 down to -12.
            transform.position = new Vector3(0,12,0);
            _MenuState = Global_Controller.Menu_State;
        }
        ButtonSinglePlayer.onMouseClick += ButtonSinglePlayer_onMouseClick;
        ButtonOptions.onMouseClick += ButtonOptions_onMouseClick;
		ButtonRate.onMouseClick += ButtonRateOnMouseClick;
		ButtonFacebook.onMouseClick += ButtonFacebookOnMouseClick;
        MusicScroller.onValueChanged += MusicScroller_onValueChanged;
		// The scroller shows the stored volume times 100 and the handlers divide by 100, so 0.7
		// shows as 70; SetValue raises no event, so this does not write the value back.
		MusicScroller.SetValue (Global_Controller.MusicVolume * 100);
        SoundsScroller.onValueChanged += SoundsScroller_onValueChanged;
        SoundsScroller.onMouseUp += SoundsScroller_onMouseUp;
		SoundsScroller.SetValue (Global_Controller.SoundVolume * 100);
        VibrationsSwitch.onValueChanged += VibrationsSwitch_onValueChanged;
        // Setting Value directly raises no event; only a click on the switch does, so loading does
        // not re-save.
        VibrationsSwitch.Value = Global_Controller.Vibrations;
        ControlSwitch.onValueChanged += ControlSwitch_onValueChanged;
        ControlSwitch.Value = Global_Controller.Gyroscope;
		Global_Controller.Sounds.PlayMusic (2);
        foreach (Button b in BackButtons)
        {
            b.onMouseClick += BackButton_onMouseClick;
        }
    }

	/// <summary>
	/// Plays a sound through the effects source once the slider is released, at the volume just
	/// set.
	/// </summary>
	void SoundsScroller_onMouseUp ()
	{
		Global_Controller.Sounds.PlayCrash ();
	}

	void ButtonRateOnMouseClick()
	{
		AppsData.GoToAppRate (Games.goblin_racer);
	}

	void ButtonFacebookOnMouseClick()
	{
		AppsData.GoToLikeSite (Games.goblin_racer);
	}

	/// <summary>
	/// Any back button returns to Main, and Update slides the menu back to y 0.
	/// </summary>
	void BackButton_onMouseClick()
    {
        _MenuState = MenuState.Main;
    }

    void ControlSwitch_onValueChanged()
    {
        Global_Controller.Gyroscope = ControlSwitch.Value;
		PlayerPrefs.SetInt("Gyroscope", ControlSwitch.Value ? 1 : 0);
    }

    void VibrationsSwitch_onValueChanged()
    {
        Global_Controller.Vibrations = VibrationsSwitch.Value;
        PlayerPrefs.SetInt("Vibrations", VibrationsSwitch.Value ? 1 : 0);
    }

    void SoundsScroller_onValueChanged()
    {
		Global_Controller.SoundVolume = SoundsScroller.Value/100;
		PlayerPrefs.SetFloat("SoundVolume", SoundsScroller.Value / 100);
		Global_Controller.Sounds.SetSoundVolume(SoundsScroller.Value / 100);
    }

    void MusicScroller_onValueChanged()
    {
        Global_Controller.MusicVolume = MusicScroller.Value / 100;
        PlayerPrefs.SetFloat("MusicVolume", MusicScroller.Value / 100);
        Global_Controller.Sounds.SetMusicVolume(MusicScroller.Value / 100);
    }

    void ButtonOptions_onMouseClick()
    {
        // Options and Single open only from Main, so these clicks are ignored while another screen
        // is shown.
        if (_MenuState == MenuState.Main)
        {
            _MenuState = MenuState.Options;
        }
    }

    void ButtonSinglePlayer_onMouseClick()
    {
        if (_MenuState == MenuState.Main)
        {
            _MenuState = MenuState.Single;
        }
    }
	// Update is called once per frame
	void Update ()
	{
        switch(_MenuState)
        {
            case MenuState.Main:
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }
                if (Mathf.Abs(transform.position.y) > 0.01f)
                {
                    // Moves one eighth of the remaining offset each frame. From y 12 it moves -1.5
                    // to 10.5, then to about 9.19, easing toward 0, and snaps to zero once within
                    // 0.01.
                    transform.Translate(0, -transform.position.y / 8, 0);
                }
                else
                    transform.position = Vector3.zero;
                break;
            }
            case MenuState.Options:
            {
                if (transform.position.y < 11.99f)
                {
                    transform.Translate(0, (12 - transform.position.y) / 8, 0);
                }
                else
                {
                    transform.position = new Vector3(0,12,0);
                    // Escape is checked only after the slide has finished.
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        _MenuState = MenuState.Main;
                    }
                }
                break;
            }
            case MenuState.Single:
            {
                if (transform.position.y > -11.99f)
                {
                    transform.Translate(0, (-12 - transform.position.y) / 8, 0);
                }
                else
                {
                    transform.position = new Vector3(0, -12, 0);
                    if (Input.GetKeyDown(KeyCode.Escape) && Enabled)
                    {
                        _MenuState = MenuState.Main;
                    }
                }
                break;
            }
        }
        
	}
}
