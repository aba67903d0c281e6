/*
 * Builds and shows the online ranking boards. Each tab method highlights its tab, fills the
 * player's header texts, destroys the current rows and requests a board from RankingService. When
 * the reply arrives it clones the rankingItem prefab under content once per row, marking the
 * player's own rank by matching generateId with Utility.GenerateId. OnEnable opens the score mode
 * or best score board depending on BasketManager.ScoreMode, and Update hides rows outside a fixed
 * vertical band. The player's name and total score persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross.WebService;
using UnityEngine.UI;

public class RankingManager : MonoBehaviour {

    /// <summary>
    /// Prefab cloned once per ranking row.
    /// </summary>
    [SerializeField]
    RankingItem rankingItem;
    [SerializeField]
    RectTransform content;
    /// <summary>
    /// Rows now on screen; each rebuild destroys them and assigns a new list, and the reply
    /// callbacks compare against it by reference.
    /// </summary>
    [SerializeField]
    List<RankingItem> rankingItemList;

    [SerializeField]
    Image scoreTab;
    [SerializeField]
    Image totalTab;
    [SerializeField]
    Image comboTab;
    /// <summary>
    /// tab1 marks the selected tab and tab2 the others.
    /// </summary>
    [SerializeField]
    Sprite tab1;
    [SerializeField]
    Sprite tab2;

    [SerializeField]
    Text userRankingText;
    [SerializeField]
    Text userYourNameText;
    [SerializeField]
    Text userYourNumberText;
    [SerializeField]
    Text userScoreText;

    [SerializeField]
    InputField inputField;
    [SerializeField]
    Text levelNameText;
    [SerializeField]
    Text levelText;

    public const string TotalScoreSave = "TotalScoreSave";
    public const string UserNameSave = "UserNameSave";

    /// <summary>
    /// Read by the total board; the setter does not call PlayerPrefs.Save.
    /// </summary>
    public static int TotalScore
    {
        get { return PlayerPrefs.GetInt(TotalScoreSave); }
        set { PlayerPrefs.SetInt(TotalScoreSave, value); }
    }

    public static string UserName
    {
        get { return PlayerPrefs.GetString(UserNameSave); }
        set { PlayerPrefs.SetString(UserNameSave, value); }
    }

    void OnEnable()
    {
        if (BasketManager.ScoreMode)
        {
            GenerateItemScoreMode();
        }
        else { GenerateItemHigh(); }
    }

    void Update()
    {
        if (rankingItemList != null && rankingItemList.Count > 0)
        {
            for (int i = 0, max = rankingItemList.Count; i < max; i++)
            {
                if (rankingItemList[i] == null)
                {
                    continue;
                }
                // Rows whose world y lies outside ±4.453 hide their child, e.g. y 5.0 is hidden
                // and y -2.0 is shown; the row object itself stays active.
                if (rankingItemList[i].transform.position.y > 4.453f || rankingItemList[i].transform.position.y < -4.453f)
                {
                    rankingItemList[i].itemChild.gameObject.SetActive(false);
                }
                else
                {
                    rankingItemList[i].itemChild.gameObject.SetActive(true);
                }
            }
        }
    }

    public void NameSet()
    {
        // Empty input does nothing. Otherwise the name is saved locally and sent to the server,
        // the best score board is rebuilt whichever tab was open, and the field is cleared.
        if (inputField.text.Length > 0)
        {
            UserName = inputField.text;
            RankingService.UpdateName(inputField.text);
            GenerateItemHigh();
            inputField.text = string.Empty;
        }
    }
    /// <summary>
    /// ベストスコア
    /// </summary>
    public void GenerateItemHigh()
    {
        scoreTab.sprite = tab1;
        totalTab.sprite = tab2;
        comboTab.sprite = tab2;

        scoreTab.color = Color.white;
        totalTab.color = Color.gray;
        comboTab.color = Color.gray;


        userRankingText.text = "BESTSCORE RANKING";
        userYourNumberText.text = string.Empty;
        if (string.IsNullOrEmpty(UserName))
        {
            userYourNameText.text = "NO NAME";
        }
        else
        {
            userYourNameText.text = UserName;
        }

        bool rankInFlg = false;
        levelNameText.text = "ARRIVAL STAGE";


        // The stage set is loaded before StageMax is read.
        StageBasket.StageSet(1);


        // The chosen level is clamped to the stage count, e.g. Level 12 with StageMax 10 becomes
        // 10 and is shown as 10.
        if (StageSelectManager.Level > StageBasket.StageMax)
        {
            StageSelectManager.Level = StageBasket.StageMax;
        }
        levelText.text = string.Empty + StageSelectManager.Level;

        // Sums the saved high score of stages 1 through StageMax, e.g. three stages with 100, 250
        // and 0 give 350.
        int score = 0;
        for (int i = 0, max = StageBasket.StageMax; i < max; i++)
        {
            score += BasketManager.HighScoreLoad(i + 1);
        }

        //スコア入れ
        userScoreText.text = score.ToString();

        // Destroys every row's GameObject and swaps in a fresh list, which also marks any pending
        // reply as stale.
        if (rankingItemList != null || rankingItemList.Count != 0)
        {
            for (int i = 0, max = rankingItemList.Count; i < max; i++)
            {
                Destroy(rankingItemList[i].gameObject);
            }
            rankingItemList = new List<RankingItem>();
        }

        // Rows arrive asynchronously; a reply that comes after another board was chosen finds a
        // newer list and is dropped.
        List<RankingItem> items = rankingItemList;
        RankingService.LoadRankingScore(m =>
        {
            if (items != rankingItemList || m == null || m.list.Length == 0 || m.list[0] == null) { return; }
            for (int i = 0, max = m.list.Length; i < max; i++)
            {
                if (m.list[i] == null)
                {
                    continue;
                }

                // The player's rank is the row index plus one; if the id is absent, the rank text
                // stays empty as set above.
                if (m.list[i].generateId == Utility.GenerateId)
                {
                    if (i + 1 == 1) { userYourNumberText.text = (i + 1) + "st"; }
                    if (i + 1 == 2) { userYourNumberText.text = (i + 1) + "nd"; }
                    if (i + 1 == 3) { userYourNumberText.text = (i + 1) + "rd"; }
                    if (i + 1 > 3) { userYourNumberText.text = (i + 1) + "th"; }
                    rankInFlg = true;
                }

                // Only the first 100 rows are drawn, but the rank is still found in later rows,
                // e.g. a player at index 149 reads "150th" with no row of their own.
                if (i < 100)
                {
                    RankingItem item = Instantiate(rankingItem);
                    item.transform.SetParent(content, false);
                    // Best score rows show score, and int01 as the arrival stage.
                    item.Initialize(i + 1, m.list[i].score.Value, m.list[i].userName, m.list[i].updateDatetime, m.list[i].countryCode, m.list[i].int01.Value, 0);
                    rankingItemList.Add(item);
                    item.gameObject.SetActive(true);
                }
            }
        });
    }

    /// <summary>
    /// Score mode board: highlights the same tab as the total board and shows the player's score
    /// mode best and best combo.
    /// </summary>
    public void GenerateItemScoreMode()
    {
        scoreTab.sprite = tab2;
        totalTab.sprite = tab1;
        comboTab.sprite = tab2;

        scoreTab.color = Color.gray;
        totalTab.color = Color.white;
        comboTab.color = Color.gray;

        userRankingText.text = "SCORE MODE RANKING";
        userYourNumberText.text = string.Empty;
        if (string.IsNullOrEmpty(UserName))
        {
            userYourNameText.text = "NO NAME";
        }
        else
        {
            userYourNameText.text = UserName;
        }

        bool rankInFlg = false;
        levelNameText.text = "BEST COMBO";
        // The header figure is the stored score mode combo, not a server value.
        levelText.text = string.Empty + BasketManager.ScoreModeCombo;


        StageBasket.StageSet(1); //ステージ設定


        if (StageSelectManager.Level > StageBasket.StageMax)
        {
            StageSelectManager.Level = StageBasket.StageMax;
        }

        int score = 0;
        for (int i = 0, max = StageBasket.StageMax; i < max; i++)
        {
            score += BasketManager.HighScoreLoad(i + 1);
        }

        //スコア入れ
        userScoreText.text = BasketManager.ScoreModeBest.ToString();

        if (rankingItemList != null || rankingItemList.Count != 0)
        {
            for (int i = 0, max = rankingItemList.Count; i < max; i++)
            {
                Destroy(rankingItemList[i].gameObject);
            }
            rankingItemList = new List<RankingItem>();
        }

        // Same stale-reply guard as the best score board.
        List<RankingItem> items = rankingItemList;
        RankingService.LoadRankingInt02(m =>
        {
            if (items != rankingItemList || m == null || m.list.Length == 0 || m.list[0] == null) { return; }
            for (int i = 0, max = m.list.Length; i < max; i++)
            {
                if (m.list[i] == null)
                {
                    continue;
                }
                // Rows with int02 of zero are skipped but keep their index, so ranks can jump,
                // e.g. if the second row is zero the first shown rows read 1st and 3rd.
                if (m.list[i].int02.Value == 0)
                {
                    continue;
                }

                if (m.list[i].generateId == Utility.GenerateId)
                {
                    if (i + 1 == 1) { userYourNumberText.text = (i + 1) + "st"; }
                    if (i + 1 == 2) { userYourNumberText.text = (i + 1) + "nd"; }
                    if (i + 1 == 3) { userYourNumberText.text = (i + 1) + "rd"; }
                    if (i + 1 > 3) { userYourNumberText.text = (i + 1) + "th"; }
                    rankInFlg = true;
                }
                // No 100-row cap here: every non-zero row gets an item.
                RankingItem item = Instantiate(rankingItem);
                item.transform.SetParent(content, false);
                // int02 is the score and int03 the level, and type 1 labels it best combo.
                item.Initialize(i + 1, m.list[i].int02.Value, m.list[i].userName, m.list[i].updateDatetime, m.list[i].countryCode, m.list[i].int03.Value, 1);
                rankingItemList.Add(item);
                item.gameObject.SetActive(true);
            }
        });
    }

    /// <summary>
    /// Total board: shows the locally stored TotalScore and puts the name and rank together in
    /// userYourNumberText, leaving userYourNameText as it was.
    /// </summary>
    public void GenerateItemTotal()
    {
        scoreTab.sprite = tab2;
        totalTab.sprite = tab1;
        comboTab.sprite = tab2;

        scoreTab.color = Color.gray;
        totalTab.color = Color.white;
        comboTab.color = Color.gray;

        userRankingText.text = "TOTALSCORE RANKING";
        // Until the reply arrives, the label shows only the name prefix, with "YOU" for an empty
        // name.
        if (string.IsNullOrEmpty(UserName))
        {
            userYourNumberText.text = "YOU : ";
        }
        else
        {
            userYourNumberText.text = UserName + " : ";
        }

        bool rankInFlg = false;
        userScoreText.text = TotalScore.ToString();

        if (rankingItemList != null || rankingItemList.Count != 0)
        {
            for (int i = 0, max = rankingItemList.Count; i < max; i++)
            {
                Destroy(rankingItemList[i].gameObject);
            }
            rankingItemList = new List<RankingItem>();
        }

        List<RankingItem> items = rankingItemList;
        RankingService.LoadRankingTotal(m =>
        {
            if (items != rankingItemList || m == null || m.list.Length == 0 || m.list[0] == null) { return; }

            for (int i = 0, max = m.list.Length; i < max; i++)
            {
                if (m.list[i] == null)
                {
                    continue;
                }
                if (m.list[i].generateId == Utility.GenerateId)
                {
                    // The suffix is chosen from the zero-based index, e.g. i 0 gives "1st" and i 4
                    // gives "5th".
                    string rank = (i + 1) + (i == 0 ? "st" : i == 1 ? "nd" : i == 2 ? "rd" : "th");
                    if (string.IsNullOrEmpty(UserName))
                    {
                        userYourNumberText.text = "YOU : " + rank;
                    }
                    else
                    {
                        userYourNumberText.text = UserName + " : " + rank;
                    }
                    rankInFlg = true;
                }

                RankingItem item = Instantiate(rankingItem);
                item.transform.SetParent(content, false);
                // total is the score and int01 the level; type 2 makes the row label it best
                // combo.
                item.Initialize(i + 1, m.list[i].total.Value, m.list[i].userName, m.list[i].updateDatetime, m.list[i].countryCode, m.list[i].int01.Value, 2);
                rankingItemList.Add(item);
                item.gameObject.SetActive(true);
            }
            // If the player's id was not in the reply, the label goes back to the prefix with no
            // rank.
            if (rankInFlg == false)
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    userYourNumberText.text = "YOU : ";
                }
                else
                {
                    userYourNumberText.text = UserName + " : ";
                }
            }
        });
    }

    /// <summary>
    /// Combo board: same flow as the total board, using the int01 ranking and leaving userScoreText
    /// as it was.
    /// </summary>
    public void GenerateItemCombo()
    {
        scoreTab.sprite = tab2;
        totalTab.sprite = tab2;
        comboTab.sprite = tab1;

        scoreTab.color = Color.gray;
        totalTab.color = Color.gray;
        comboTab.color = Color.white;

        userRankingText.text = "COMBO RANKING";

        if (string.IsNullOrEmpty(UserName))
        {
            userYourNumberText.text = "YOU : ";
        }
        else
        {
            userYourNumberText.text = UserName + " : ";
        }

        bool rankInFlg = false;
        if (rankingItemList != null || rankingItemList.Count != 0)
        {
            for (int i = 0, max = rankingItemList.Count; i < max; i++)
            {
                Destroy(rankingItemList[i].gameObject);
            }
            rankingItemList = new List<RankingItem>();
        }

        List<RankingItem> items = rankingItemList;
        RankingService.LoadRankingInt01(m =>
        {
            if (items != rankingItemList || m == null || m.list.Length == 0 || m.list[0] == null) { return; }
            for (int i = 0, max = m.list.Length; i < max; i++)
            {
                if (m.list[i] == null)
                {
                    continue;
                }

                if (m.list[i].generateId == Utility.GenerateId)
                {
                    string rank = (i + 1) + (i == 0 ? "st" : i == 1 ? "nd" : i == 2 ? "rd" : "th");
                    if (string.IsNullOrEmpty(UserName))
                    {
                        userYourNumberText.text = "YOU : " + rank;
                    }
                    else
                    {
                        userYourNumberText.text = UserName + " : " + rank;
                    }
                    rankInFlg = true;
                }

                RankingItem item = Instantiate(rankingItem);
                item.transform.SetParent(content, false);
                // int01 fills both the score and the level column, and type 3 labels the latter
                // best combo.
                item.Initialize(i + 1, m.list[i].int01.Value, m.list[i].userName, m.list[i].updateDatetime, m.list[i].countryCode, m.list[i].int01.Value, 3);
                rankingItemList.Add(item);
                item.gameObject.SetActive(true);
            }
            if (!rankInFlg)
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    userYourNumberText.text = "YOU : ";
                }
                else
                {
                    userYourNumberText.text = UserName + " : ";
                }
            }
        });
    }
}
