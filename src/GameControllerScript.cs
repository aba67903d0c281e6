using UnityEngine;

/// <summary>
/// Runs the stages of a game on the board's GameObject: starts them, ends them when their time is
/// over, and acts on the choice made on the board.
/// </summary>
public class GameControllerScript : MonoBehaviour {

	public GameBean gameBeanObj;
	private PlayerOperation_ScoreManagerScript scoreManager;

	void Start() {
		scoreManager = GetComponent<PlayerOperation_ScoreManagerScript>();
		scoreManager.SetGameController(this);
		newGame();
	}

	void newGame() {
		gameBeanObj = new GameBean();
		scoreManager.setGameBean(gameBeanObj);
		startStage();
	}

	void startStage() {
		gameBeanObj.currentGameState = GameState.STAGE_RUNNING;
		gameBeanObj.stageStartTimeFlag = Mathf.CeilToInt(Time.time);
	}

	/// <summary>
	/// The stage is cleared when its own score has reached its target; a stage with no target is
	/// always cleared.
	/// </summary>
	public void stageTimeOver() {
		int target = scoreManager.getTargetPoint(gameBeanObj.currentStage);
		gameBeanObj.currentGameState = gameBeanObj.scoreCurrentStage >= target ? GameState.STAGE_OVER : GameState.GAME_OVER;
	}

	public void reactToUserMenuChoice(UserChoice choice) {
		switch (choice) {
		case UserChoice.PLAY_NEXT_STAGE:
			gameBeanObj.scoreClearedStages += gameBeanObj.scoreCurrentStage;
			gameBeanObj.scoreCurrentStage = 0;
			gameBeanObj.countCleanShotCurrentStage = 0;
			gameBeanObj.currentStage++;
			startStage();
			break;
		case UserChoice.FINISH:
			gameBeanObj.currentGameState = GameState.GAME_OVER;
			break;
		case UserChoice.REPLAY:
			newGame();
			break;
		case UserChoice.MENU:
			Application.LoadLevel("Title");
			break;
		}
	}
}
