/*
 * Draws the game-over screen: two backgrounds at their native texture sizes, a name text field,
 * the score and high-score labels, and buttons in the gameOverSkin styles. The menu button loads
 * scene 0 and the replay button loads scene 1. The three strings are static, so values set
 * elsewhere appear on the next OnGUI pass.
 */
using System;
using UnityEngine;

public class GUIGameOver : MonoBehaviour {

	public Texture2D blackBg;
	public Texture2D gameOverBg;
	public Texture2D submitBtn;
	public Texture2D menuBtn;
	public Texture2D replayBtn;
	public GUISkin gameOverSkin;

	private Rect submitRect;
	private Rect menuRect;
	private Rect replayRect;

	private Rect playerNameRect;
	private Rect scoreRect;
	private Rect hightScoreRect;

	public GUIStyle scoreStyle;
	public GUIStyle highScoreStyle;

	public static String playerName = "Player1";
	public static String score = "25";
	public static String highScore = "16813";

	// Use this for initialization
	void Start () {
		submitRect = new Rect((Screen.width - submitBtn.width) / 2, Screen.height / 2, submitBtn.width, submitBtn.height);
		// The menu and replay buttons sit in a row below the submit button, to its left and right.
		menuRect = new Rect((Screen.width - submitBtn.width) / 2 - menuBtn.width + 20, Screen.height / 2 + submitBtn.height, menuBtn.width, menuBtn.height);
		replayRect = new Rect((Screen.width - submitBtn.width) / 2 + replayBtn.width * 3 / 2, Screen.height / 2 + submitBtn.height, replayBtn.width, replayBtn.height);

		playerNameRect = new Rect(67, 182, 350, 50);
		scoreRect = new Rect(184, 260, 50, 50);
		hightScoreRect = new Rect(262, 330, 160, 30);
	}

	void OnGUI() {
		GUI.skin = gameOverSkin;
		GUI.DrawTexture(new Rect(0, 0, blackBg.width, blackBg.height), blackBg);
		GUI.DrawTexture(new Rect(0, 0, gameOverBg.width, gameOverBg.height), gameOverBg);

		if (GUI.Button(submitRect, string.Empty, "submitBtn")) {
		}

		if (GUI.Button(menuRect, string.Empty, "menuBtn")) {
			Application.LoadLevel(0);
		}

		if (GUI.Button(replayRect, string.Empty, "replayBtn")) {
			Application.LoadLevel(1);
		}

		// Limits the name to 25 characters and writes each edit back to the static playerName.
		playerName = GUI.TextField(playerNameRect, playerName, 25, "textfield");

		GUI.Label(scoreRect, score, scoreStyle);
		GUI.Label(hightScoreRect, highScore, highScoreStyle);
	}
}
