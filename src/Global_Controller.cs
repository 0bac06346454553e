/*
 * Holds game-wide settings and references in static fields and loads them from PlayerPrefs in
 * Awake on the first instance, which survives scene loads. Any later copy destroys itself, because
 * the static Instance flag is already true. Cash is saved on each level load, and Update moves on
 * to the next music track once the current one stops while the game is not paused.
 */
using UnityEngine;
using GameAnalyticsSDK;

    public class Global_Controller : MonoBehaviour
    {
		public static float M = 2.43f;
		public static Vector3 Calibration;
        public static int Player_Car;
        public static float Cash;
        public static bool Ads;
        public static float MusicVolume;
        public static float SoundVolume;
        public static bool Vibrations;
        public static bool Gyroscope;
        public static bool GUIDisabled = false;
		public static Game_Control Game_Controller;
        public static bool Instance { get; set; }
        public static MenuState Menu_State;     //State of menu
		public static Sounds_Controller Sounds;
		//Awake
        void Awake()
        {
            // Instance is static, so a copy created by reloading a scene sees true here.
            if (Instance)
            {
                Destroy(gameObject);
            }
            else
            {
                Instance = true;
                DontDestroyOnLoad(gameObject);
                Application.targetFrameRate = 60;
                MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.7f);
                SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 0.7f);
                Cash = PlayerPrefs.GetFloat("Cash");
                Vibrations = PlayerPrefs.GetInt("Vibrations") == 1;
                Gyroscope = PlayerPrefs.GetInt("Gyroscope") == 1;
				// Sounds_Controller must sit on the same GameObject; the saved volumes are applied
				// to it straight away.
				Sounds = GetComponent<Sounds_Controller>();
				Sounds.SetMusicVolume (MusicVolume);
				Sounds.SetSoundVolume (SoundVolume);
                GUIDisabled = false;
            }
        }
		//Called when new level is loaded
		void OnLevelWasLoaded(int level)
		{
            PlayerPrefs.SetFloat("Cash", Cash);  //Saving player's cash
		}
		// Use this for initialization
		void Start () {
			GameAnalytics.Initialize(); //Analytics
		}
		
		// Update is called once per frame
		void Update () {
			//Checking is music is still playing
			if (!Sounds.IsPlaying() && !Pause.IsPaused)
			{
				// PlayMusic ignores an index past the end of MusicLoop, so after the last track
				// this call has no effect.
				Sounds.PlayMusic(Sounds.AmbientID + 1);
			}
		}
    }
