using UnityEngine;

public class Explosion : MonoBehaviour 
{
	Animator _Anim;
	// Use this for initialization
	void Start () 
	{
		_Anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The animator must reach a state named End, or this object is never removed.
		if(_Anim.GetCurrentAnimatorStateInfo(0).IsName("End"))
		{
			DestroyObject(this.gameObject);
		}
	}
}
