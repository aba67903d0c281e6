/*
 * Draws the score board on every GUI pass and, when a stage or the game ends, a message board with
 * two texture buttons. OnGUI reads the state from the injected game bean, derives the seconds left
 * from elapsed time plus clean-shot bonuses, and hands any button choice to the injected
 * controller.
 */
using UnityEngine;

// Attach the script processor to an empty GameObject in your scene
// Attach this script to the GUIText GameObject
// 
//  Description: This script displays the score board of the application.

public class PlayerOperation_ScoreManagerScript : MonoBehaviour {

	/// <summary>
	/// Must be set through SetGameController before a bean is set, because OnGUI calls it on every
	/// pass once the bean is non-null.
	/// </summary>
	private GameControllerScript gameControl;
	private GameBean gameBeanObj;

//	commonGuiSkin
	private GUISkin commonGuiSkin;

//	scoreGuiSkin
	private GUISkin scoreGuiSkin;

//	timerGuiSkin
	private GUISkin timerGuiSkin;

//	cleanShotGuiSkin
	private GUISkin cleanShotGuiSkin;

//	scoreBoard
	private Texture2D scoreBoard;
	
//	stageFinishedTexture
	private Texture2D stageFinishedTexture;

//	gameFinishedTexture
	private Texture2D gameFinishedTexture;

//	nextStageBtnTexture
	private Texture2D nextStageBtnTexture;

//	finishBtnTexture
	private Texture2D finishBtnTexture;

//	replayBtnTexture
	private Texture2D replayBtnTexture;
	
//	menuBtnTexture
	private Texture2D menuBtnTexture;

	public
	void setGameBean(GameBean bean) {
		gameBeanObj = bean;
	}

