/*
 * Opens a fixed social-media page in the browser when the mouse is released over this object's
 * collider.
 */
using UnityEngine;

public class loadFacebook : MonoBehaviour {
	
	void OnMouseUp()
	{
        Application.OpenURL("https://www.facebook.com/ExampleStudio/?fref=ts");
    }
}
