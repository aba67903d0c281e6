public class Constants {

	// Seconds of a stage, and the seconds that each clean shot of the stage adds.
	public const int GAME_SPAN = 60;
	public const int BONUS_TIME = 5;

	// The score that clears a stage; stages past the second have no target.
	public const int STAGE1_CLEAR_POINT = 10;
	public const int STAGE2_CLEAR_POINT = 20;
}
