/*
 * Runs the vehicle garage menu: a horizontal strip of cars 6 world units apart that the player
 * drags with inertia and that snaps to the nearest car, plus IMGUI dialogs for buying cars, stat
 * upgrades and cash packs. Buying is the shared dialog state: 0 none, 1 to 3 an upgrade, 4 the
 * cash shop, 5 and up a car purchase, -1 not enough cash. Opening a dialog disables
 * Menu_Controller and closing it re-enables it. Spending updates Global_Controller.Cash and saves
 * it to PlayerPrefs, and shown amounts are divided by Global_Controller.M.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Vehicle_Selector : MonoBehaviour {
	
	Vector3 mousePos;
	float force = 0;
	float holdTime = 0;
	/// <summary>
	/// Index of the car at the strip position, derived as -round(x/6), so x = -12 gives car 2.
	/// </summary>
	int Car = 0;
	
	TextMesh Cost;
	
	public Button CashButton;
	
	public Texture2D Pixel;
	public Texture2D Coin;
	
	public Transform Stats;
	public TextMesh Cash;
	
	public Button[] Upgrades;
	
	public GUIStyle ButtonStyle;
	public GUIStyle TextStyle;
	public GUIStyle WindowStyle;
	
	float rx = 0;
	float ry = 0;
	
	/// <summary>
	/// Countdown in seconds, decremented in Update; while it is above zero, a release outside the
	/// cash shop does not close it.
	/// </summary>
	float Bought = 0;
	int Buying = 0;
	
	/// <summary>
	/// Parallel to PriceText and to the product ids fetched by index; the last row is the Remove
	/// ads purchase, which grants no coins.
	/// </summary>
	float[] IAPCash;
	string[] PriceText;
	
	/// <summary>
	/// Set true when a store purchase starts; the shop hides its buy buttons as long as it stays
	/// true.
	/// </summary>
	public static bool waiting = false;
	
	 bool Sliding = false;
	 
	void Start () {
		// Places the strip so the saved car sits at x = 0; car 3 puts the strip at -18.
		this.transform.localPosition = new Vector3(Global_Controller.Player_Car*-6, 0, 0);
		for (int i = 0; i < this.transform.childCount; i++) {
			// Owned cars get their second child hidden; for other cars that child's text shows the
			// cost divided by M.
			if (Vehicle_Controller.GetVehicleData(i).Available == true) {
				this.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
			}
			else{
				this.transform.GetChild(i).GetChild(1).GetComponentInChildren<TextMesh>().text = (Vehicle_Controller.GetVehicleData(i).Cost/Global_Controller.M).ToString();
			}
		}
		
		UpdateStatBars();
		Cash.text = Mathf.Round(Global_Controller.Cash/Global_Controller.M).ToString();
		Upgrades[0].onMouseClick += EngineUpgrade;
		Upgrades[1].onMouseClick += FuelUpgrade;
		Upgrades[2].onMouseClick += HandlingUpgrade;
		CashButton.onMouseClick += CashButton_onMouseClick;
		
		IAPCash = new float[5];
		IAPCash[0] = 5000; IAPCash[1] = 10500; IAPCash[2] = 16000; IAPCash[3] = 22500;
		IAPCash[4] = 0;
		
		PriceText = new string[5];
		PriceText[0] = "0.99$"; PriceText[1] = "1.99$"; PriceText[2] = "2.99$"; PriceText[3] = "3.99$";
		PriceText[4] = "0.99$";
	}
	
	Vector3 prevMousePosition;
	Vector3 startMousePosition;
	 float startPosition;
	 float velocity = 0;
	 bool manualSliding = false;
	
	bool isClicked = false;
	void OnMouseDown()
	{
		// Stores the press point and the strip's x; OnMouseDrag offsets from these rather than
		// summing deltas.
		prevMousePosition = startMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		startPosition = transform.position.x;
		manualSliding = true;
		
		// A press counts as a tap only when no IMGUI control owns the mouse, so pressing a dialog
		// button does not also pick a car.
		if(GUIUtility.hotControl == 0)
			isClicked = true;
		else
			isClicked = false;
	}
	
	
	void OnMouseUp()
	{
		manualSliding = false;
		Debug.Log(Menu_Controller.Enabled);
		// A tap is a release within 0.1 world units of the press.
		if(Vector3.Distance(startMousePosition, Camera.main.ScreenToWorldPoint (Input.mousePosition))<= .1f && isClicked)
		{
				Collider2D[] cols = Physics2D.OverlapPointAll(startMousePosition);
				// Needs at least two colliders under the point and takes the first one's x for the
				// car index, with the same 6-unit spacing used in Update.
				if(cols.Length > 1){
					Car = -Mathf.RoundToInt(cols[0].transform.position.x/6);
					if(Vehicle_Controller.GetVehicleData(Car).Available ==true)
					{
						// For an owned car, the current accelerometer reading becomes the
						// calibration, the car is stored as the player's, and the Main scene
						// loads.
						Global_Controller.Calibration = Input.acceleration;
						Global_Controller.Player_Car = Car;
						
						Application.LoadLevel("Main");
					}
					else
					{
						// Codes from 5 up fall through to OnGUI's purchase branch, which reads Car
						// rather than decoding Buying.
						Buying = 5+Car;
						Menu_Controller.Enabled = false;					
					}
				}
			} 
			
	}
	
	void OnMouseDrag()
	{
		Vector3 currentMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		float difference = currentMousePosition.x-startMousePosition.x;
		transform.position = new Vector3(startPosition + difference, transform.position.y, 0);
		// The last frame's movement becomes the release velocity that Update keeps applying after
		// the finger lifts.
		velocity = currentMousePosition.x - prevMousePosition.x;

		prevMousePosition = currentMousePosition;
	}
	
	void createdCallback(bool success)
	{
		if(!success)
		{
			Debug.LogError("Error initiating IAPs");
		}
	}
	
	void CashButton_onMouseClick()
	{
		Buying = 4;
		Menu_Controller.Enabled = false;
	}
	
	void Vehicle_Selector_onMouseClick()
	{
	
	}
	
	void EngineUpgrade(){
		// An upgrade dialog opens only for an owned car whose stat is below its maximum; the three
		// handlers differ only in stat index and code.
		if(ActiveCar.Available == true && ActiveCar.Stats[0] < ActiveCar.MaxStats[0])
		{
			Buying = 1;
			Menu_Controller.Enabled = false;
		}
	}
	
	void FuelUpgrade(){
		if(ActiveCar.Available == true && ActiveCar.Stats[1] < ActiveCar.MaxStats[1])
		{
			Buying = 2;
			Menu_Controller.Enabled = false;
		}
	}
	
	void HandlingUpgrade(){
		if(ActiveCar.Available == true && ActiveCar.Stats[2] < ActiveCar.MaxStats[2])
		{
			Buying = 3;
			Menu_Controller.Enabled = false;
		}
	}
	
	void OnGUI()
	{
		
		// IMGUI is laid out on a fixed 414 x 736 canvas and scaled to the screen; on 828 x 1472
		// both factors are 2.
		rx = Screen.width/ 414f;
		ry = Screen.height/ 736f;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));
		if(Buying !=0)
		{
			GUI.color = new Color(1,1,1,0.5f);
			GUI.DrawTexture(new Rect(0,0,414,736), Pixel);
			GUI.color = Color.white;
			
			if(Buying > -1)
			{
				if(Buying == 4)
				{
					
					// Input.mousePosition counts from the bottom, so the window's canvas rows 230
					// to 550 are flipped against Screen.height. A release outside that scaled
					// rectangle closes the shop once the Bought countdown has run out.
					if (Bought <= 0 && Input.GetMouseButtonUp(0)) {
						Vector3 pos = Input.mousePosition;
						if (!(pos.x >= 50*rx && pos.x <= 364*rx && pos.y <= Screen.height-(430 - 200)*ry && pos.y >= Screen.height-(750 -200)*ry)) {
							Buying = 0;
							Menu_Controller.Enabled = true;
							return;
						}
					}
					
					if(PriceText == null){ return;}
					
					// The box is 320 tall when all five rows show, and 260 when the Ads pref holds
					// the marker value and the last row is left out.
					if(PlayerPrefs.GetFloat("Ads")!=.5234f){
						GUI.Box(new Rect(50,230,314, 320),string.Empty, WindowStyle);
					}
					else
					{
						GUI.Box(new Rect(50,230,314, 260),string.Empty, WindowStyle);
					}
					
					for(int i = 0; i < PriceText.Length; i ++)
					{	
						if(PlayerPrefs.GetFloat("Ads")!=.5234f ||  i != PriceText.Length-1){
							// Rows are 60 canvas units apart starting at y = 240; the last row
							// puts its label further left and has no coin icon.
							GUI.Label(new Rect(i == PriceText.Length-1? 70:110, 240+60*i, 200, 50), i == PriceText.Length-1? "Remove ads":IAPCash[i].ToString(), TextStyle);
							if(i != PriceText.Length-1){ GUI.DrawTexture(new Rect(60, 240+60*i, 40, 50), Coin);}
							if(waiting == false)
							{ 
								if(GUI.Button(new Rect(250, 240+60*i, 100, 50), PriceText[i], ButtonStyle))
								{
									waiting = true;
									// The row index doubles as the product index.
									PurchaseStoreController.BuyProductID(PurchaseStoreController.GetProductIDByInt(i));
								}
							}
						}
					}
				}
				else if(Buying <4){
					// Compares displayed cash with the displayed price Cost/M/10 + stat*500 +
					// maxStat*200. With Cost/M of 20000, stat 2 and max 5, that is 2000 + 1000 +
					// 1000 = 4000. Too little cash switches to the -1 notice.
					if(Global_Controller.Cash/Global_Controller.M  < ActiveCar.Cost/Global_Controller.M/10 + ActiveCar.Stats[Buying-1]*500 + ActiveCar.MaxStats[Buying-1]*200)
					{
						Buying = -1;
					}
					else
					{
						GUI.Label(new Rect(20, 280, 374, 100), "Are you sure you want to upgrade "+ (Buying == 1? "engine":(Buying == 2?"fuel tank":"tires")) +" for "+ (ActiveCar.Cost/Global_Controller.M/10 + ActiveCar.Stats[Buying-1]*500 + ActiveCar.MaxStats[Buying-1]*200)+ "?", TextStyle);
						
						if(GUI.Button(new Rect(100, 380, 100, 50), "Yes", ButtonStyle))
						{
							Global_Controller.Sounds.PlayBuy();
							// The same price is multiplied back by M before it is taken from
							// stored cash.
							Global_Controller.Cash -=  ((ActiveCar.Cost/Global_Controller.M/10 + ActiveCar.Stats[Buying-1]*500 + ActiveCar.MaxStats[Buying-1]*200) * Global_Controller.M);
							PlayerPrefs.SetFloat("Cash", Global_Controller.Cash);
							PlayerPrefs.Save();
							
							// Buying-1 maps codes 1 to 3 onto stat slots 0 to 2.
							Vehicle_Controller.UpgradeVehicle(Car, Buying-1);
							
							Buying = 0;
							Menu_Controller.Enabled = true;
							Bought = 1;
							Cash.text = Mathf.Round(Global_Controller.Cash/Global_Controller.M).ToString();
						}
							
						if(GUI.Button(new Rect(214, 380, 100, 50), "No", ButtonStyle))
						{
							Buying = 0;
							Menu_Controller.Enabled = true;
							Bought = 1;
						}	
					}
					
				}
				else
				{
					// A car purchase compares and subtracts the raw stored cost, while the text
					// shows it divided by M.
					float _Cost = Vehicle_Controller.GetVehicleData(Car).Cost;
					if(Global_Controller.Cash < _Cost)
					{
						Buying = -1;
					}
					else
					{
						GUI.Label(new Rect(20, 280, 374, 100), "Are you sure you want to buy "+Vehicle_Controller.GetVehicleData(Car).Name+" for "+  Vehicle_Controller.GetVehicleData(Car).Cost/Global_Controller.M+ "?", TextStyle);
						
						if(GUI.Button(new Rect(100, 380, 100, 50), "Yes", ButtonStyle))
						{
							Global_Controller.Sounds.PlayBuy();
							Global_Controller.Cash -=  _Cost;
							PlayerPrefs.SetFloat("Cash", Global_Controller.Cash);
							PlayerPrefs.Save();
							Vehicle_Controller.BuyVehicle(Car);
							Buying = 0;
							Menu_Controller.Enabled = true;
							Bought = 1;
							// Hides the bought car's price child and refreshes the bars, which
							// also reloads ActiveCar.
							transform.GetChild(Car).GetChild(1).gameObject.SetActive(false);
							UpdateStatBars();
						}
							
						if(GUI.Button(new Rect(214, 380, 100, 50), "No", ButtonStyle))
						{
							Buying = 0;
							Menu_Controller.Enabled = true;
							Bought = 1;
						}	
					}
				}
				
			}
			else
			{
				GUI.Label(new Rect(20, 280, 374, 100), "Sorry, you don't have enough cash to buy this.", TextStyle);
				
				if(GUI.Button(new Rect((414-100)/2, 380, 100, 50), "Ok", ButtonStyle))
				{
					Menu_Controller.Enabled = true;
					
					Buying = 0;
					Bought = Time.deltaTime;
				}
			}
		}
	}
	
	/// <summary>
	/// Data for Car, cached by UpdateStatBars and read by the upgrade handlers and OnGUI.
	/// </summary>
	Vehicle ActiveCar;
	void UpdateStatBars()
	{
		ActiveCar = Vehicle_Controller.GetVehicleData(Car);
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < 10; j++)
			{
				// Each of the three stat rows has ten pips, so Stats needs three children with at
				// least ten children each. Pips at or past the maximum are hidden. Pips below the
				// current stat are tinted from red toward green: pip 0 is (1, 0, 0) and pip 9 is
				// (0.28, 0.72, 0). The rest stay white.
				if(j < ActiveCar.MaxStats[i])
				{
					Stats.GetChild(i).GetChild(j).gameObject.SetActive(true);
				}
				else
				{
					Stats.GetChild(i).GetChild(j).gameObject.SetActive(false);
				}
				if(j >= ActiveCar.Stats[i])
				{
					Stats.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().color = Color.white;
				}
				else
				{
					Stats.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(1-j*0.08f,j*0.08f, 0);
				}
			}
			// The row label shows the next upgrade price, using the formula OnGUI charges, or Max
			// when the stat is full.
			if(ActiveCar.Stats[i]<ActiveCar.MaxStats[i])
			{
				Stats.GetChild(i).GetComponentInChildren<TextMesh>().text = (ActiveCar.Cost/Global_Controller.M/10 + ActiveCar.Stats[i]*500 + ActiveCar.MaxStats[i]*200).ToString();
			}
			else
			{
				Stats.GetChild(i).GetComponentInChildren<TextMesh>().text = "Max";
			}
		}
		Cash.text = Mathf.Round(Global_Controller.Cash/Global_Controller.M).ToString();
		
	}
	
	void Buy_onMouseClick()
	{
		if(Global_Controller.Cash >= Vehicle_Controller.GetVehicleData(Car).Cost)
		{
			Global_Controller.Cash -=  Vehicle_Controller.GetVehicleData(Car).Cost;
			Vehicle_Controller.BuyVehicle(Car);
		}
		
		Cash.text = Mathf.Round(Global_Controller.Cash/Global_Controller.M).ToString();
		Bought = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		// Sliding, snapping and the stat refresh run only while the strip sits exactly at y = 0;
		// at y = -12 it is only snapped to a car slot.
		if(transform.position.y == 0)
		{
			if(Bought > 0)
			{
				Bought -= Time.deltaTime;
			}
			
			if(Buying == 0)
			{
				if(!manualSliding)
				{
					// After release the strip coasts by velocity, losing 10% each frame until the
					// velocity is under 0.01.
					if(Mathf.Abs(velocity) > 0.01f)
					{
						transform.Translate(new Vector3(velocity,0,0));
						velocity*=0.9f;
					}
					else
					{
						// Once still, the car under x = 0 is chosen and the strip eases toward its
						// slot. At x = -13 the gap is 1, and each frame it moves 1/30 of the
						// remaining gap until within 0.05, then snaps.
						Car = -Mathf.RoundToInt(transform.position.x/6);
						
						if(transform.position.x%6 != 0)
						{
							float gap = Mathf.Round(transform.position.x/6)*6 - transform.position.x;
							if(Mathf.Abs(gap) > 0.05f)
							{
								transform.Translate(gap/30, 0, 0);
							}
							else
							{
								transform.position = new Vector3(Mathf.Round(transform.position.x/6)*6,0,0); 
							}
						}
					}
				}
				
				// Bounds.x is the rightmost allowed x and Bounds.y the leftmost as a positive
				// distance; hitting either one stops the coasting.
				if(transform.position.x > Bounds.x)
				{
					transform.position = new Vector3(Bounds.x, transform.position.y, transform.position.z);
					velocity = 0;
				}
				if(transform.position.x < -Bounds.y)
				{
					transform.position = new Vector3(-Bounds.y,  transform.position.y, transform.position.z);
					velocity = 0;
				}
			}
			else{
				// Escape dismisses any open dialog.
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					Buying = 0;
					Menu_Controller.Enabled = true;
				}
			}
			
			// Runs every frame, so the bars follow Car while the strip slides.
			UpdateStatBars();
			
			if(force !=0)
			{
				if(this.transform.position.x > 0)
				{
					this.transform.position = Vector3.zero;
					force = 0;
				}
				if(this.transform.position.x < -24)
				{
					this.transform.position = new Vector3(-24,0,0);
					force = 0;
				}	
			}
		}
		else if(transform.position.y == -12)
		{
			transform.position = new Vector3(Mathf.Round(transform.position.x/6)*6,-12,0); 
			force = 0;
		}
	}
	
	public  Vector2 Bounds;
}
