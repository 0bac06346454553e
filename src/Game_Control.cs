/*
 * Runs one race. Start builds the player from the chosen vehicle's stats and resets the shared
 * statics. Update scrolls the road, raises the shared Speed and spawns traffic after a 3-second
 * countdown. Bonus points gather in three pending pools and are banked into Points when their
 * timers run out or when the player dies. About 3 seconds after death, the summary is shown. Cars
 * and Player read the static Speed, Alive and Paused fields and award points through AddPoints.
 */
using UnityEngine;

public class Game_Control : MonoBehaviour {
    /// <summary>
    /// This is the road scroll speed in world units per frame. Player subtracts it from every
    /// object's y to move the world past the player.
    /// </summary>
    public static float Speed = 0.02f;
    public static float MaxSpeed = 0.8f;
    public GameObject Warning;
    public Summary _Summary;
    public Explosion_Controller Explosions;
    public Combo _Combo;
    public Help HelpWindow;
    public GameObject WrenchPrefab;
    public GameObject[] PlayerPrefabs;
    public GameObject[] CarPrefabs;
    public GameObject[] TruckPrefabs;
    public Transform Background;
    public static float ComboCount;
    public static float ComboTimer;
    public static float Timer;
    /// <summary>
    /// These are the pending bonus pools: [0] crash combo, [1] no collision, [2] opposing lane.
    /// PointsTimer[0] and [1] time pools 1 and 2.
    /// </summary>
    public static float[] NewPoints;
    public static float[] PointsTimer;

    public static bool Alive;
    public static bool NoCollision;
    public static bool Against;
    public static bool ComboShown;
    public GUIStyle pointsStyle;
    public GUIStyle timerStyle;
    public GUIStyle warningStyle;
    public float _Speed;
    public float TimePassed;
    public float NextSpawn;
    public float Difficulty = 2;
    private float NextSpawnTime;
    private float Points;
    private float Distance;
    private int[] LastSpawns;
    private bool Finish;

    /// <summary>
    /// Bit flags for the pools now shown in BonusText: 1 crash, 2 no collision, 4 opposing lane.
    /// </summary>
    private static int Bonus;
    private TypogenicText BonusText;

    public static Player _Player;
    private int BestCombo;

    private float PlayTimer;
    
    public static bool Paused;
    private float rx;
    private float ry;
    // Use this for initialization
    void Start()
    {
        NewPoints = new float[3];
        PointsTimer = new float[2];

        Global_Controller.Game_Controller = this;
        // A value of -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on while
        // playing.
        Screen.sleepTimeout = -1;
        Input.gyro.enabled = true;
        Vehicle veh = Vehicle_Controller.GetVehicleData(Global_Controller.Player_Car);
        _Player = (Instantiate(PlayerPrefabs[Global_Controller.Player_Car], new Vector3(1, -5, 0), Quaternion.identity) as GameObject).GetComponent<Player>();
        _Player.MaxFuel = veh.Stats[1] * 13;
        _Player.Agility = 3 + veh.Stats[2] * 0.7f;
        // Top speed is Stats[0]*2/3+3, and the shared cap is a tenth of it. A stat of 3 gives 5,
        // so the cap is 0.5.
        _Player.MaxSpeed = veh.Stats[0] * 2 / 3 + 3;
        _Player.CurrentFuel = _Player.MaxFuel;
        // This 3-second countdown blocks spawning and is drawn in OnGUI until it reaches 0.
        Timer = 3;
        ComboCount = 0;
        ComboTimer = 0;
        Bonus = 0;
        Distance = 0;
        Speed = 0.05f;
        MaxSpeed = _Player.MaxSpeed / 10;
        LastSpawns = new int[3];
        BonusText = GetComponentInChildren<TypogenicText>();
        Global_Controller.Sounds.PlayMusic(0);
        BestCombo = 0;

        if (PlayerPrefs.GetInt("FirstTime", 0) == 0)
        {
            HelpWindow.gameObject.SetActive(true);
            HelpWindow.transform.position = new Vector3(0, 0, -5);
            Paused = true;
            // The game runs at a near-zero time scale rather than zero, and Paused stops every
            // Update, until the help window is closed.
            Time.timeScale = 0.00001f;
        }

        TimePassed = 0;

        //The below values are used for scaling the UI to fit the aspect ratio of the device
        rx = Screen.width / 414.0f; // 414 X 736 original resolution used to create the guistyles.
        ry = Screen.height / 736.0f;
        
        System.GC.Collect();
    }
    void OnApplicationQuit()
    {
        if (BestCombo > PlayerPrefs.GetInt("BestCombo"))
        {
            PlayerPrefs.SetInt("BestCombo", BestCombo);
        }

    }
    void SpawnCar()
    {
        int Lane = 0;
        bool notFound = true;
        // The loop rerolls the lane until it differs from the last three spawns. With 8 lanes, at
        // least 5 are always free.
        do
        {
            notFound = true;
            Lane = Random.Range(0, 8);
            for (int i = 0; i < 3; i++)
            {
                if (LastSpawns[i] == Lane)
                {
                    notFound = false;
                }
            }
        } while (!notFound);
        // Lanes 0 and 1 are the two rightmost, at x 6.15 and 4.43, and get trucks. Other lanes get
        // cars, down to x -5.89 for lane 7.
        if (Lane < 2)
        {
            Instantiate(TruckPrefabs[Random.Range(0, TruckPrefabs.Length)], new Vector3(6.15f - 1.72f * Lane, 16), Quaternion.identity);
        }
        else
        {
            Instantiate(CarPrefabs[Random.Range(0, CarPrefabs.Length)], new Vector3(6.15f - 1.72f * Lane, 16), Quaternion.identity);
        }
        // Shifts the history right, dropping the oldest entry, so the new lane goes into slot 0.
        for (int i = 1; i >= 0; i--)
        {
            LastSpawns[i + 1] = LastSpawns[i];
        }
        LastSpawns[0] = Lane;

        // Caps elapsed time at 160 s, so the spawn gap stops shrinking after that.
        TimePassed = Mathf.Min(TimePassed, 160);

        // The gap is random(0.15–0.2) × |1.5−Speed/3| × Difficulty × (log(50/t)/t·10+1). At t=160,
        // Speed 0.5 and Difficulty 2, the last factor is 0.927, so the gap is 0.37–0.49 s. At t=5
        // that factor is 5.6, so spawns start sparse.
        NextSpawnTime = Time.time + Random.Range(0.15f, 0.2f) * Mathf.Abs(1.5f - Speed / 3) * Difficulty * (Mathf.Log(1f / TimePassed * 50) / TimePassed * 10 + 1);
    }

