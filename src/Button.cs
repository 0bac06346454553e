using UnityEngine;

public class Button : MonoBehaviour
{
    public delegate void OnMouseClick();
    public event OnMouseClick onMouseClick;
    private bool Pressed;
    // Use this for initialization
	void Start ()
	{
	}
    
	/// <summary>
	/// Press only counts when no IMGUI control holds the mouse and the menu is enabled.
	/// </summary>
	void OnMouseDown () {
        if (GUIUtility.hotControl == 0 && Menu_Controller.Enabled)
        {
			Debug.Log (this);
            Pressed = true;
        }
	}

	void OnMouseUp()
	{
		// A click needs the press to have started here. Leaving the collider clears Pressed and
		// cancels the click.
		if (onMouseClick != null && GUIUtility.hotControl == 0 && Menu_Controller.Enabled && Pressed)
		{
			Global_Controller.Sounds.PlayButton();
			onMouseClick();
		}
	}

	void OnMouseExit()
	{
	    Pressed = false;
	}
}
