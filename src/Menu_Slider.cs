using UnityEngine;

/// <summary>
/// This component has no behaviour; attaching it changes nothing.
/// </summary>
public class Menu_Slider : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
}