    public static void AddPoints(float Points, int _Bonus = 1)
    {
        if (Alive)
        {
            if (_Bonus == 1) // crash bonus
            {
                ComboCount++;
                ComboTimer = 1.5f;
                // The crash value is 100 × (1+ComboCount/2) × a speed tier. The tier is 0 below
                // 0.2, 1 up to 0.5, and 2 above 0.5. A third crash at Speed 0.3 gives 100×2.5×1 =
                // 250, times M.
                NewPoints[0] += (Points * (1 + ComboCount / 2) * (Speed > 0.5 ? 2 : (Speed < 0.2 ? 0 : 1))) * Global_Controller.M;
                ComboShown = false;
                Bonus |= 1;
            }
            else if (_Bonus == 2) // no collision
            {
                NewPoints[1] += Points * Global_Controller.M;
                Bonus |= 2;
                PointsTimer[0] = 1.5f;
            }
            else // against lane
            {
                NewPoints[2] += Points * Global_Controller.M;
                Bonus |= 4;
                PointsTimer[1] = 1.5f;
            }

        }
    }

    public void Explode(Vector3 position)
    {
        Explosions.Explode(position);
    }

    void OnGUI()
    {
        if (!Paused)
        {
            // GUIStyles were laid out for a 414×736 screen, so this matrix scales every label to
            // the real screen size.
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));

