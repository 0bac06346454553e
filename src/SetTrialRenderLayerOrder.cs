/*
 * When it starts, puts this object's trail renderer in the Default sorting layer at the set order,
 * -2 by default.
 */
using UnityEngine;

public class SetTrialRenderLayerOrder : MonoBehaviour {


	public int sortingOrder=-2;
	// Use this for initialization
	void Start () {
		GetComponent<TrailRenderer>().sortingLayerName="Default";
		GetComponent<TrailRenderer>().sortingOrder=sortingOrder;
	}
}
