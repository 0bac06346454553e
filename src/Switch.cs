/*
 * Flips Value on each click and raises onValueChanged. Update slides the child block 0.1 per frame
 * toward local x 1.2 when true and -1.2 when false. Setting Value from code moves the block but
 * raises no event.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    public delegate void OnValueChanged();
    public event OnValueChanged onValueChanged;
    public bool Value;
    Transform Block;
    // Use this for initialization
	void Start ()
    {
        Block = transform.GetChild(0);
	}
	
    void OnMouseDown ()
    {
        Value = !Value;
        if (onValueChanged != null)
            onValueChanged();
    }

	// Update is called once per frame
	void Update ()
    {
	    if (Value)
	    {
            if (Block.localPosition.x < 1.2f)
                Block.Translate(0.1f, 0, 0);
	    }
	    else
	        if (Block.localPosition.x > -1.2f)
                Block.Translate(-0.1f,0,0);
	}
}
