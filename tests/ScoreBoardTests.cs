using UnityEngine;
using Xunit;

public class ScoreBoardTests : SceneTest
{
	/// <summary>
	/// Screen points of the two buttons on the score board.
	/// </summary>
	static readonly float[] Next = { 100, 550 }, Finish = { 300, 550 };

	static string Click(GameObject board, float[] at, float time)
	{
		// The click must be queued before the frame so that frame's OnGUI reads it.
		GUI.Click(at[0], at[1]);
		return Frame(board, time);
	}

	static GameObject Board(out GameControllerScript game)
	{
		var board = new GameObject("ScoreBoard");
		board.AddComponent<PlayerOperation_ScoreManagerScript>();
		game = board.AddComponent<GameControllerScript>();
		board.SendMessage("Start");
		return board;
	}

	[Fact]
	public void StagesRunClearAndEndThroughTheBoard()
	{
		GameControllerScript game;
		var board = Board(out game);
		var bean = game.gameBeanObj;
		bean.scoreCurrentStage = 12;
		bean.countCleanShot = bean.countCleanShotCurrentStage = 2;

		// stage, target, score, clean shots, 60 + 2 x 5 - 50 seconds left
		Assert.Equal("TEX_SCOREBOARD|1|10|12|2|20", Frame(board, 50));
		Assert.Equal(GameState.STAGE_RUNNING, bean.currentGameState);
		Frame(board, 71);
		Assert.Equal(GameState.STAGE_OVER, bean.currentGameState);
		Assert.Contains("CURRENT SCORE - 12", Frame(board, 72));
		Assert.Equal(GameState.STAGE_OVER, bean.currentGameState);

		// Next starts stage 2 and zeroes the stage's clean shots, so stage 2 gets no bonus time.
		Click(board, Next, 72.5f);
		Assert.Equal(GameState.STAGE_RUNNING, bean.currentGameState);
		Assert.Equal(2, bean.currentStage);
		Assert.Equal(0, bean.countCleanShotCurrentStage);
		Assert.Equal("TEX_SCOREBOARD|2|20|12|2|59", Frame(board, 74));

		bean.scoreCurrentStage = 5;
		// 5 is short of stage 2's target of 20, so the game ends with a total of 12 + 5 = 17.
		Frame(board, 134);
		Assert.Equal(GameState.GAME_OVER, bean.currentGameState);
		Assert.Contains("YOUR TOTAL SCORE - 17", Frame(board, 135));

		// Next after game over starts again with a new bean.
		Click(board, Next, 136);
		Assert.NotSame(bean, game.gameBeanObj);
		Assert.Equal("TEX_SCOREBOARD|1|10|0|0|59", Frame(board, 136.5f));

		game.gameBeanObj.scoreCurrentStage = 10;
		Frame(board, 197);
		// The first Finish leaves the game in GAME_OVER; only the next one loads Title.
		Click(board, Finish, 198);
		Assert.Equal(GameState.GAME_OVER, game.gameBeanObj.currentGameState);

		Application.loadedLevelName = null;
		Click(board, Finish, 199);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void StagePastTheSecondIsAlwaysCleared()
	{
		GameControllerScript game;
		var board = Board(out game);
		game.gameBeanObj.currentStage = 3;
		// Stage 3 has no target, so it is cleared at time-out even with a score of 0.
		Assert.Equal("TEX_SCOREBOARD|3| - |0|0|59", Frame(board, 0.5f));
		Frame(board, 61);
		Assert.Equal(GameState.STAGE_OVER, game.gameBeanObj.currentGameState);
	}

	[Fact]
	public void OtherBoardAnswersItsButtons()
	{
		var board = new GameObject("ScoreBoardUI").AddComponent<ScoreBoardUIScript>();
		board.gameObject.SendMessage("OnGUI");
		// -1 with no click, 1 for the point at 100, 0 for the point at 300.
		Assert.Equal(-1, board.drawGameFinishedMsgBoard("GAME OVER"));
		GUI.Click(100, 550);
		Assert.Equal(1, board.drawGameFinishedMsgBoard("GAME OVER"));
		GUI.Click(300, 550);
		Assert.Equal(0, board.drawGameFinishedMsgBoard("GAME OVER"));
	}
}
