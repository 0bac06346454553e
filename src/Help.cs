/*
 * Runs the first-run tutorial: a text window steps through HelpDialog on taps and is destroyed
 * once the "FirstTime" flag is set. Start picks the first line by control mode, 1 for gyroscope
 * and 0 for touch. A tap moves it to dialog 2; a tap on dialog 2 hides the window and unpauses.
 * StaticObject later calls NextDialog and sets GasTank when the first fuel tank appears, after
 * which the arrow follows that tank.
 */
using UnityEngine;

public class Help : MonoBehaviour {
    TextMesh Text;
    string[] HelpDialog;
    int Num;
    public Transform Arrow;
    public Transform Touch;
    public Transform Gyro;
    public Transform GasTank;
	// Use this for initialization
	void Start ()
	{
	    if (PlayerPrefs.GetInt("FirstTime", 0) == 1)
	    {
            // Destroy takes effect at the end of the frame, so the rest of Start still runs.
            Destroy(gameObject);
	    }
		Text = GetComponentInChildren<TextMesh>();
	    // The top-left corner of the screen in world coordinates; the arrow is placed relative to
	    // it.
	    Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		Arrow.transform.position = new Vector3(corner.x + 4.7f, corner.y - 5, -6.1f);
        Debug.Log(Arrow.transform.position);
	    Arrow.gameObject.SetActive(false);

        HelpDialog = new string[]
	    {
	        "\n\n\n\n\n\nTouch sides of the\nscreen to steer",
            "\n\n\n\n\nRotate your phone\nto steer",
            "\n\n\n\nRemember that your \ngas is limited!",
            "\n\n\n\nCatch gas tanks to\nrefill your supply"
	    };
	    if (Global_Controller.Gyroscope)
	    {
	        Num = 1;
	        Touch.gameObject.SetActive(false);
	    }
	    else
	    {
	        Num = 0;
	        Gyro.gameObject.SetActive(false);
	    }
            Text.text = HelpDialog[Num];
	    // Cleared so the arrow follows nothing until StaticObject assigns a tank.
	    GasTank = null;
	}

    [ContextMenu("Next Dialog")]
	public void NextDialog()
	{
		if (Touch != null)
			Touch.gameObject.SetActive(false);
		if (Gyro != null)
			Gyro.gameObject.SetActive(false);

		if (Arrow != null)
			Arrow.gameObject.SetActive(true);

		transform.position = new Vector3 (0, 0, -5);
		Game_Control.Paused = true;
        
	    // Sequence: touch 0 goes to 2, gyroscope 1 goes to 2, then 2 goes to 3, which is the cap.
	    if (Num == 0)
	        Num = 2;
	    else
	    {
	        if (Num < 3)
	            Num++;
	    }
        Text.text = HelpDialog[Num];
    }
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0))
	    {
            Debug.Log(Num);
            Game_Control.Paused = true;
	        // Taps on dialog 0 or 1 move to dialog 2 and keep the game paused; a tap on dialog 2
	        // or 3 moves the window off screen and unpauses, and only dialog 3 ends the tutorial.
	        if (Num < 2)
	        {
	            NextDialog();
	            Time.timeScale = 1;
	        }
	        else
	        {
	            transform.position = new Vector3(13, 0, 0);
	            Game_Control.Paused = false;
	            Time.timeScale = 1;
	            Debug.Log("Unpaused");
                if (Num >= 3)
	            {
	                PlayerPrefs.SetInt("FirstTime", 1);
	                Destroy(gameObject);
	            }
	        }

	    }
		if (GasTank != null)
		{
			// Keeps the arrow below and in front of the tank each frame.
			Arrow.transform.position =  GasTank.position + new Vector3(0,-2,-7);
		}
	}
}