            if (Timer > 0)
            {
                // Ceil shows 3, 2, 1 during the countdown.
                GUI.Label(new Rect(0f, 0f, 414f, 736f), Mathf.Ceil(Timer).ToString(), timerStyle);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!Paused)
        {
            TimePassed += Time.deltaTime;
            NextSpawn = (NextSpawnTime - Time.time);
            float pts = Points;
            if (Bonus != 0)
            {
                BonusText.Text = (((Bonus & 1) == 1) ? "Crash: " + Mathf.Round(NewPoints[0] / Global_Controller.M).ToString() + "\n" : string.Empty) +
                               (((Bonus & 4) == 4) ? "Opposing lane: " + Mathf.Round(NewPoints[2] / Global_Controller.M).ToString() + "\n" : string.Empty) +
                               (((Bonus & 2) == 2) ? "No collision: " + Mathf.Round(NewPoints[1] / Global_Controller.M).ToString() : string.Empty);
            }
            else
            {
                BonusText.Text = string.Empty;
            }

            _Speed = Speed;
            // The background scrolls down and jumps back up by 21.6 once it passes y -21.6, which
            // makes the road loop.
            if (Background.position.y > -21.6f)
            {
                Background.Translate(0, -Speed, 0);
            }
            else
            {
                Background.Translate(0, 21.6f - Speed, 0);
            }
            if (Alive)
            {
                if (Timer > 0)
                {
                    Timer -= Time.deltaTime;
                }
                else
                {
                    // The countdown settles at -1. That value allows spawning and is also where
                    // the after-death delay counts down from.
                    Timer = -1;
                }

                // The combo label is shown once per combo, from the second crash on, and the best
                // combo is tracked at the same time.
                if (!ComboShown && ComboCount >= 2)
                {
                    ComboShown = true;
                    _Combo.Show((int)ComboCount);
                    
                    if (ComboCount > BestCombo)
                    {
                        BestCombo = (int)ComboCount; 
                    }
                }
                if (Speed < MaxSpeed)
                {
                    // Because log(deltaTime) is negative for frames shorter than 1 s, this adds
                    // speed. At 60 fps it adds about 0.00085 per frame, or 0.05 per second.
                    Speed -= Time.deltaTime / 80 * Mathf.Log(Time.deltaTime);
                }
                else
                {
                    Speed = MaxSpeed;
                }
                // This treats Speed×300 as km/h; 5/18 converts that to m/s, which is then summed
                // over time.
                Distance += Speed * 300 * (5.0f / 18) * Time.deltaTime * Global_Controller.M;

                // Each frame adds the speed times the same 0/1/2 speed tier used for crash points.
                Points += Speed * (Speed > 0.5 ? 2 : (Speed < 0.2 ? 0 : 1)) * Global_Controller.M;
            }
            else
            {
                // On death, all pending pools are banked at once and the bonus text is cleared.
                for (int i = 0; i < 3; i++)
                {
                    Points += NewPoints[i];
                    NewPoints[i] = 0;
                }
                Bonus = 0;
                if (Speed > 0)
                {
                    Speed -= Time.deltaTime / 20;
                }
                else
                {
                    Speed = 0;
                }
                if (!Finish)
                {
                    // The timer runs on from -1 to -4, so the summary appears about 3 s after
                    // death. Finish makes the summary and analytics run only once.
                    if (Timer > -4)
                    {
                        Timer -= Time.deltaTime;
                    }
                    else
                    {
                        _Summary.Show(_Player.CurrentFuel > 0, Points, BestCombo, Distance);
                        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Score:" + Vehicle_Controller.GetVehicleData(Global_Controller.Player_Car).Name, Points);
                        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Combo:" + Vehicle_Controller.GetVehicleData(Global_Controller.Player_Car).Name, BestCombo);
                        Finish = true;
                    }
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.LoadLevel("Menu");
                }
            }
            Dashboard.SetValues(Speed, MaxSpeed, Distance, Points, _Player.GetDurability(), _Player.MaxFuel);
            if (Timer <= -1 && NextSpawnTime - Time.time <= 0)
            {
                SpawnCar();
            }
            // The no-collision pool is banked after 1.5 s without a fresh award, once Player has
            // cleared NoCollision. Masking with 5 clears bit 2.
            if ((PointsTimer[0] -= Time.deltaTime) <= 0 && !NoCollision && (NewPoints[1] > 0))
            {
                Points += NewPoints[1];
                NewPoints[1] = 0;
                Bonus &= 5;
            }
            // The opposing-lane pool is banked the same way after the player leaves that lane.
            // Masking with 3 clears bit 4.
            if ((PointsTimer[1] -= Time.deltaTime) <= 0 && !Against && (NewPoints[2] > 0))
            {
                Points += NewPoints[2];
                NewPoints[2] = 0;
                Bonus &= 3;
            }
            // A combo ends 1.5 s after its last crash. Then its pool is banked, bit 1 is cleared,
            // and a laugh plays for combos over 8.
            if (ComboTimer > 0)
            {
                ComboTimer -= Time.deltaTime;
            }
            else if (ComboCount > 0)
            {
                if (ComboCount > 8)
                {
                    Global_Controller.Sounds.PlayLaugh();
                }
                ComboCount = 0;
                Points += NewPoints[0];
                NewPoints[0] = 0;
                Bonus &= 6;
            }
            // pts becomes old minus new Points, which is negative when points were gained. Cash
            // grows by a tenth of the change, so +250 points gives +25 cash.
            pts -= Points;
            if (pts != 0)
            {
                Global_Controller.Cash += (Mathf.Abs(pts) / 10);
            }
        }
    }
}
