using UnityEngine;

public class Explosion_Controller : MonoBehaviour 
{
	public GameObject Explosion;
	
	// Use this for initialization
	void Start () 
	{
	
	}

	/// <summary>
	/// Car is only a position. The prefab is spawned there unrotated.
	/// </summary>
	public void Explode(Vector3 Car)
	{
		Instantiate(Explosion, Car, Quaternion.identity);
	}
}
