// Stand-in for the Reporter log viewer: it draws the latest logged lines with GUI.Label.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public int Lines = 5;

	public void OnGUIDraw()
	{
		int first = System.Math.Max(0, Debug.lines.Count - Lines);
		for (int i = first; i < Debug.lines.Count; i++)
		{
			GUI.Label(new Rect(0, 20 * (i - first), 414, 20), Debug.lines[i]);
		}
	}
}
