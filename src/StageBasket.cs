using UnityEngine;

public class StageBasket : MonoBehaviour {

    /// <summary>
    /// The stage table: each stage's clear point, 0 for a stage with no target.
    /// </summary>
    static int[] stageTable = new int[0];

    public static int StageMax
    {
        get { return stageTable.Length; }
    }

    /// <summary>
    /// The table is the same whichever stage it is set up from.
    /// </summary>
    public static void StageSet(int stage)
    {
        stageTable = new int[] { Constants.STAGE1_CLEAR_POINT, Constants.STAGE2_CLEAR_POINT, 0 };
    }
}
