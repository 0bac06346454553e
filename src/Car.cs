/*
 * Drives one traffic car down the road. Start picks a speed from its lane and places the car. Each
 * unpaused frame, Update moves it by its own speed along its facing, then shifts it down by the
 * shared road scroll speed. Any collision marks the car dead, so it slows to a stop. When a car
 * the player has already hit strikes another car, the hitByPlayer mark passes on and chain points
 * are awarded.
 */
using UnityEngine;

public class Car : MonoBehaviour 
{
	public float Speed = 0.05f;
	float MaxSpeed;
	public bool hitByPlayer = false;
	bool Dead;
	TrailRenderer[] _TR;
	Transform Warning;
	AudioSource Tires;
	float HornTimer = 0.0f;
	ParticleEmitter PE;
	public bool naprzeciwko = false;

	void Start()
	{	
		PE = GetComponentInChildren<ParticleEmitter>();
		HornTimer = Random.Range(0, 10);
		Warning = null;
		Dead = false;

		// lanesFromRight is the distance from x 6 in 1.75-wide lanes. Spawn x 6.15 gives 0.09, so Speed is
		// 0.8/7.91*2.007, about 0.20.
		float lanesFromRight = Mathf.Abs(6.0f - transform.position.x) / 1.75f;
		Speed = 0.8f / (8-lanesFromRight)*(2+lanesFromRight/12);

		// Spawn lanes 6 and 7 sit at x -4.17 and -5.89, which is more than 5 lanes from x 6. Only
		// those lanes are shifted 33 units down, turned 180° and flagged naprzeciwko, so Update's
		// local Translate moves them the other way.
		if(lanesFromRight > 5)
		{
			transform.Translate(0, -33, 0);
			transform.Rotate(0, 0, 180);
			naprzeciwko = true;
		}
		// A car faster than the road scroll would climb up the screen. Moving it 33 units down,
		// from the spawn at y 16 to y -17, lets it come up from behind instead.
		if(Speed > Game_Control.Speed)
		{
			transform.Translate(0, -33, 0);
		}
		// This lane speed is the cap that Update accelerates back to after a trigger slows the
		// car.
		MaxSpeed = Speed;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		Global_Controller.Sounds.PlayHit();
		if(Random.Range(0, 4) == 1)
		{
			Global_Controller.Sounds.PlayScreech();
		}
		Car _Bot = col.transform.GetComponent<Car>();
		if(_Bot != null)
		{	
			// The impulse comes from the two positions, each scaled by its car's speed, not from
			// the rigidbody velocities. Each car gets the opposite of the other's push.
			Vector2 vel = transform.position * Speed - col.transform.position * _Bot.Speed;

			GetComponent<Rigidbody2D>().AddForce(vel, ForceMode2D.Impulse);
			col.rigidbody.AddForce(-vel, ForceMode2D.Impulse);

			// This is chain scoring. Only a car already marked by the player spreads the mark, and
			// 100 points come only if the car it hits had not yet crashed.
			if(hitByPlayer)
			{
				_Bot.hitByPlayer = true;
				if(!_Bot.Dead)
				{
					Game_Control.AddPoints(100);
				}
			}
		}
		if(transform.position.y > 9f)
		{
			Warning_Controller.Warn(this);
		}
		// Every collision, including ones with non-car objects, stops acceleration for good and
		// starts the braking in Update.
		Dead = true;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(!Dead)
		{
			// Each trigger entry cuts speed by 15%, e.g. 0.20 becomes 0.17, until Update recovers
			// it.
			Speed *= 0.85f;
		}
	}

	void Update()
	{
		if(!Game_Control.Paused)
		{
			if(!Dead && Speed < MaxSpeed)
			{
				Speed += Time.deltaTime;	
			}
			if(Dead && Game_Control.Alive)
			{
				if(HornTimer > 0.0f)
				{
					HornTimer -= Time.deltaTime;				
				}
				// Braking is a fixed 0.004 per frame, so a car at 0.2 stops in about 48 frames,
				// whatever the frame rate.
				if(Speed > 0.01f)
				{
					Speed -= 0.004f;
				}
				else
				{
					Speed = 0.0f;
				}
				if(Warning != null)
				{
					if(transform.position.y > 7.0f)
					{
						Warning.position = new Vector3(transform.position.x, 8.5f, -4);
					}
					else
					{
						DestroyObject(Warning.gameObject);
					}
				}
			}
			// A car that leaves the band |y| ≤ 17, -8 ≤ x ≤ 8 is destroyed, together with its
			// warning marker if it has one.
			if(Mathf.Abs(transform.position.y) > 17f || transform.position.x > 8 || transform.position.x < -8)
			{
				if(Warning != null && Warning.gameObject)
				{
					DestroyObject (Warning.gameObject);
				}
				DestroyObject(this.gameObject);
			}
			
			
			// A car moving at exactly the road scroll speed stays still on screen. Slower cars
			// drift down the screen and faster ones drift up.
			transform.Translate(0, Speed, 0);
			transform.position = new Vector3(transform.position.x, transform.position.y - Game_Control.Speed, transform.position.z);	
		}
	}
}
