/*
 * Manages a panel with a like action and a rate action, and pays a cash reward once both are done.
 * Start wires the button to open the window, then hides whatever SomethingFor already reports as
 * done. OpenRate and OpenLike forward to SomethingFor with the game, hide their own button, then
 * check whether both are complete. If both are, cashValue times Global_Controller.M is added to
 * cash, saved to PlayerPrefs, and the whole panel is hidden.
 */
using UnityEngine;

public class SomethingForController : MonoBehaviour {

	public int cashValue = 0;
	public Games game;

	public Button SomethingForButton;
	public GameObject RateButtonGameObject;
	public GameObject LikeButtonGameObject;
	public GameObject SomethingForWindow;
	public GameObject SomethingForCollider;

	// Use this for initialization
	void Start () {
	
		SomethingForButton.onMouseClick += OpenSomethingForWindow;

		CheckButtons();
	}

	void OpenSomethingForWindow()
	{
		SomethingForWindow.SetActive(true);
		SomethingForCollider.SetActive(true);
	}

	void CheckButtons()
	{
		if(SomethingFor.IsLiked())
		{
			HideLikeButton();
		}

		if(SomethingFor.IsRated())
		{
			HideRateButton();
		}

		if(SomethingFor.IsLiked()==true && SomethingFor.IsRated()==true)
		{
			HideSomethingForButton();
			HideSomethingForWindow();
		}
	}

	void HideSomethingForButton()
	{
		SomethingForButton.gameObject.SetActive(false);
	}

	public void HideSomethingForWindow()
	{
		SomethingForWindow.SetActive(false);
		SomethingForCollider.SetActive(false);
	}
	
	public void OpenRate()
	{
		SomethingFor.OpenRate(game);

		HideRateButton();
		CheckIfAllRated();
	}

	void CheckIfAllRated()
	{
		if(SomethingFor.IsRated() && SomethingFor.IsLiked())
		{
			// The reward is scaled by M, so a cashValue of 100 with M of 2 adds 200; saving at
			// once keeps it across restarts.
			Global_Controller.Cash += (cashValue * Global_Controller.M);

			PlayerPrefs.SetFloat("Cash", Global_Controller.Cash);
			PlayerPrefs.Save();

			CheckButtons();
			HideSomethingForWindow();
		}
	}

	void HideRateButton()
	{
		RateButtonGameObject.SetActive(false);
	}

	public void OpenLike()
	{
		SomethingFor.OpenLike(game);
		
		HideLikeButton();
		CheckIfAllRated();
	}

	void HideLikeButton()
	{
		LikeButtonGameObject.SetActive(false);
	}
}
