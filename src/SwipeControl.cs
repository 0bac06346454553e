/*
 * Turns horizontal touch swipes into a sliding force on this object, which glides, slows down, and
 * stops at x = ±15.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour {

	Vector2 touchStart;
	Vector2 Force;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		int fingerCount = 0;
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began)
			{
				touchStart = touch.position;
			}
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
				fingerCount++;
				
				// Only a moving single finger adds force. Direction points from the current touch
				// back to its start, so dragging left pushes the object right. It counts only
				// within about 37 degrees of horizontal (dot above 0.8) and beyond 20 pixels.
				if((fingerCount == 1 && touch.phase ==TouchPhase.Moved) || touch.phase == TouchPhase.Ended)
				{
					Vector2 direction = (touchStart-touch.position).normalized;
					if(Vector2.Dot(direction, Vector2.right)>0.8f && Vector2.Distance(touchStart, touch.position)>20f)
					{
						Force += Vector2.right*Vector2.Distance(touchStart, touch.position);
					}
					if(Vector2.Dot(direction, -Vector2.right)>0.8f && Vector2.Distance(touchStart, touch.position)>20f)
					{
						Force += -Vector2.right*Vector2.Distance(touchStart, touch.position);
					}
				}
			}
		}
		
		if(Force != Vector2.zero)
		{
			float newX = (transform.position+new Vector3(Force.x, Force.y)*Time.deltaTime).x;
			// At the limit the object snaps to the edge and the force is spent.
			if(newX > 15 || newX < -15)
			{
				transform.position = new Vector3(newX > 0? 15:-15, 0);
				Force = Vector2.zero;
			}
			else{
				transform.Translate(Force*Time.deltaTime);
				
				// The force decays by the frame time each frame, about 1.7% per frame at 60 fps,
				// so the glide fades out smoothly.
				Force *= 1-Time.deltaTime;
			}
		}
	}
}
