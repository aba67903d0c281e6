using System.Collections.Generic;
using Cross.WebService;
using UnityEngine;
using Xunit;

public class WebServiceTests : SceneTest
{
	[Fact]
	public void PlayerRegistersLogsInAndUpdatesRecord()
	{
		string id = Register();
		Assert.NotEmpty(id);
		Assert.Equal(id, Utility.GenerateId);

		User loggedIn = null, loaded = null;
		Service.UserLogin(id, u => loggedIn = u);
		Service.LoadUserStatus(u => loaded = u, null);
		Assert.Equal(id, loggedIn.generateId);
		Assert.Equal(id, loaded.generateId);

		Service.UpdateUserName("Bob", (System.Action<User>)null);
		Service.UpdateInt07(7, null, null, null);
		Assert.Equal("Bob", server.players[id]["userName"]);
		Assert.Equal(7, server.players[id]["int07"]);

		var calls = new List<string>();
		// An unknown id calls failure, then finally, and never success.
		Service.UserLogin("unknown", 1, jo => calls.Add("success"), jo => calls.Add("failure"), jo => calls.Add("finally"));
		Assert.Equal(new[] { "failure", "finally" }, calls);
	}

	[Fact]
	public void CallsThatNeedAPlayerSendNothingWithoutOne()
	{
		var calls = new List<object>();
		System.Action<JsonOperation> failure = jo => calls.Add(jo ?? (object)"failure"), @finally = jo => calls.Add(jo ?? (object)"finally");
		// With no player registered, each call returns null and calls failure and finally with
		// null: 5 calls, 10 entries.
		Assert.Null(Service.UserLogin(null, failure, @finally));
		Assert.Null(Service.LoadUserStatus(Utility.GenerateId, null, failure, @finally));
		Assert.Null(Service.UpdateUserName("Bob", null, failure, @finally));
		Assert.Null(Service.UpdateInt10(1, null, failure, @finally));
		Assert.Null(Service.UpdateUserDailyHistory(null, failure, @finally));
		Assert.Equal(10, calls.Count);
		Assert.All(calls, c => Assert.IsType<string>(c));
		Assert.Equal("failure", calls[0]);
		// Nothing reached the server.
		Assert.Empty(server.players);
		Assert.Empty(server.rows);
	}

	[Fact]
	public void HistoryMainAndDialogReachTheServer()
	{
		Register();
		Service.UpdateUserDailyHistory(null, null, null);
		Service.UpdateStageHistoryContinue(4, 2, null, null, null);
		Service.InsertCommonHistory(3, Utility.GenerateId, null, null, 60, 2, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
		Assert.Equal(Utility.GenerateId, server.Rows("updateUserDailyHistory")[0]["generateId"]);
		Assert.Equal("4", server.Rows("updateStageHistoryContinue")[0]["stageId"]);
		var row = server.Rows("insertCommonHistory")[0];
		// Null arguments are not sent; only the given keys appear.
		Assert.Equal(new[] { "type", "string01", "int01", "int02" }, row.AllKeys);
		Assert.Equal("60", row["int01"]);

		Main main = null;
		DialogJsonObject dialog = null;
		Service.LoadMain(m => main = m);
		Service.LoadDialog(d => dialog = d);
		Assert.NotNull(main);
		Assert.NotNull(dialog);
	}

	[Fact]
	public void FinishedStageIsReportedOnce()
	{
		string id = Register();
		var go = new GameObject("Stage");
		var status = go.AddComponent<StagePlayStatusPuzzle>();
		status.Play(3, 2);
		// Frames at 10.5 s steps end at 42 s, the reported play time.
		for (int i = 1; i <= 4; i++) Frame(go, i * 10.5f);
		int successes = 0;
		status.Finish(Service.StageResultType.Success, "easy", "hint", 40, 2, 5, 3, 1, null, null, null, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, jo => successes++, null, null);
		// A second Finish reports nothing.
		status.Finish(Service.StageResultType.Failure, 0, 0, 0, 0, 0, null, null, null);
		// Deactivating a finished stage reports no interruption.
		go.SetActive(false);

		var play = Assert.Single(server.Rows("addStageHistoryPlay"));
		Assert.Equal(new[] { "3", "2", "42", "1", "0", "1", "0" }, new[] { play["stageId"], play["stageVer"], play["playTime"], play["resultType"], play["int01"], play["int02"], play["int03"] });
		var row = Assert.Single(server.Rows("insertCommonHistory"));
		Assert.Equal("1", row["type"]);
		Assert.Equal(new[] { id, "easy", "hint" }, new[] { row["string01"], row["string02"], row["string03"] });
		// stage, version, success, failure, interruption, time, success time, failure time,
		// interruption time, score, bronze, silver, gold, retry, usable moves, used moves
		var slots = new List<string>();
		for (int i = 1; i <= 16; i++) slots.Add(row["int" + i.ToString("00")]);
		Assert.Equal(new[] { "3", "2", "1", "0", "0", "42", "42", "0", "0", "40", "0", "1", "0", "1", "5", "3" }, slots);
		// Only 16 slots are filled; int17 is not sent.
		Assert.Null(row["int17"]);
		Assert.Equal(1, successes);
	}

	[Fact]
	public void InterruptedStageIsReportedOnce()
	{
		var go = new GameObject("Stage");
		var status = go.AddComponent<StagePlayStatusPuzzle>();
		status.Play(1, 1);
		Frame(go, 2);
		// 2 s played. The pause from 2 s to 5 s is not counted, and 1.5 s more after resume gives
		// 3.5 s, reported as 3.
		status.Pause();
		Frame(go, 5);
		status.Resume();
		Frame(go, 6.5f);
		// Deactivating an unfinished stage reports it once as interrupted, with no common-history
		// row.
		go.SetActive(false);
		Object.Destroy(go);

		var play = Assert.Single(server.Rows("addStageHistoryPlay"));
		Assert.Equal("3", play["resultType"]);
		Assert.Equal("3", play["playTime"]);
		Assert.Empty(server.Rows("insertCommonHistory"));
	}
}
