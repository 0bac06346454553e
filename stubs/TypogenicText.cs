// Stand-in for the TypogenicText text component: it holds the text that is shown. There is no
// renderer here, so rebuilding its mesh has nothing to draw.
using UnityEngine;

public class TypogenicText : MonoBehaviour
{
	public string Text = "";

	public void RebuildMesh() { }
}
