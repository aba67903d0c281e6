using UnityEngine;

/// <summary>
/// The stage being played and the saved scores of the stages and of the score mode, in PlayerPrefs.
/// </summary>
public class BasketManager : MonoBehaviour {

    public const string HighScoreSave = "HighScoreSave";
    public const string ScoreModeBestSave = "ScoreModeBestSave";
    public const string ScoreModeComboSave = "ScoreModeComboSave";

    /// <summary>
    /// True while the score mode is the one being played.
    /// </summary>
    public static bool ScoreMode;

    public static int StageNumber;

    /// <summary>
    /// Each stage's high score is saved under HighScoreSave followed by the stage number.
    /// </summary>
    public static int HighScoreLoad(int stage)
    {
        return PlayerPrefs.GetInt(HighScoreSave + stage);
    }

    public static int ScoreModeBest
    {
        get { return PlayerPrefs.GetInt(ScoreModeBestSave); }
        set { PlayerPrefs.SetInt(ScoreModeBestSave, value); }
    }

    public static int ScoreModeCombo
    {
        get { return PlayerPrefs.GetInt(ScoreModeComboSave); }
        set { PlayerPrefs.SetInt(ScoreModeComboSave, value); }
    }
}
