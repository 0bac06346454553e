using UnityEngine;

public class Explosion_Controller : MonoBehaviour 
{
	public GameObject Explosion;
	
	// Use this for initialization
	void Start () 
	{
	
	}

	/// <summary>
	/// The prefab is spawned at position, unrotated.
	/// </summary>
	public void Explode(Vector3 position)
	{
		Instantiate(Explosion, position, Quaternion.identity);
	}
}
