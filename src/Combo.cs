/*
 * Shows "combo N" as text and restarts the Combo animation. Show relies on Start having cached the
 * text and Animator components.
 */
using UnityEngine;

public class Combo : MonoBehaviour 
{
	Animator Anim;
	TypogenicText Text;
	void Start()
	{
		Text = GetComponent<TypogenicText>();
		Anim = GetComponent<Animator>();
	}

	public void Show(int combo)
	{
		Text.Text = "combo " + combo.ToString();
		Text.RebuildMesh();
		Anim.SetTrigger("Combo");
		Anim.playbackTime = 0.0f;
	}
}
