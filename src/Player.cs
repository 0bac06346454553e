/*
 * Controls the player's car. Each unpaused frame, Update steers from the gyroscope, touch or
 * keyboard, burns fuel and awards time-based bonuses. It also keeps the car still on screen while
 * the world scrolls past. Collisions with cars push both cars apart, slow the road and can end the
 * run. Game_Control sets MaxFuel, Agility and MaxSpeed right after instantiating the car and reads
 * GetDurability for the dashboard. Player sets Alive true in Start and false on a fatal crash, on
 * leaving the road or on running dry.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	public float MaxSpeed;
    public float MaxFuel;
    public float Agility;
	/// <summary>
	/// Seconds since the last car collision. This drives the no-collision bonus.
	/// </summary>
	public float NoCollision = 0;
	/// <summary>
	/// Seconds spent continuously left of x -3.7, the opposing lanes.
	/// </summary>
	public float Against = 0;
	public float CurrentFuel;
	/// <summary>
	/// Rebuilt every frame as bit flags: 1 left, 2 right, 4 up, 8 down.
	/// </summary>
	int Movement;
	/// <summary>
	/// Seconds left during which steering is disabled and skid trails show, after a collision.
	/// </summary>
	float outOfControl;
	Animator _Animator;
	AudioSource Engine;
	ParticleSystem PS;
	Vector3 curAc;
	TrailRenderer[] _TR;
    bool disableParticles;

	// Use this for initialization
	void Start () 
	{
        disableParticles = true;
		_Animator = GetComponent<Animator>();
		_TR = GetComponentsInChildren<TrailRenderer>();
		Game_Control.Alive = true;
		Engine = GetComponents<AudioSource>()[0];
		Engine.volume = Global_Controller.SoundVolume;
		PS = GetComponentInChildren<ParticleSystem>();
        CurrentFuel = MaxFuel;
        NoCollision = 0;
		Against = 0;
		curAc = Vector3.zero;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		Car _Bot = coll.transform.GetComponent<Car>();
		// Only objects tagged Car are handled, and _Bot is then used as their Car component.
		if(coll.gameObject.tag == "Car")
		{
			Vector2 vel = transform.position*Game_Control.Speed - coll.transform.position*_Bot.Speed;
			
			GetComponent<Rigidbody2D>().AddForce(vel, ForceMode2D.Impulse);
			coll.rigidbody.AddForce(-vel, ForceMode2D.Impulse);
			outOfControl = 0.4f;

            // A hit slows the road by 4×deltaTime, but not below 0.2; it is left unchanged if it
            // would drop under that.
            float slowSpeed = Time.deltaTime * 4;

            if (Game_Control.Speed - slowSpeed > 0.2f)
            {
                Game_Control.Speed -= slowSpeed;
            }
			// A crash ends the run only if the speed gap is over 0.3 and the cars are less than 1
			// unit apart in x, which makes it a near head-on hit.
			if (Game_Control.Alive && Mathf.Abs (Game_Control.Speed-_Bot.Speed) > 0.3f)
            {
                if (Mathf.Abs(transform.position.x - coll.transform.position.x) < 1)
                {
                    Game_Control.Alive = false;
                    Global_Controller.Game_Controller.Explode(transform.position);
                    Global_Controller.Sounds.transform.GetComponent<AudioSource>().PlayOneShot(Global_Controller.Sounds.Crash);
                }
			}
			// Only the first player hit on a given car scores 100. The mark then lets that car
			// earn chain points in Car.
			if(!_Bot.hitByPlayer)
			{
				Game_Control.AddPoints(100);
				_Bot.hitByPlayer = true;
			}
			// Resets the no-collision timer and clears the shared flag, so Game_Control can bank
			// the pool that was building up.
			NoCollision = 0;
			Game_Control.NoCollision = false;
			if(Global_Controller.Vibrations)
			{
				Handheld.Vibrate();
            }
        }
	}

    /// <summary>
    /// Fuel doubles as durability; Dashboard draws it on the damage needle against MaxFuel.
    /// </summary>
    public float GetDurability()
    {
        return CurrentFuel;
    }

    public void Heal(float val)
    {
        // val is a percentage of MaxFuel. With MaxFuel 65, Heal(20) restores 13, capped at
        // MaxFuel.
        val = (this.MaxFuel / 100) * val;
        Debug.Log("Maxfuel/10=" + (this.MaxFuel / 10));
        Debug.Log("Heal value: " + val);
        Debug.Log("Val1: " + this.CurrentFuel);

        if(this.CurrentFuel + val > MaxFuel)
        {
            this.CurrentFuel = MaxFuel;
        }
        else
        {
            this.CurrentFuel += val;
        }
        Debug.Log("Val2:" + this.CurrentFuel);

        Global_Controller.Sounds.PlayBulp();
    }

	// Update is called once per frame
    void Update()
    {
        if (!Game_Control.Paused)
        {
            PS.startSpeed = Game_Control.Speed * 12;
            if (transform.position.x < -3.7f)
            {
                Against += Time.deltaTime;
            }
            else
            {
                Against = 0;
                Game_Control.Against = false;
            }
            // After 2 s in the opposing lanes, the elapsed seconds are added every frame, so the
            // award grows the longer the player stays there.
            if (Against > 2)
            {
                Game_Control.AddPoints(Against, 3);
                Game_Control.Against = true;
            }
            NoCollision += Time.deltaTime;
            // After 10 s without a hit, each frame adds NoCollision/5, e.g. 2 per frame at 10 s,
            // times M.
            if (NoCollision > 10 && Game_Control.Alive)
            {
                Game_Control.AddPoints(NoCollision / 5, 2);
                Game_Control.NoCollision = true;
            }
            // The modulo makes pitch rise and drop back every 0.22 of speed, like gear changes. At
            // Speed 0.3 with MaxSpeed 0.5, pitch is 1.2×0.28/0.5 ≈ 0.67.
            Engine.pitch = 1.2f * ((0.2f + Game_Control.Speed % 0.22f) / Game_Control.MaxSpeed);
            Movement = 0;
            if (outOfControl > 0)
            {
                outOfControl -= Time.deltaTime;
                foreach (TrailRenderer tr in _TR)
                {
                    tr.enabled = true;
                }
            }
            else
            {
                if (Game_Control.Alive)
                {
                    // The step grows with speed. Agility 5 at half speed and 60 fps moves about
                    // 0.042 units per frame.
                    float step = Agility * (Game_Control.Speed / Game_Control.MaxSpeed) * Time.deltaTime;
                    foreach (TrailRenderer tr in _TR)
                    {
                        tr.enabled = false;
                    }
                    outOfControl = 0;
                    if (transform.rotation.z != 0)
                    {
                        transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.rotation.eulerAngles, Vector3.zero, Time.deltaTime, 0));
                    }

                    if (Global_Controller.Gyroscope)
                    {
                        // Tilt moves the car only if the predicted x stays within -4.3…4.5. The
                        // move is tilt×2, clamped to ±1, times step.
                        float NewX = transform.position.x + Input.acceleration.x;
                        curAc = Input.acceleration;

                        if (NewX > -4.3f && NewX < 4.5f)
                        {
                            transform.Translate(Mathf.Clamp(curAc.x * 2, -1, 1) * step, 0, 0);

                            if (Input.acceleration.x > 0.2f)
                            {
                                _Animator.SetBool("TurnRight", true);
                                _Animator.SetBool("TurnLeft", false);
                            }
                            else if (Input.acceleration.x < -0.2f)
                            {
                                _Animator.SetBool("TurnLeft", true);
                                _Animator.SetBool("TurnRight", false);
                            }
                            else
                            {
                                _Animator.SetBool("TurnLeft", false);
                                _Animator.SetBool("TurnRight", false);
                            }
                        }

                        // Vertical tilt is measured against the stored calibration. The car moves
                        // down only above y -8.8 and up only below 0.
                        if ((transform.position.y > -8.8f && Input.acceleration.y - Global_Controller.Calibration.y < 0)
                            || (transform.position.y < 0 && Input.acceleration.y - Global_Controller.Calibration.y > 0))
                        {
                            transform.Translate(0, Mathf.Clamp((curAc.y - Global_Controller.Calibration.y) * 1.5f, -2, 2) * 2 * step, 0);
                        }
                    }
                    else
                    {
                        if (Input.GetMouseButton(0))
                        {
                            // Touch steers toward the pressed point, with a 0.4-unit dead zone on
                            // each axis.
                            Vector3 Pos = (Camera.main.ScreenToWorldPoint(Input.mousePosition)
                                    - transform.position);
                            if (Pos.x < -0.4f)
                            {
                                Movement += 1;
                            }
                            else if (Pos.x > 0.4f)
                            {
                                Movement += 2;
                            }
                            if (Pos.y > 0.4f)
                            {
                                Movement += 4;
                            }
                            else if (Pos.y < -0.4f)
                            {
                                Movement += 8;
                            }

                        }

                        // Keys are OR'd in, so holding a key and touching in the same direction
                        // still sets a single bit.
                        if (Input.GetKey(KeyCode.A))
                        {
                            Movement |= 1;
                        }
                        else if (Input.GetKey(KeyCode.D))
                        {
                            Movement |= 2;
                        }

                        if (Input.GetKey(KeyCode.W))
                        {
                            Movement |= 4;
                        }
                        else if (Input.GetKey(KeyCode.S))
                        {
                            Movement |= 8;
                        }
                    }

                    // Left wins over right and up wins over down when both are set. Horizontal
                    // limits are x -6 and 6.4, vertical limits are y -10 and 0.
                    if ((Movement & 1) == 1)
                    {
                        if (transform.position.x > -6)
                        {
                            transform.Translate(-step, 0, 0);
                            _Animator.SetBool("TurnLeft", true);
                            _Animator.SetBool("TurnRight", false);
                        }

                    }
                    else if ((Movement & 2) == 2)
                    {
                        if (transform.position.x < 6.4f)
                        {
                            transform.Translate(step, 0, 0);
                            _Animator.SetBool("TurnRight", true);
                            _Animator.SetBool("TurnLeft", false);
                        }
                    }
                    else
                    {
                        // In gyroscope mode the turn animation was already set from tilt, so it is
                        // not reset here.
                        if (!Global_Controller.Gyroscope)
                        {
                            _Animator.SetBool("TurnLeft", false);
                            _Animator.SetBool("TurnRight", false);
                        }
                    }
                    if ((Movement & 4) == 4)
                    {
                        if (transform.position.y < 0)
                        {
                            transform.Translate(0, step, 0);
                        }
                    }
                    else if ((Movement & 8) == 8)
                    {
                        if (transform.position.y > -10)
                        {
                            transform.Translate(0, -step, 0);
                        }
                    }
                    // Going past x 5.4, or outside y -9…5.34, ends the run.
                    if (transform.position.x > 5.4f)
                    {
                        Game_Control.Alive = false;
                    }
                    if (transform.position.y > 5.34f || transform.position.y < -9)
                    {
                        Game_Control.Alive = false;
                    }
                }
                else
                {
                    Movement = 0;
                }
            }
            if (CurrentFuel > 0)
            {
                // Fuel burns 1.5+Speed/3 per second; at Speed 0.6 that is 1.7/s. When it is empty,
                // the road decelerates by 1/8 per second until it stops. Then the run ends, the
                // engine stops, and the particles stop before being turned off once.
                CurrentFuel -= (1.5f + Game_Control.Speed / 3) * Time.deltaTime;
            }
            else if (Game_Control.Speed - (Time.deltaTime / 8) > 0)
            {
                Game_Control.Speed -= Time.deltaTime / 8;
            }
            else
            {
                Game_Control.Alive = false;
                Engine.Stop();
                if (PS.isStopped)
                {
                    if (disableParticles)
                    {
                        PS.gameObject.SetActive(false);
                        disableParticles = false;

                    }
                }
                else
                {
                    PS.Stop();
                }
            }
            // Moving up by Speed along the car's facing and then down by Speed in world y cancels
            // out when the car is upright, so it holds its screen position while the road scrolls.
            transform.Translate(0, Game_Control.Speed, 0);
            transform.position = new Vector3(transform.position.x, transform.position.y - Game_Control.Speed, transform.position.z);
        }
    }
}
