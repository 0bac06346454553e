/*
 * Keeps a static table of achievements whose progress is loaded from PlayerPrefs when the
 * component starts and written back when the application quits. Other code advances or clears
 * entries by array index through the static Progress and Reset methods. The array is null until
 * Init runs from Start, so those calls need Start to have run first. Progress is clamped to each
 * entry's target, so a finished entry stays at its target, and the save keys come from the array
 * index rather than the ID string.
 */
using UnityEngine;

public class Achievement_Controller : MonoBehaviour
{
    /// <summary>
    /// Because this is a struct, the static methods change elements in place through
    /// AchievementList[index]; copying an element into a local would change only the copy.
    /// </summary>
    private struct Achievement
    {
        public string ID;
        public string Name;
        public float Points;
        public float Progress;
        public float DestProgress;
        public bool Incrementable;
    }
    /// <summary>
    /// Shared by every instance of the component and rebuilt by Init on each Start.
    /// </summary>
    static Achievement[] AchievementList;
	// Use this for initialization
	void Start ()
	{
        Init();
	}

    /// <summary>
    /// Adds value only while the entry is below its target, then clamps it. Example: Progress 8,
    /// DestProgress 10, value 5 gives 13, clamped to 10, and later calls do nothing. ID here is an
    /// array index, not the string ID field.
    /// </summary>
    public static void Progress(int ID, float value)
    {
        if (AchievementList[ID].Progress < AchievementList[ID].DestProgress)
        {
            AchievementList[ID].Progress += value;
            if (AchievementList[ID].Progress >= AchievementList[ID].DestProgress)
            {
                AchievementList[ID].Progress = AchievementList[ID].DestProgress;
            }
        }
    }

    void OnApplicationQuit()
    {
        for (int i = 0; i < AchievementList.Length; i++)
        {
            // The key is "Achievement" plus the index, matching the keys Init reads back.
            PlayerPrefs.SetFloat("Achievement" + i, AchievementList[i].Progress);
        }
    }

    /// <summary>
    /// Completed achievements keep their progress; only an unfinished one returns to zero.
    /// </summary>
    public static void Reset(int id)
    {
        if (AchievementList[id].Progress < AchievementList[id].DestProgress)
        {
            AchievementList[id].Progress = 0;
        }
    }

    /// <summary>
    /// With all true, every entry is zeroed, completed ones included.
    /// </summary>
    public static void Reset(bool all)
    {
        for (int i = 0; i < AchievementList.Length; i++)
        {
            // With all = false, only unfinished non-incrementable (per-run) achievements are
            // cleared, and incrementable ones keep accumulating.
            if (all || (!AchievementList[i].Incrementable && AchievementList[i].Progress < AchievementList[i].DestProgress))
            {
                AchievementList[i].Progress = 0;
            }
        }
    }

    private void Init()
    {
        // The definitions come from code each time; only Progress is persisted, so points, targets
        // and flags always come from this table. Each ID string equals its position in the array.
        AchievementList = new[]
        {
            new Achievement()
            {
                ID = "0",
                Name = "Zniżka 10%",
                Points = 10,
                Progress = 0,
                DestProgress = 10,
                Incrementable = true
            },
            new Achievement()
            {
                ID = "1",
                Name = "Zniżka 30%",
                Points = 50,
                Progress = 0,
                DestProgress = 50,
                Incrementable = true
            },
            new Achievement()
            {
                ID = "2",
                Name = "Zniżka 50%",
                Points = 100,
                Progress = 0,
                DestProgress = 100,
                Incrementable = true
            },
            new Achievement()
            {
                ID = "3",
                Name = "Ostrożny kierowca",
                Points = 10,
                Progress = 0,
                DestProgress = 2,
                Incrementable = false
            },
            new Achievement()
            {
                ID = "4",
                Name = "[TUTAJ JAKIS TEKST]",
                Points = 10,
                Progress = 0,
                DestProgress = 5,
                Incrementable = false
            },
            new Achievement()
            {
                ID = "5",
                Name = "[Inny tekst]",
                Points = 10,
                Progress = 0,
                DestProgress = 10,
                Incrementable = false
            },
            new Achievement()
            {
                ID = "6",
                Name = "Niemiec płakał jak sprzedawał",
                Points = 100,
                Progress = 0,
                DestProgress = 1,
                Incrementable = false
            },
            new Achievement()
            {
                ID = "7",
                Name = "Combo 15",
                Points = 10,
                Progress = 0,
                DestProgress = 15,
                Incrementable = false
            },
            new Achievement()
            {
                ID = "8",
                Name = "Combo 20",
                Points = 10,
                Progress = 0,
                DestProgress = 20,
                Incrementable = false
            },
            new Achievement()
            {
                ID = "9",
                Name = "Combo 30",
                Points = 10,
                Progress = 0,
                DestProgress = 30,
                Incrementable = false
            },
            new Achievement()
            {
                ID = "10",
                Name = "Zwyrodnienie stawu kciukowego",
                Points = 10,
                Progress = 0,
                DestProgress = 8,
                Incrementable = true
            }
        };
        for (int i = 0; i < AchievementList.Length; i++)
        {
            // A missing key reads as 0, so a first run starts every entry at zero; stored values
            // replace the zeros set above and are not clamped to DestProgress here.
            AchievementList[i].Progress = PlayerPrefs.GetFloat("Achievement" + i);
        }
    }

}
