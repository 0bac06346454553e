/*
 * Pins itself to the camera's top-left corner and shows points, distance, a speed needle, a
 * fuel/damage needle and a low-level light. SetValues only stores static values and sets a dirty
 * flag. Redraw then runs in Update, and only while the game is unpaused.
 */
using UnityEngine;

public class Dashboard : MonoBehaviour 
{
	static float Speed;
	static float MaxSpeed;
	static float Distance;
	static float Points;
	static float Damage;
	static float MaxDamage;
	/// <summary>
	/// This dirty flag makes Redraw run only after SetValues has been called since the last redraw.
	/// Game_Control calls SetValues every unpaused frame.
	/// </summary>
	static bool Changed;

    Transform[] Objects;
	TextMesh[] Texts;
	
	// Use this for initialization
	void Start () 
	{
		Objects = GetComponentsInChildren<Transform>();
		Texts = GetComponentsInChildren<TextMesh>();
		Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0));
		transform.position = new Vector3(corner.x, corner.y, -9);
		Changed = false;
	}

	public static void SetValues(float sp, float ms, float di, float po, float da, float md)
	{
		Speed = sp;
		MaxSpeed = ms;
		Distance = di;
		Points = po;
		Damage = da;
		MaxDamage = md;
		Changed = true;
    }

	void Redraw ()
	{
        // Values arrive already multiplied by Global_Controller.M, so dividing restores the base
        // units before rounding.
        Texts[0].text = Mathf.Round(Points / Global_Controller.M).ToString();
		Texts[1].text = Mathf.Round(Distance / Global_Controller.M).ToString();

        // The needle turns 0° at standstill and -270° at MaxSpeed. Half speed gives -135°.
        Objects[3].rotation = Quaternion.Euler(new Vector3(0, 0, -270*Speed/MaxSpeed));
		// The needle sweeps from -70° when empty to +30° when full.
		Objects[4].rotation = Quaternion.Euler(new Vector3(0, 0, 100*Damage/MaxDamage - 70));
				
		// The light shows while the value is under 20% of its maximum, e.g. under 13 of 65.
		if(Damage < 0.2f*MaxDamage)
		{
			Objects[7].gameObject.SetActive(true);
		}
		else
		{
			Objects[7].gameObject.SetActive(false);
		}
		Changed = false;
	}

	void Update()
	{
		if(Changed && !Game_Control.Paused)
		{
            Redraw();
        }
    }
}
