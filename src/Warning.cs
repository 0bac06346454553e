using UnityEngine;

public class Warning : MonoBehaviour
{
    public Car Parent;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	    // Removed once its car is gone or has moved below y = 5.5.
	    if (Parent == null || Parent.transform.position.y < 5.5)
	    {
	        Destroy(gameObject);
	        return;
	    }
	    Vector3 diff = Parent.transform.position - transform.position;
	    // Atan2 measures from +x; subtracting 90 degrees makes the sprite's up axis point at the
	    // car.
	    float ang = Mathf.Atan2(diff.y, diff.x)*Mathf.Rad2Deg - 90;
        transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }
}
