using System.Globalization;
using Cross.WebService;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageStatisticsTests : SceneTest
{
	static readonly string[] TextFields = { "loadHistoryCommonUserAvgScoreText", "loadHistoryCommonUserFailureRateText", "loadHistoryCommonAllAvgScoreText", "loadHistoryCommonAllFailureRateText", "AvgScoreText", "FailureRateText" };

	static void PlayStage(int stage, Service.StageResultType result, int score)
	{
		var status = new GameObject("Stage").AddComponent<StagePlayStatusPuzzle>();
		status.Play(stage, 1);
		status.Finish(result, score, 0, null, null, null, null, null, null);
	}

	static Text[] Screen(out LoadHistoryCommonManager manager)
	{
		manager = new GameObject("Statistics").AddComponent<LoadHistoryCommonManager>();
		var texts = new Text[TextFields.Length];
		for (int i = 0; i < texts.Length; i++)
		{
			texts[i] = Set(manager, TextFields[i], Child<Text>(TextFields[i]));
			// All start hidden, so a shown text proves ServerScoreActive turned it on.
			texts[i].gameObject.SetActive(false);
		}
		return texts;
	}

	[Fact]
	public void ShowsPlayerAndWorldFiguresOfTheStage()
	{
		Register();
		PlayStage(7, Service.StageResultType.Failure, 10);
		Register();
		PlayStage(7, Service.StageResultType.Success, 30);
		PlayStage(7, Service.StageResultType.Success, 50);
		PlayStage(8, Service.StageResultType.Failure, 0);
		LoadHistoryCommonManager manager;
		var texts = Screen(out manager);
		BasketManager.StageNumber = 7;
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			manager.ServerScoreActive(null);
			// The player's two plays average (30 + 50) / 2 = 40 with 2 of 2 succeeding. Stage 7
			// overall averages (10 + 30 + 50) / 3 = 30 with 2 of 3 succeeding, which is 66.66667
			// %. The stage 8 play is not counted.
			Assert.Equal(new[] { "Your  40", "Your  100 %", "World  30", "World  66.66667 %", "Average", "Success Rate" }, System.Array.ConvertAll(texts, t => t.text));
			Assert.All(texts[..4], t => Assert.True(t.gameObject.activeSelf));

			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			manager.ServerScoreActive(null);
			Assert.Equal(new[] { "あなた  40", "あなた  100 %", "世界  30", "世界  66.66667 %", "平均スコア", "成功率" }, System.Array.ConvertAll(texts, t => t.text));
		}
		finally
		{
			// The UI culture is restored so other tests do not run in ja-JP.
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void StageWithoutRowsKeepsTextsHidden()
	{
		Register();
		PlayStage(7, Service.StageResultType.Success, 30);
		LoadHistoryCommonManager manager;
		var texts = Screen(out manager);
		BasketManager.StageNumber = 9;
		manager.ServerScoreActive(null);
		// Stage 9 has no rows, so even the labels stay hidden.
		Assert.All(texts, t => Assert.False(t.gameObject.activeSelf));
	}
}
