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
		// A click needs the press to have started here. Leaving the collider or releasing clears
		// Pressed, so a later press must count again.
		if (onMouseClick != null && GUIUtility.hotControl == 0 && Menu_Controller.Enabled && Pressed)
		{
			Global_Controller.Sounds.PlayButton();
			onMouseClick();
		}
		Pressed = false;
	}

	void OnMouseExit()
	{
	    Pressed = false;
	}
}
