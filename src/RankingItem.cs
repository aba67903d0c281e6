/*
 * One row of the ranking list: Initialize writes rank, score, name, date, country and a level or
 * combo figure into its Text fields. itemChild is the part RankingManager hides when the row
 * scrolls out of view.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingItem : MonoBehaviour {

    [SerializeField]
    Text numberText;
    [SerializeField]
    Text scoreText;
    [SerializeField]
    Text nameText;
    [SerializeField]
    Text DateText;
    [SerializeField]
    Text countryText;
    [SerializeField]
    Text levelComboText;
    [SerializeField]
    Text levelText;

    public GameObject itemChild;

    public void Initialize(int number, int score,string name,System.DateTime date,string country, int level,int rankingType)
    {

        // Ranks 1 to 3 get ordinal suffixes and ranks above 3 show the bare number; 0 or less
        // leaves the previous text.
        if (number == 1) { numberText.text = number + "st"; }
        if (number == 2) { numberText.text = number + "nd"; }
        if (number == 3) { numberText.text = number + "rd"; }
        if (number > 3) { numberText.text = number.ToString(); }

        scoreText.text = string.Empty + score;

        // A null or empty name shows as "NO NAME".
        if (string.IsNullOrEmpty(name))
        {
            nameText.text = "NO NAME";
        }
        else
        {
            nameText.text = name;
        }

        // Only the minutes are zero-padded, e.g. 9:05 shows as "9:05".
        DateText.text = string.Empty + date.Year + "-" + date.Month + "-" + date.Day + " " + date.Hour + ":" + date.Minute.ToString("00");

        countryText.text = string.Empty + country + string.Empty;

        // Type 0 labels the last figure as the arrival stage; every other type labels it best
        // combo, with the same number shown.
        if (rankingType == 0)
        {
            levelComboText.text = "ARRIVAL\nSTAGE";
            levelText.text = string.Empty + level;
        }
        else
        {
            levelComboText.text = "BEST\nCOMBO";
            levelText.text = string.Empty + level;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
