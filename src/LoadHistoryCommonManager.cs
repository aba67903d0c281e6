/*
 * Shows the player's and the world's average score and success rate. LoadServerData fires the user
 * and the all-players requests together. Each callback fills its own pair of labels from the first
 * list entry and then shows them. Both callbacks write the same two shared headings in Japanese or
 * English, so replies can arrive in either order.
 */
using UnityEngine;
using UnityEngine.UI;
using Cross.WebService;
using Cross;

public class LoadHistoryCommonManager : MonoBehaviour {

    [SerializeField]
    private Text loadHistoryCommonUserAvgScoreText;
    [SerializeField]
    private Text loadHistoryCommonUserFailureRateText;
    [SerializeField]
    private Text loadHistoryCommonAllAvgScoreText;
    [SerializeField]
    private Text loadHistoryCommonAllFailureRateText;
    [SerializeField]
    private Text AvgScoreText;
    [SerializeField]
    private Text FailureRateText;

    /// <summary>
    /// Takes a JsonOperation so it can serve as a completion callback; the operation itself is
    /// ignored and both figures are reloaded.
    /// </summary>
    public void ServerScoreActive(JsonOperation jo)
    {
        LoadServerData();
    }

    private void LoadServerData()
    {
        LoadHistoryCommonService.LoadLoadHistoryCommonUser(m =>
        {
            // A null reply, an empty list or a null first entry returns early, so the labels keep
            // their prior text and visibility.
            if (m == null || m.list.Length == 0 || m.list[0] == null) { return; }
            if (Utility.Japanese == true)
            {
                loadHistoryCommonUserAvgScoreText.text = "あなた  " + m.list[0].avgScore.Value.ToString();
                // The server sends a failure rate and the label shows its complement, e.g.
                // failureRate 25 displays "75 %".
                loadHistoryCommonUserFailureRateText.text = "あなた  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "平均スコア";
                FailureRateText.text = "成功率";
            }
            else
            {
                loadHistoryCommonUserAvgScoreText.text = "Your  " + m.list[0].avgScore.Value.ToString();
                loadHistoryCommonUserFailureRateText.text = "Your  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "Average";
                FailureRateText.text = "Success Rate";
            }
            // Labels are made visible only after their text is set.
            loadHistoryCommonUserAvgScoreText.gameObject.SetActive(true);
            loadHistoryCommonUserFailureRateText.gameObject.SetActive(true);
        });

        LoadHistoryCommonService.LoadLoadHistoryCommonAll(m =>
        {
            if (m == null || m.list.Length == 0 || m.list[0] == null){ return; }
            if (Utility.Japanese == true)
            {
                loadHistoryCommonAllAvgScoreText.text = "世界  " + m.list[0].avgScore.Value.ToString();
                loadHistoryCommonAllFailureRateText.text = "世界  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "平均スコア";
                FailureRateText.text = "成功率";
            }
            else
            {
                loadHistoryCommonAllAvgScoreText.text = "World  " + m.list[0].avgScore.Value.ToString();
                // Same complement as the user figure, e.g. failureRate 40 displays "World  60 %".
                loadHistoryCommonAllFailureRateText.text = "World  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "Average";
                FailureRateText.text = "Success Rate";
            }
            loadHistoryCommonAllAvgScoreText.gameObject.SetActive(true);
            loadHistoryCommonAllFailureRateText.gameObject.SetActive(true);
        });
    }
}
