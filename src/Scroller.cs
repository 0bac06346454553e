/*
 * Turns mouse drags across the object into a value between min and max and places the child bar at
 * that value. It raises onValueChanged on each drag frame and onMouseUp on release. SetValue
 * places the bar without raising any event.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {

    public delegate void OnValueChanged();
	public event OnValueChanged onValueChanged;
    public event OnValueChanged onMouseUp;

    public float min, max, Value;
    Transform Bar;
	// Use this for initialization
	void Start ()
    {
        Bar = transform.GetChild(0);
	}
	
    void OnMouseDrag()
    {
        // The horizontal offset from the centre, clamped to [-1, 1] and mapped linearly: with min
        // 0 and max 100, -1 gives 0, 0 gives 50 and 1 gives 100.
        float clicked =  Camera.main.ScreenToWorldPoint(Input.mousePosition).x - transform.position.x;

        if (Mathf.Abs(clicked) > 1)
            clicked = Mathf.Sign(clicked);
        Value = (max - min) * (clicked + 1) / 2 + min;
        SetValue(Value);
        if (onValueChanged != null)
		    onValueChanged();
}

    void OnMouseUp()
    {
        if (onMouseUp != null)
            onMouseUp();
    }

    public void SetValue(float val)
    {
        Value = val;
        // Fetched again here because other components may call SetValue before this Start runs.
        Bar = transform.GetChild(0);
        float a = (val - min) / (max - min);
        Bar.position =  new Vector3(Mathf.Lerp(GetComponent<Renderer>().bounds.min.x, GetComponent<Renderer>().bounds.max.x, a), transform.position.y, transform.position.z - 0.2f);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