	/// <summary>
	/// Scales GUI coordinates from a 480 by 800 layout to the screen; on a 1080 by 1920 screen the
	/// factors are 2.25 and 2.4, so every Rect in this class is in layout units.
	/// </summary>
	private void EnterTheMatrix() {
		
		// lock GUI to a 480 x 800 reference resolution
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 480.0f, Screen.height / 800.0f, 1.0f));
		
	}
	
	/// <summary>
	/// Each Resources.Load cast yields null when the asset is missing or of another type, and the
	/// label helpers then keep whatever skin was set last.
	/// </summary>
	void Start() {
		commonGuiSkin = Resources.Load ("COMMON_GUI_SKIN") as GUISkin;
		scoreGuiSkin = Resources.Load ("SCORE_GUI_SKIN") as GUISkin;
		timerGuiSkin = Resources.Load ("TIMER_GUI_SKIN") as GUISkin;
		cleanShotGuiSkin = Resources.Load ("CleanShot_GUI_SKIN") as GUISkin;
		
		scoreBoard = Resources.Load("TEX_SCOREBOARD") as Texture2D;
		
		stageFinishedTexture = Resources.Load("TEX_STAGE_FINISHED") as Texture2D;
		gameFinishedTexture = Resources.Load("TEX_GAME_FINISHED") as Texture2D;
		
		nextStageBtnTexture = Resources.Load("TEX_NEXTSTAGE_BTN") as Texture2D;
		finishBtnTexture = Resources.Load("TEX_FINISH_BTN") as Texture2D;
		
		replayBtnTexture = Resources.Load("TEX_REPLAY_BTN") as Texture2D;
		menuBtnTexture = Resources.Load("TEX_MENU_BTN") as Texture2D;
	}
	
	void OnGUI() {
		
		EnterTheMatrix();	// Matrix for auto Screen resolution management
		
		// Draw score board
		GUI.DrawTexture(new Rect(5, 5, 477, 69), scoreBoard);
		
		// defaults
		UserChoice choice = UserChoice.NONE;

		
		if (gameBeanObj != null) {
			if (gameBeanObj.currentGameState == GameState.STAGE_READY) {
				writeScoreBoard(Constants.GAME_SPAN);
			} else if (gameBeanObj.currentGameState == GameState.STAGE_RUNNING) {
				
				// Whole seconds since the stage started: rounding Time.time up means a stage
				// started at 10, with Time.time at 40.2, counts 31 seconds played.
				int timePlayed = Mathf.CeilToInt( Time.time ) - gameBeanObj.stageStartTimeFlag;
				// Each clean shot in this stage extends the span; with a span of 60, a bonus of 5
				// and two clean shots, 31 seconds played leaves 60 + 10 - 31 = 39.
				int timeLeft = Constants.GAME_SPAN + (gameBeanObj.countCleanShotCurrentStage * Constants.BONUS_TIME) - timePlayed;

				// The value is clamped so the board never shows a negative time, and stageTimeOver
				// is called on each pass for as long as the state stays running.
				if (timeLeft <= 0) {
					gameControl.stageTimeOver();
					timeLeft = 0;
				}
				
				writeScoreBoard(timeLeft);
			} else if (gameBeanObj.currentGameState == GameState.STAGE_OVER) {
			
				writeScoreBoard(0);
				
				choice = drawStageFinishedMsgBoard(" CONGRATULATION!\n STAGE CLEARED! \n CURRENT SCORE - "
				                                   +gameBeanObj.getTotalAggregatedScore()+"\n PLAY NEXT STAGE");
				
			} else if (gameBeanObj.currentGameState == GameState.GAME_OVER) {
			
				writeScoreBoard(0);
				
				choice = drawGameFinishedMsgBoard(" GAME OVER " +"\n YOUR TOTAL SCORE - " + gameBeanObj.getTotalAggregatedScore());
			}
			
			// A choice other than NONE arrives only on the pass where GUI.Button registers a
			// click; NONE is still passed on every other pass.
			gameControl.reactToUserMenuChoice(choice);
		}
	}
	
	void writeScoreBoard(int timeLeft) {
	
		// Stage
		drawCommonLabel(new Rect(90, 3, 80, 35), gameBeanObj.currentStage + "");
		
		int targetPoint = getTargetPoint(gameBeanObj.currentStage);
		if (targetPoint == 0) {
			drawCommonLabel(new Rect(90, 36, 80, 35), " - ");
		} else {
			drawCommonLabel(new Rect(90, 36, 80, 35), targetPoint + "");
		}
		
		// score
		drawScoreLabel(new Rect(290, 3, 80, 35), gameBeanObj.getTotalAggregatedScore() + "");
		// Shows the clean-shot count kept across all stages, not the per-stage count that feeds
		// the time bonus.
		drawCleanShotLabel(new Rect(290, 37+1, 80, 35), gameBeanObj.countCleanShot + "");

		// timer
		drawTimerLabel(new Rect(405, 37+1, 80, 35), timeLeft+"");

	}
	
	/// <summary>
	/// If this skin failed to load, the label keeps the global skin set last by another helper.
	/// </summary>
	void drawCommonLabel(Rect aPos, string someText) {
		if(commonGuiSkin) {
			GUI.skin = commonGuiSkin;
		}
		GUI.Label(aPos, someText);
	}
	
	void drawScoreLabel(Rect aPos, string someText) {
		if(scoreGuiSkin) {
			GUI.skin = scoreGuiSkin;
		}
		GUI.Label(aPos, someText);
	}
	
	void drawCleanShotLabel(Rect aPos, string someText) {
		if(cleanShotGuiSkin) {
			GUI.skin = cleanShotGuiSkin;
		}
		GUI.Label(aPos, someText);
	}
	
	void drawTimerLabel(Rect aPos, string someText) {
		if(timerGuiSkin) {
			GUI.skin = timerGuiSkin;
		}
		GUI.Label(aPos, someText);
	}
	
	/// <summary>
	/// The next-stage button is checked first; NONE means no click on this pass.
	/// </summary>
	UserChoice drawStageFinishedMsgBoard(string displayMsg) {
		
		GUI.DrawTexture(new Rect(30, 220, 420, 450), stageFinishedTexture);
		
		drawScoreLabel(new Rect(40, 338, 420, 150), displayMsg);
		
		if(GUI.Button(new Rect(60, 520, 155, 70), nextStageBtnTexture)) {
			return UserChoice.PLAY_NEXT_STAGE;
		}
		
		if(GUI.Button(new Rect(270, 520, 155, 70), finishBtnTexture)) {
			return UserChoice.FINISH;
		}
		
		return UserChoice.NONE;
	}
	
	UserChoice drawGameFinishedMsgBoard(string displayMsg) {

		GUI.DrawTexture(new Rect(30, 220, 420, 450), gameFinishedTexture);
		
		drawTimerLabel(new Rect(80, 350, 420, 150), displayMsg);
		
		if(GUI.Button(new Rect(60, 520, 155, 70), replayBtnTexture)) {
			return UserChoice.REPLAY;
		}
		
		if(GUI.Button(new Rect(270, 520, 155, 70), menuBtnTexture)) {
			return UserChoice.MENU;
		}
		
		return UserChoice.NONE;
	}
	
	public void SetGameController(GameControllerScript theControl)
	{
		this.gameControl = theControl;
	}
	
	/// <summary>
	/// Only stages 1 and 2 have a target; any other stage number returns 0, which the board shows
	/// as a dash.
	/// </summary>
	public int getTargetPoint(int stageNo) {
		if (stageNo == 1) {
			return Constants.STAGE1_CLEAR_POINT;
		} else if (stageNo == 2) {
			return Constants.STAGE2_CLEAR_POINT;
		} else {
			return 0;
		}
	}
}
