using UnityEngine;

/// <summary>
/// STAGE_READY is 0 so a fresh state value starts before a stage runs.
/// </summary>
public enum GameState {
	STAGE_READY = 0,
	STAGE_RUNNING,
	STAGE_OVER,
	GAME_OVER
};

// Attach the script processor to an empty GameObject in your scene
// Attach this script to the GUIText GameObject
// 
//  Description: This script displays the score board of the application.

public class ScoreBoardUIScript : MonoBehaviour {
	
	public GUISkin largeUISkin;
	public GUISkin gameSTAGE_OVERSkin;
	public Texture scoreBoard;
	public Texture gameFinishedTexture;		// Game Finished

	public Texture replayTexture;
	public Texture menuTexture;
	
	void EnterTheMatrix() {
		
		// lock GUI to a 480 x 800 reference resolution
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 480.0f, Screen.height / 800.0f, 1.0f));
		
	}
	
	void Start() {
	}
	
	void Update() {
	}
	
	/// <summary>
	/// Only the board background is drawn here; labels and the finish board are drawn by callers
	/// through the public methods.
	/// </summary>
	void OnGUI() {
		
		EnterTheMatrix();	// Matrix for auto Screen resolution management
	
		// draw score board
		GUI.DrawTexture(new Rect(5, 5, 470, 128), scoreBoard);
	}
	
	public void drawGameData(Rect aPos, string someText) {
		
		// Sets the scaling matrix again because these methods can be called from outside this
		// script's OnGUI.
		EnterTheMatrix();
		if(largeUISkin) {
			GUI.skin = largeUISkin;
		}
		GUI.Label(aPos, someText);
	}
	
	public void drawGameSTAGE_OVERLabel(Rect aPos, string someText) {
		
		EnterTheMatrix();
		if(gameSTAGE_OVERSkin) {
			GUI.skin = gameSTAGE_OVERSkin;
		}
		GUI.Label(aPos, someText);
	}

	/// <summary>
	/// Returns 1 for replay, 0 for menu and -1 when no button was pressed this frame.
	/// </summary>
	public 
	int drawGameFinishedMsgBoard(string displayMsg) {

		EnterTheMatrix();
		
		GUI.DrawTexture(new Rect(30, 200, 420, 450), gameFinishedTexture);
		
		drawGameSTAGE_OVERLabel(new Rect(40, 400, 400, 100), displayMsg);
		
		if(GUI.Button(new Rect(60,520,150,70), replayTexture)) {
			return 1;
		}
		
		if(GUI.Button(new Rect(270,520,150,70), menuTexture)) {
			return 0;
		}
		
		return -1;
	}
}
