using System;
using System.Collections.Generic;
using Cross.WebService;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankingTests : SceneTest
{
	static readonly string[] RowFields = { "numberText", "scoreText", "nameText", "DateText", "countryText", "levelComboText", "levelText" };
	static readonly string[] HeaderFields = { "userRankingText", "userYourNameText", "userYourNumberText", "userScoreText", "levelNameText", "levelText" };

	RankingManager ranking;

	/// <summary>
	/// The screen as its scene sets it; OnEnable builds the first board when it is activated.
	/// </summary>
	GameObject Screen()
	{
		var row = Child<RankingItem>("RankingItem");
		foreach (var name in RowFields) Set(row, name, Child<Text>(name));
		row.itemChild = new GameObject("ItemChild");
		var go = new GameObject("Ranking");
		// Kept inactive while its fields are set so OnEnable does not build the board early.
		go.SetActive(false);
		ranking = go.AddComponent<RankingManager>();
		Set(ranking, "rankingItem", row);
		Set(ranking, "content", new RectTransform());
		Set(ranking, "rankingItemList", new List<RankingItem>());
		foreach (var name in new[] { "scoreTab", "totalTab", "comboTab" }) Set(ranking, name, Child<Image>(name));
		foreach (var name in HeaderFields) Set(ranking, name, Child<Text>(name));
		Set(ranking, "inputField", Child<InputField>("InputField"));
		return go;
	}

	string Header(string field)
	{
		return Get<Text>(ranking, field).text;
	}

	List<RankingItem> Rows()
	{
		return Get<List<RankingItem>>(ranking, "rankingItemList");
	}

	static string Row(RankingItem item)
	{
		return string.Join("|", Array.ConvertAll(RowFields, f => Get<Text>(item, f).text));
	}

	/// <summary>
	/// Registers a player who plays stage 1 for score, with its combo (int01) and score-mode score (int02).
	/// </summary>
	static string Player(int score, int combo, int scoreMode)
	{
		string id = Register();
		var status = new GameObject("Stage").AddComponent<StagePlayStatusPuzzle>();
		status.Play(1, 1);
		status.Finish(Service.StageResultType.Success, score, 0, null, null, null, null, null, null);
		Service.UpdateInt01(combo, null, null, null);
		Service.UpdateInt02(scoreMode, null, null, null);
		return id;
	}

	[Fact]
	public void BestScoreBoardListsPlayersBestFirst()
	{
		Player(90, 1, 0);
		Service.UpdateUserName("Ann", (Action<User>)null);
		Player(10, 2, 0);
		string me = Player(50, 3, 0);
		// The header total is 50 + 7 = 57. The 1000 saved for stage 4 is left out.
		PlayerPrefs.SetInt(BasketManager.HighScoreSave + 1, 50);
		PlayerPrefs.SetInt(BasketManager.HighScoreSave + 3, 7);
		PlayerPrefs.SetInt(BasketManager.HighScoreSave + 4, 1000);
		// The row shows this time with month, day and hour unpadded.
		server.players[me]["updateDatetime"] = "2026-03-04T09:05:00";
		Screen().SetActive(true);

		Assert.Equal(new[] { "BESTSCORE RANKING", "NO NAME", "2nd", "57" }, Array.ConvertAll(HeaderFields[..4], Header));
		Assert.Equal(3, Rows().Count);
		Assert.StartsWith("1st|90|Ann|", Row(Rows()[0]));
		// A player with no name is listed as NO NAME.
		Assert.Equal("2nd|50|NO NAME|2026-3-4 9:05|" + server.players[me]["countryCode"] + "|ARRIVAL\nSTAGE|3", Row(Rows()[1]));
		Assert.StartsWith("3rd|10|", Row(Rows()[2]));
	}

	[Fact]
	public void OtherBoardsRankTheirFields()
	{
		Player(90, 1, 0);
		Player(10, 2, 40);
		Player(50, 3, 20);
		var go = Screen();
		BasketManager.ScoreMode = true;
		// ScoreMode is static, so it is restored even if activation throws, keeping score mode out
		// of other tests.
		try { go.SetActive(true); }
		finally { BasketManager.ScoreMode = false; }
		Assert.Equal("SCORE MODE RANKING", Header("userRankingText"));
		// The player with a score-mode score of 0 is not listed.
		Assert.Equal(new[] { "1st|40", "2nd|20" }, Rows().ConvertAll(r => Row(r).Substring(0, 6)));
		// The current player is the last one registered, with a score-mode score of 20.
		Assert.Equal("2nd", Header("userYourNumberText"));

		Func<Color[]> tabs = () => Array.ConvertAll(new[] { "scoreTab", "totalTab", "comboTab" }, t => Get<Image>(ranking, t).color);
		// A set name becomes the prefix of the rank line.
		RankingManager.UserName = "NAME";
		ranking.GenerateItemCombo();
		Assert.Equal(new[] { Color.gray, Color.gray, Color.white }, tabs());
		Assert.Equal("NAME : 1st", Header("userYourNumberText"));
		// The combo board orders by combo, highest first.
		Assert.Equal(new[] { "3", "2", "1" }, Rows().ConvertAll(r => Get<Text>(r, "scoreText").text));
		ranking.GenerateItemTotal();
		Assert.Equal(new[] { Color.gray, Color.white, Color.gray }, tabs());
		Assert.Equal("NAME : 2nd", Header("userYourNumberText"));

		// A player who is not listed.
		Service.UserLogin("unknown", (Action<User>)null);
		ranking.GenerateItemTotal();
		Assert.Equal("NAME : ", Header("userYourNumberText"));
	}

	[Fact]
	public void NameSetSavesSendsAndListsTheName()
	{
		string me = Player(10, 0, 0);
		Screen().SetActive(true);
		var input = Get<InputField>(ranking, "inputField");
		// Empty input leaves the name empty.
		ranking.NameSet();
		Assert.Equal(string.Empty, RankingManager.UserName);

		input.text = "Zoe";
		ranking.NameSet();
		Assert.Equal("Zoe", RankingManager.UserName);
		Assert.Equal("Zoe", server.players[me]["userName"]);
		Assert.Equal("Zoe", Header("userYourNameText"));
		Assert.Equal("Zoe", Get<Text>(Rows()[0], "nameText").text);
		// Rebuilding leaves only the current row under content.
		Assert.Equal(1, Get<RectTransform>(ranking, "content").childCount);
	}

	[Fact]
	public void UpdateHidesRowsOutOfView()
	{
		Player(10, 0, 0);
		Player(20, 0, 0);
		var go = Screen();
		go.SetActive(true);
		// 4.5 is past the limit, so the row is hidden.
		Rows()[0].transform.position = new Vector3(0, 4.5f, 0);
		go.SendMessage("Update");
		Assert.False(Rows()[0].itemChild.activeSelf);
		Assert.True(Rows()[1].itemChild.activeSelf);
		// 4.4 is within the limit, so the row is shown again.
		Rows()[0].transform.position = new Vector3(0, 4.4f, 0);
		go.SendMessage("Update");
		Assert.True(Rows()[0].itemChild.activeSelf);
	}
}
