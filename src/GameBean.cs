/// <summary>
/// The state of one game. The shooting sets scoreCurrentStage and the clean-shot counts.
/// </summary>
public class GameBean {

	public GameState currentGameState = GameState.STAGE_READY;
	public int currentStage = 1;
	// Whole seconds of Time.time, rounded up, when the stage started.
	public int stageStartTimeFlag;
	public int countCleanShot;
	public int countCleanShotCurrentStage;
	public int scoreCurrentStage;
	// The scores of the stages already cleared.
	public int scoreClearedStages;

	public int getTotalAggregatedScore() {
		return scoreClearedStages + scoreCurrentStage;
	}
}
