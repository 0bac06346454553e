/*
 * Static Remind opens a fixed web search page through Application.OpenURL.
 */
using UnityEngine;

public class RatingReminder : MonoBehaviour {
	
	public int FirstReminder;
	public int Next;
	
	public static void Remind()
	{
		Application.OpenURL("https://www.microsoft.com/en-us/newsearch/result.aspx?q=%27Pelverio+studio%27&form=app");
	}
		
}
