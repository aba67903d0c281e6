/*
 * Tracks per-session playtime and play count, and a once-a-day best score, in PlayerPrefs. On
 * Start it records today's date on first run and clears DailyBest when the date moves on. It then
 * sends the previous session's seconds and play count and zeroes both counters. Update keeps the
 * elapsed time, and quitting or pausing writes it back as whole seconds.
 */
using UnityEngine;
using Cross.WebService;

public class LoginTimer : MonoBehaviour {

    const string OneLoginSecondSave = "OneLoginSecondSave";
    public const string OnePlayCountSave = "OnePlayCountSave";
    public const string DailyBestSave = "DailyBestSave";
    const string YearSave = "YearSave";
    const string MonthSave = "MonthSave";
    const string DaySave = "DaySave";

    /// <summary>
    /// Seconds since the app started, copied from Time.time every frame.
    /// </summary>
    float time;

    /// <summary>
    /// Each property reads or writes PlayerPrefs directly, and an unset key reads as 0; setters do
    /// not save, so the callers below call PlayerPrefs.Save.
    /// </summary>
    public static int OneLoginSecond
    {
        get { return PlayerPrefs.GetInt(OneLoginSecondSave); }
        set { PlayerPrefs.SetInt(OneLoginSecondSave,value); }
    }

    public static int OnePlayCount
    {
        get { return PlayerPrefs.GetInt(OnePlayCountSave); }
        set { PlayerPrefs.SetInt(OnePlayCountSave, value); }
    }

    public static int DailyBest
    {
        get { return PlayerPrefs.GetInt(DailyBestSave); }
        set { PlayerPrefs.SetInt(DailyBestSave, value); }
    }

    public static int Year
    {
        get { return PlayerPrefs.GetInt(YearSave); }
        set { PlayerPrefs.SetInt(YearSave, value); }
    }

    public static int Month
    {
        get { return PlayerPrefs.GetInt(MonthSave); }
        set { PlayerPrefs.SetInt(MonthSave, value); }
    }

    public static int Day
    {
        get { return PlayerPrefs.GetInt(DaySave); }
        set { PlayerPrefs.SetInt(DaySave, value); }
    }

    void Start()
    {
        // Year 0 means no date has been stored yet, so today is written and the reset below does
        // not trigger on first launch.
        if (Year == 0)
        {
            Year = System.DateTime.Today.Year;
            Month = System.DateTime.Today.Month;
            Day = System.DateTime.Today.Day;
            PlayerPrefs.Save();
        }

        // Dates are compared as concatenated digit strings with two-digit month and day, e.g.
        // 2024-1-31 gives "20240131" and 2024-2-1 gives "20240201", so every later day is greater.
        var today = System.DateTime.Today.Year.ToString() + System.DateTime.Today.Month.ToString("00") + System.DateTime.Today.Day.ToString("00");
        var saved = Year.ToString() + Month.ToString("00") + Day.ToString("00");

        if (int.Parse(today) > int.Parse(saved))
        {
            // A new calendar day clears the daily best and stores the new date; the same day or an
            // earlier clock leaves both untouched.
            DailyBest = 0;
            Year = System.DateTime.Today.Year;
            Month = System.DateTime.Today.Month;
            Day = System.DateTime.Today.Day;
            PlayerPrefs.Save();
        }

        print(today);
        print(saved);
        // The last session's figures are sent before the session counters restart.
        DataSend();
        OneLoginSecond = 0;
        OnePlayCount = 0;
        PlayerPrefs.Save();
    }

    void Update()
    {
        time = Time.time;
    }

    void OnApplicationQuit()
    {
        // time is the whole session so far, so it replaces the count rather than adding to it.
        OneLoginSecond = Mathf.FloorToInt(time);
        PlayerPrefs.Save();
    }

    void OnApplicationPause(bool pause)
    {
        // Pausing saves the time too, so a session that ends while paused still keeps its length.
        OneLoginSecond = Mathf.FloorToInt(time);
        PlayerPrefs.Save();
    }

    void DataSend()
    {
        // Sends the player id with the stored login seconds and play count; every other slot is
        // null.
        Service.InsertCommonHistory(3, Utility.GenerateId, null,null,OneLoginSecond, OnePlayCount,null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

    }
}
