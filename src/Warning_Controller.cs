/*
 * Spawns warning indicators for cars through the static Warn method and keeps them in a shared
 * list. Its own renderer is shown only while that list holds entries. Start must run before Warn,
 * because it sets the prefab and creates the list.
 */
using UnityEngine;
using System.Collections.Generic; 
public class Warning_Controller : MonoBehaviour {
    public static List<Warning> Warnings;
    public GameObject _Warning;
    public static GameObject WarningPrefab;
    // Use this for initialization
	void Start () {
	    WarningPrefab = _Warning;
	    Warnings = new List<Warning>();
	}

    public static void Warn(Car p)
    {
        Warning w = ((GameObject) Instantiate(WarningPrefab, new Vector3(0, 4, -2), Quaternion.identity)).GetComponent<Warning>();
        w.Parent = p;
        Warnings.Add(w);

    }

	// Update is called once per frame
	void Update () {

	    if (Warnings.Count > 0)
	    {
	        for (int i = 0; i < Warnings.Count;i++ )
	        {
	            if (Warnings[i] == null)
	            {
	                // Unity's == null is true for destroyed objects; one entry is removed per
	                // frame, and the break avoids the index shift.
	                Warnings.RemoveAt(i);
	                break;
	            }
	        }
	        GetComponent<Renderer>().enabled = true;
	    }
	    else
	    {
	        GetComponent<Renderer>().enabled = false;
	    }
	}
}
