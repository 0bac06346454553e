/*
 * Moves a pickup down the screen by a third of Game_Control.Speed each frame while the game is not
 * paused. Once it reaches y -15 it stops, and Available is set so Respawn can put it back at the
 * top. Only the Fuel type acts: the player's trigger heals 20 and parks the tank, and a physical
 * collision calls Respawn. On a first run, the first fuel tank to come into view advances the help
 * dialog and becomes its arrow target.
 */
using UnityEngine;

public class StaticObject : MonoBehaviour
{
	public ObjectType Type;
	public bool Available;
    private Vector3 StartPos;
    private bool first;
    // Use this for initialization
    void Start ()
    {
        Available = true;
	    first = PlayerPrefs.GetInt("FirstTime", 0) == 0;
	}

    public void Respawn()
    {
        if (Available)
        {
            // Random.Range(1, 7) gives 1 to 6, so x is one of six lanes from 4.43 down to -4.17 in
            // steps of 1.72, starting at y 25.
            transform.position = new Vector3(6.15f - 1.72f*Random.Range(1, 7), 25, 0.05f);
            // Further Respawn calls do nothing until the tank has dropped to y -15 and Update sets
            // Available again.
            Available = false;
        }
    }

    void OnTriggerEnter2D(Collider2D Col)
    {
        switch (Type)
        {
            case ObjectType.Fuel:
                if (Col.gameObject.tag == "Player")
                {
                    // At y -15 the next Update stops moving it and sets Available, because -15 is
                    // not above -15.
                    transform.position = new Vector3(0, -15, 0.05f);
                    Game_Control._Player.Heal(20);
                }
                break;
            case ObjectType.Cash:
                break;
            default:
                break;
        }
            
    }
    void OnCollisionEnter2D(Collision2D Col)
    {
        switch (Type)
        {
            case ObjectType.Fuel:
                // Has no effect unless the tank is Available.
                Respawn();
                break;
            case ObjectType.Cash:
                break;
            default:
                break;
        }

    }


	// Update is called once per frame
	void Update ()
	{
	    if (!Game_Control.Paused)
	    {
	        if (transform.position.y > -15)
	        {
	            transform.Translate(0, -Game_Control.Speed/3, 0);
	            if (first)
	            {
	                // Fires once the tank is between y 4.5 and -7 and a help window exists; the
	                // saved flag and cleared first keep it to a single time.
	                if (transform.position.y < 4.5f)
	                {
	                    if (transform.position.y > -7 && Global_Controller.Game_Controller.HelpWindow != null)
	                    {
	                        Global_Controller.Game_Controller.HelpWindow.NextDialog();
	                        Global_Controller.Game_Controller.HelpWindow.GasTank = this.transform;
                            PlayerPrefs.SetInt("FirstTime", 1);
                            first = false;
                        }
	                }
	            }
	        }
            else
            {
                Available = true;
            }
	    }
	}
}
