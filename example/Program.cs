// Starts the game's scripts as the engine would: the stand-in game server, then Main, then each
// screen set up as its scene sets it (a GameObject per script, a component per serialized field),
// driven by the engine's messages, with what each screen shows printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Cross.WebService;
using GooglePlayGames;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game's scripts by hand against an in-memory server, one screen after another. Every
/// JsonOperation is pointed at that server through an environment setting. Frame stands in for the
/// engine's clock and message loop, and Set and Child fill serialized fields by reflection.
/// GUI.drawn is the shared buffer that each pass fills and Frame clears. The order of the screens
/// matters: the player's id is saved before other players register, and the history rows that the
/// stage plays post are what the later prints read back.
/// </summary>
static class Program
{
	static void Main()
	{
		using (var server = new GameServer.GameServer())
		{
			// JsonOperation swaps the scheme, host and port of every service URL for this value,
			// so each request reaches this listener whatever host the services name.
			Environment.SetEnvironmentVariable(JsonOperation.ServerSetting, server.Url);

			Screen("Start");
			new GameObject("Main").AddComponent<global::Main>().gameObject.SendMessage("Start");

			Screen("Player account");
			Service.UserRegister(u => Console.WriteLine("registered " + u.generateId));
			// GenerateId follows Service's current user, which the registrations below change, so
			// the id is kept here for the later login.
			string me = Utility.GenerateId;
			// The player's best combo, and score-mode score and combo.
			Service.UpdateInt01(4, null, null, null);
			Service.UpdateInt02(31, null, null, null);
			Service.UpdateInt03(6, null, null, null);

			Screen("In-game score board");
			InGameBoard();

			Screen("Stage play report");
			// Two other players play stage 1, then the player logs in again and plays it.
			foreach (var score in new[] { 25, 5 })
			{
				// The cast picks the Action<User> overload for a null callback.
				Service.UserRegister((Action<User>)null);
				// Success follows the score: 25 counts as a success and 5 as a failure.
				PlayStage(1, score, score > 10);
			}
			Service.UserLogin(me, (Action<User>)null);
			PlayStage(1, 15, true);
			// Rows hands back a copy taken under the server's lock, so this loop doesn't share the
			// list that the listener thread appends to.
			foreach (var row in server.Rows("insertCommonHistory"))
				Console.WriteLine("common history: player " + row["string01"] + ", stage " + row["int01"] + ", success " + row["int03"] + ", score " + row["int10"]);

			Screen("Stage statistics");
			StageStatistics();

			Screen("Leaderboards");
			Leaderboards();

			Screen("LoginTimer");
			var timer = new GameObject("LoginTimer");
			timer.AddComponent<LoginTimer>();
			timer.SendMessage("Start");
			Frame(timer, 12.5f);
			timer.SendMessage("OnApplicationQuit");
			Console.WriteLine("quit after 12.5 s: OneLoginSecond " + LoginTimer.OneLoginSecond);
			timer.SendMessage("Start");
			// FindLast takes the latest row of type 3, the one the print below reads as the second
			// Start's report.
			var sent = server.Rows("insertCommonHistory").FindLast(r => r["type"] == "3");
			Console.WriteLine("new start sent login seconds " + sent["int01"] + ", plays " + sent["int02"] + "; OneLoginSecond now " + LoginTimer.OneLoginSecond);

			Screen("Google Play Games");
			new GameObject("GooglePlayGamesManager").AddComponent<GooglePlayGamesManager>().gameObject.SendMessage("Awake");
			GooglePlayGamesManager.SignIn(() => Console.WriteLine("signed in: " + GooglePlayGamesManager.googlePlaySignIn));
			GooglePlayGamesManager.GooglePlayScoreSet(42, "leaderboard_best_score");
			Console.WriteLine("leaderboard_best_score holds " + PlayGamesPlatform.Instance.leaderboards["leaderboard_best_score"]);
			GooglePlayGamesManager.SignOut();
			Console.WriteLine("signed out: signed in " + GooglePlayGamesManager.googlePlaySignIn);

			Screen("Local score database");
			LocalScoreDatabase();
		}
	}

	static void Screen(string name)
	{
		Console.WriteLine();
		Console.WriteLine("== " + name);
	}

	/// <summary>
	/// Sets a serialized field as the scene would.
	/// </summary>
	static T Set<T>(Component component, string field, T value)
	{
		// GetField looks at both public and non-public instance fields, so private serialized
		// fields can be filled. A wrong name makes GetField return null, and the SetValue call
		// then throws. Returning value lets callers keep the component they created.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
		return value;
	}

