using System;
using UnityEngine;
using Xunit;

public class LoginTimerTests : SceneTest
{
	static GameObject Timer()
	{
		var go = new GameObject("LoginTimer");
		go.AddComponent<LoginTimer>();
		return go;
	}

	[Fact]
	public void EarlierDayClearsDailyBest()
	{
		// Unpadded, "YYYY1231" reads larger than today's digits in January to September.
		LoginTimer.Year = DateTime.Today.Year - 1;
		LoginTimer.Month = 12;
		LoginTimer.Day = 31;
		LoginTimer.DailyBest = 80;
		Timer().SendMessage("Start");
		Assert.Equal(0, LoginTimer.DailyBest);
		Assert.Equal(new[] { DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day }, new[] { LoginTimer.Year, LoginTimer.Month, LoginTimer.Day });

		// A second Start on the same day keeps the daily best.
		LoginTimer.DailyBest = 80;
		Timer().SendMessage("Start");
		Assert.Equal(80, LoginTimer.DailyBest);
	}

	[Fact]
	public void StartSendsLastSessionThenResets()
	{
		string id = Register();
		LoginTimer.OneLoginSecond = 34;
		LoginTimer.OnePlayCount = 3;
		// Start sends the last session as a type-3 row with the player id, its seconds and its
		// plays, then zeroes both counts.
		Timer().SendMessage("Start");
		var row = Assert.Single(server.Rows("insertCommonHistory"));
		Assert.Equal(new[] { "3", id, "34", "3" }, new[] { row["type"], row["string01"], row["int01"], row["int02"] });
		Assert.Equal(0, LoginTimer.OneLoginSecond);
		Assert.Equal(0, LoginTimer.OnePlayCount);
	}

	[Fact]
	public void PauseResumeAndQuitCountTheSessionOnce()
	{
		var go = Timer();
		go.SendMessage("Start");
		// 12.5 s in. The pause and resume must not count the session again, and quitting stores
		// whole seconds: 12.
		UnityEngine.Time.time = 12.5f;
		go.SendMessage("Update");
		go.SendMessage("OnApplicationPause", true);
		go.SendMessage("OnApplicationPause", false);
		go.SendMessage("OnApplicationQuit");
		Assert.Equal(12, LoginTimer.OneLoginSecond);
	}
}
