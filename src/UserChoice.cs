/// <summary>
/// Notification kinds and menu choices; NONE means nothing happened.
/// </summary>
public enum UserNotification {
	CLEAN_SHOT,
	STAGE_CLEARED,
	NONE
};

public enum UserChoice {
	PLAY_NEXT_STAGE,
	FINISH,
	REPLAY,
	MENU,
	NONE
};