	static T Child<T>(string name) where T : Component, new()
	{
		// Each component gets a GameObject of its own; no parent is set.
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// One frame at the given time: Update, then OnGUI, printing what the pass drew.
	/// </summary>
	static void Frame(GameObject go, float time)
	{
		// deltaTime is the gap since the previous frame: a frame at 70 followed by one at 71 gives
		// deltaTime 1. The time is set before Update so the scripts read the new value.
		UnityEngine.Time.deltaTime = time - UnityEngine.Time.time;
		UnityEngine.Time.time = time;
		go.SendMessage("Update");
		go.SendMessage("OnGUI");
		// Prints only when the pass drew something. {0,5} right-aligns the time in five
		// characters, and newlines are flattened so each frame takes one console line.
		if (GUI.drawn.Count > 0) Console.WriteLine(string.Format("{0,5}s  {1}", time, string.Join(" | ", GUI.drawn).Replace("\n", " ")));
		// Clearing here keeps the next frame's output to its own pass.
		GUI.drawn.Clear();
	}

	static void InGameBoard()
	{
		var board = new GameObject("ScoreBoard");
		board.AddComponent<PlayerOperation_ScoreManagerScript>();
		var game = board.AddComponent<GameControllerScript>();
		board.SendMessage("Start");
		Frame(board, 1);
		// The shooting scores 12 with two clean shots.
		game.gameBeanObj.scoreCurrentStage = 12;
		game.gameBeanObj.countCleanShot = game.gameBeanObj.countCleanShotCurrentStage = 2;
		Frame(board, 50);
		Frame(board, 70);
		Frame(board, 71);
		// The click is queued in the 480 x 800 reference units. The first Button drawn over it in
		// a later pass, here in the frame at 72, answers true once.
		GUI.Click(100, 550);
		Frame(board, 72);
		Frame(board, 80);
		Frame(board, 141);
		Frame(board, 142);
		GUI.Click(300, 550);
		Frame(board, 143);

		Console.WriteLine("-- the other score board");
		var other = new GameObject("ScoreBoardUI").AddComponent<ScoreBoardUIScript>();
		// Each texture is named after its field, so drawn shows which field was drawn.
		foreach (var field in new[] { "scoreBoard", "gameFinishedTexture", "replayTexture", "menuTexture" }) other.GetType().GetField(field).SetValue(other, new Texture2D { name = field });
		other.gameObject.SendMessage("OnGUI");
		GUI.Click(100, 550);
		// This draw uses up the queued click, so the call after it sees no click.
		Console.WriteLine("replay clicked: " + other.drawGameFinishedMsgBoard("GAME OVER"));
		Console.WriteLine("no click: " + other.drawGameFinishedMsgBoard("GAME OVER"));
		Console.WriteLine("drawn: " + string.Join(" | ", GUI.drawn));
		GUI.drawn.Clear();
	}

	static void PlayStage(int stage, int score, bool success)
	{
		var go = new GameObject("StagePlayStatus");
		var status = go.AddComponent<StagePlayStatusPuzzle>();
		status.Play(stage, 1);
		// Thirty frames of 1.5 s each, so 45 s of play pass between Play and Finish.
		for (int i = 1; i <= 30; i++) Frame(go, UnityEngine.Time.time + 1.5f);
		status.Finish(success ? Service.StageResultType.Success : Service.StageResultType.Failure, score, success ? 2 : 0, null, null, null, null, null, null);
		// A new status object is made for each play.
		UnityEngine.Object.Destroy(go);
	}

	static void StageStatistics()
	{
		var manager = new GameObject("LoadHistoryCommonManager").AddComponent<LoadHistoryCommonManager>();
		var names = new[] { "loadHistoryCommonUserAvgScoreText", "loadHistoryCommonUserFailureRateText", "loadHistoryCommonAllAvgScoreText", "loadHistoryCommonAllFailureRateText", "AvgScoreText", "FailureRateText" };
		var texts = new List<Text>();
		foreach (var name in names)
		{
			var text = Set(manager, name, Child<Text>(name));
			// Only the two unprefixed texts start active. The printout shows which texts
			// ServerScoreActive leaves visible.
			text.gameObject.SetActive(name.StartsWith("Avg") || name.StartsWith("Failure"));
			texts.Add(text);
		}
		BasketManager.StageNumber = 1;
		// The same screen runs once per UI culture, because Utility.Japanese reads
		// CurrentUICulture.
		foreach (var culture in new[] { "en-US", "ja-JP" })
		{
			CultureInfo.CurrentUICulture = new CultureInfo(culture);
			manager.ServerScoreActive(null);
			Console.WriteLine(culture + ": " + string.Join(" | ", texts.ConvertAll(t => t.gameObject.activeSelf ? t.text : "(hidden)")));
		}
		// Resetting the culture keeps the Japanese setting out of the screens that follow.
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
	}

	static void Leaderboards()
	{
		var row = Child<RankingItem>("RankingItem");
		foreach (var name in new[] { "numberText", "scoreText", "nameText", "DateText", "countryText", "levelComboText", "levelText" }) Set(row, name, Child<Text>(name));
		row.itemChild = new GameObject("ItemChild");

		var go = new GameObject("Ranking");
		// The object is inactive while its fields are filled below, and it is only activated once
		// every one of them is set.
		go.SetActive(false);
		var ranking = go.AddComponent<RankingManager>();
		Set(ranking, "rankingItem", row);
		var content = Set(ranking, "content", new RectTransform());
		Set(ranking, "rankingItemList", new List<RankingItem>());
		foreach (var name in new[] { "scoreTab", "totalTab", "comboTab" }) Set(ranking, name, Child<Image>(name));
		Set(ranking, "tab1", new Sprite { name = "tab1" });
		Set(ranking, "tab2", new Sprite { name = "tab2" });
		var header = new List<Text>();
		foreach (var name in new[] { "userRankingText", "userYourNameText", "userYourNumberText", "userScoreText", "levelNameText", "levelText" }) header.Add(Set(ranking, name, Child<Text>(name)));
		var input = Set(ranking, "inputField", Child<InputField>("InputField"));

		// The player's saved progress: high scores of stages 1 and 2, the arrival stage, score mode.
		PlayerPrefs.SetInt(BasketManager.HighScoreSave + 1, 15);
		PlayerPrefs.SetInt(BasketManager.HighScoreSave + 2, 8);
		StageSelectManager.Level = 9;
		BasketManager.ScoreModeBest = 31;
		BasketManager.ScoreModeCombo = 6;
		// 23 is 15 + 8, the sum of the two saved stage high scores.
		RankingManager.TotalScore = 23;

		// The board replaces its list of rows each time it is built.
		Func<List<RankingItem>> rows = () => (List<RankingItem>)ranking.GetType().GetField("rankingItemList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ranking);
		Action show = () =>
		{
			Console.WriteLine(string.Join(" | ", header.ConvertAll(t => t.text)));
			foreach (var item in rows())
			{
				var cells = new List<string>();
				foreach (var name in new[] { "numberText", "scoreText", "nameText", "DateText", "countryText", "levelComboText", "levelText" })
					cells.Add(((Text)item.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item)).text.Replace("\n", " "));
				Console.WriteLine("  " + string.Join(" | ", cells));
			}
		};
		go.SetActive(true);
		show();
		ranking.GenerateItemTotal();
		show();
		ranking.GenerateItemCombo();
		show();
		// With ScoreMode now true, the object is switched off and on again before the next print.
		BasketManager.ScoreMode = true;
		go.SetActive(false);
		go.SetActive(true);
		show();
		input.text = "Alice";
		ranking.NameSet();
		show();
		Console.WriteLine("rows in content: " + content.childCount);

		var list = rows();
		// The first row is moved to y 5 while the second stays at y 0. After Update, each row's
		// itemChild is printed as shown or hidden.
		list[0].transform.position = new Vector3(0, 5, 0);
		go.SendMessage("Update");
		Console.WriteLine("row scrolled to y 5 shown: " + list[0].itemChild.activeSelf + "; row at y 0 shown: " + list[1].itemChild.activeSelf);
	}

	static void LocalScoreDatabase()
	{
		// The device's part: the database at the path that SQLITECLASS names, made from the schema.
		var sqlite = new SQLITECLASS();
		// db_path is private, so it is read by reflection, and the database is built where
		// SQLITECLASS will open it.
		string path = (string)typeof(SQLITECLASS).GetField("db_path", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sqlite);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// Deleting the old file means each run starts from the schema with no earlier rows.
		// File.Delete does not throw when the file is missing.
		File.Delete(path);
		using (var db = new SqliteConnection("Data Source=" + path))
		{
			db.Open();
			new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "score_database.sql")), db).ExecuteNonQuery();
			var select = new SqliteCommand("INSERT INTO tbl_current_selection (player_name) VALUES (@name)", db);
			// The name is bound as a parameter rather than spliced into the SQL.
			select.Parameters.Add(new SqliteParameter("@name", "Alice"));
			select.ExecuteNonQuery();
		}

		// Reads the selection row inserted above.
		string player = sqlite.getPlayerName();
		Console.WriteLine("selected player: " + player);
		sqlite.insertScoreToDB(player, 27, 2, 3);
		using (var db = new SqliteConnection("Data Source=" + path))
		{
			db.Open();
			var reader = new SqliteCommand("SELECT player_name, player_score, player_country, max_stage_no, count_clean_shot FROM tbl_score", db).ExecuteReader();
			while (reader.Read()) Console.WriteLine("tbl_score: " + reader[0] + ", " + reader[1] + ", '" + reader[2] + "', " + reader[3] + ", " + reader[4]);
		}
	}
}
