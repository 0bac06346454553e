using UnityEngine;

public class ROG : MonoBehaviour 
{
	public StaticObject[] Objects;
	float Timer;
	
	// Use this for initialization
	void Start () 
	{
        Timer = 10;
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "start");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Timer > 0)
		{
			Timer -= Time.deltaTime;
		}
		else
		{
			// Random.Range(5, 10) gives 5 to 9, so Speed 0.5 gives about 3.3 to 6 s.
			Timer = Random.Range(5, 10)/(Game_Control.Speed*3);
			Objects[Random.Range(0, Objects.Length)].Respawn();
		}
	}
}
