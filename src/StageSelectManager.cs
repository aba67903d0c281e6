using UnityEngine;

public class StageSelectManager : MonoBehaviour {

    public const string LevelSave = "LevelSave";

    /// <summary>
    /// The arrival stage: the highest stage reached.
    /// </summary>
    public static int Level
    {
        get { return PlayerPrefs.GetInt(LevelSave); }
        set { PlayerPrefs.SetInt(LevelSave, value); }
    }
}
