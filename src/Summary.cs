/*
 * Shows the end-of-run summary, counting five numbers up from zero toward targets set in Show:
 * score, score/10 with "$", highscore, combo and distance with "m". Start hides the panel, so it
 * appears only through Show. A tap finishes the counts at once. The buttons restart level 1, or
 * load level 0 with the menu set to Single.
 */
using UnityEngine;

public class Summary : MonoBehaviour
{
	public Button[] Buttons;
    TextMesh[] Text;
    float[] cur;
    float[] des;
    bool finish;
    public GameObject adsCanvas;

    void Start ()
    {
        Text = GetComponentsInChildren<TextMesh>();
        cur = new float[5];
        des = new float[5];
        transform.position = new Vector3(0,0,-10.5f);
	    gameObject.SetActive(false);
	    Buttons[0].onMouseClick += Back_onMouseClick;
	    Buttons[1].onMouseClick += Restart_onMouseClick;
    }

    void Restart_onMouseClick()
    {
        Application.LoadLevel(1);
    }

    void Back_onMouseClick()
    {
		Global_Controller.Menu_State = MenuState.Single;
		Application.LoadLevel(0);
    }

    public void Show(bool crash, float score, float combo, float distance)
    {
		AdManager.instance.ShowBanner ();

        gameObject.SetActive(true);
        GetComponent<Animator>().Play("Summary");
        
		for (int i = 0;i<5;i++)
            cur[i] = 0;

        // The highscore is updated before des[2] reads it, so a new best shows straight away.
        if (score > PlayerPrefs.GetFloat("Highscore"))
            PlayerPrefs.SetFloat("Highscore",score);

        des[0] = score;
        des[1] = score/10;
        des[2] = PlayerPrefs.GetFloat("Highscore");
        des[3] = combo;
        des[4] = distance;
        finish = false;

	    if (crash)
	        transform.GetChild(4).gameObject.SetActive(true);
        else
            transform.GetChild(5).gameObject.SetActive(true);
    }
    
	void Update ()
	{
	    finish = true;
	    for (int i = 0; i < 5; i++)
	    {
            // Each frame adds 1% of the target times M and snaps once within 10 of it. With a
            // target of 1000 the step is 24.3, so about 41 frames; a target below 10 snaps at
            // once.
            if (cur[i] < des[i] - 10)
	        {
				cur[i] += des[i] / 100 * Global_Controller.M;
	            finish = false;
	        }
	        else cur[i] = des[i];

	        // Combo prints raw; the others are divided by M and rounded, so 243 shows as 100.
	        if (i == 3)
	            Text[i].text = cur[i].ToString();
	        else
	            Text[i].text = Mathf.Round(cur[i]/Global_Controller.M).ToString();
	    }
        Text[1].text += "$";
        Text[4].text += "m";

	    if (Input.GetMouseButtonDown(0) && !finish)
	    {
	        for (int i = 0; i < 5; i++)
	            cur[i] = des[i];
	        finish = true;
	    }
	}
}
