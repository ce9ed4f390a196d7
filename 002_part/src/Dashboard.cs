/*
 * Draws the in-game HUD with Unity's immediate-mode GUI: a speed dial and needle, a numeric speed
 * readout, an animated gear badge, the score, the level and a pause button. Start calls Rest,
 * scales rectangles against a 640-pixel reference width and sets fixed positions from a
 * per-resolution table in levelInit, then records the start time. Each OnGUI pass reads static
 * values from Car, CameraScript, Common and IntoHole, so the HUD shows state that other scripts
 * maintain. The needle is drawn last under a rotation about its pivot, and in the top speed band a
 * repeating Offset call flips its angle between 180 and 190 degrees.
 */
using UnityEngine;

public class Dashboard : MonoBehaviour {
	public Texture2D bashboardBg;
	public Texture2D basehboardKphBg;
	public Texture2D speed0Texture;

	public Texture2D gearLevel1;
	public Texture2D gearLevel2;
	public Texture2D gearLevel3;
	public Texture2D gearLevel4;
	public Texture2D gearLevel5;

	public Texture2D scoreBg;
	public Texture2D levelbg;

	public Texture2D[] speedTexture;
	public GUITexture arrowTexture;

	private Rect bashboardRect;
	private Rect speed0Rect;
	private Rect arrowRect;
	public GUIStyle mileStyle;

	private Rect mileRect;
	private Rect scoreRect;
	private Rect scroeTextRect;
	public GUIStyle scoreStyle;

	private Rect levelBgRect;
	private Rect levelTextRect;
	private Rect levelRect1;
	private Rect levelRect2;
	private Rect levelRect3;
	private Rect levelRect4;
	private Rect levelRect5;
	public GUIStyle levelStyle;

	/// <summary>
	/// Toggled by each Offset call so the needle alternates between its two top-band angles.
	/// </summary>
	private bool isOffset;
	/// <summary>
	/// isFirst and isCannel make InvokeRepeating start once on entering the top band and
	/// CancelInvoke run once on leaving it; Rest sets both to true.
	/// </summary>
	private bool isFirst;
	private bool isCannel;

	private float gameStartTime;
	/// <summary>
	/// Screen.width / 640 scales both widths and heights of textures, so they keep their aspect
	/// ratio; a 320-pixel-wide screen gives 0.5.
	/// </summary>
	private float proportionW = 1.0f;
	private float proportionH	= 1.0f;
	private float rotAngle;

	private float delayTime;
	private float gearLevelWidth;
	private float gearLevelHeight;
	private float gearleft;
	private float geartop;
	/// <summary>
	/// Growth of the gear badge per OnGUI pass; offectX and offectY move its corner up and left
	/// while it grows and back while it shrinks.
	/// </summary>
	private float offectRect = 2.0f;

	private float offectX = 0.85f;
	private float offectY = 1.14f;
	/// <summary>
	/// Size below which the shrinking gear badge stops, set per resolution in levelInit.
	/// </summary>
	private int widthMin;

	private int heightMin;
	private int score;
	/// <summary>
	/// isPlay is true while the gear badge grows and false while it shrinks; isDraw gates the reset
	/// of its start size and position.
	/// </summary>
	private bool isDraw = true;
	private bool isPlay = true;

	/// <summary>
	/// Last gear seen; comparing it with Car.gear each pass is how a gear change is detected.
	/// </summary>
	private int currentGear = 0;
	private int level = 1;
	public GUISkin pauseSkin;

	// Use this for initialization
	void Start () {
		// Rest runs first so the needle starts at angle 0 and both band flags are set before any
		// OnGUI pass.
		Rest();

		proportionW = Screen.width / 640.0f;
		proportionH= Screen.height / 960.0f;
		bashboardRect = new Rect(0, 0, proportionW * bashboardBg.width, proportionW * bashboardBg.height);
		speed0Rect = new Rect(Screen.width / 32, Screen.height / 64, proportionW * speed0Texture.width,  proportionW * speed0Texture.height);
		// Centres the arrow horizontally on the dial: dial left edge plus half the dial width
		// minus half the arrow width.
		arrowRect = new Rect((Screen.width / 32) + proportionW * speed0Texture.width / 2 - proportionW * arrowTexture.texture.width / 2, Screen.height / 18.4f,
				proportionW * arrowTexture.texture.width, proportionW * arrowTexture.texture.height);

		// levelInit must follow the proportionW assignment because its rectangles scale by it.
		levelInit();
		currentGear = Car.gear;

		// Anchors the two-second delay before OnGUI shows live speed.
		gameStartTime = Time.time;
	}

	void Update(){

	}

	void OnGUI () {

		if (CameraScript.isGameOver) {
			return;
		}

		if (Common.isMph) {
			GUI.DrawTexture(bashboardRect, bashboardBg);
		} else {
			GUI.DrawTexture(bashboardRect, basehboardKphBg);
		}

		// For the first two seconds the readout shows "0", no band texture is drawn and the needle
		// keeps its angle from Rest.
		if (Time.time - gameStartTime > 2) {
			// Splits the speed range into 12 bands; with minSpeed 0, maxSpeed 120 and currentSpeed
			// 65 each band is 10 wide and num is 6.
			int num = (int)((Car.currentSpeed - Car.minSpeed) / ((Car.maxSpeed - Car.minSpeed)/12));
			// Exactly maxSpeed gives 12, which is folded into band 11, the top band.
			if (12 == num) {
				num = 11;
			}

			// The int cast truncates toward zero, so num is negative only when speed is at least
			// one full band below minSpeed; half a band below still gives band 0.
			if (num >= 0) {
				GUI.DrawTexture(speed0Rect, speedTexture[num]);
			}

			// In the top band the needle angle comes from Offset every 0.1 seconds instead of from
			// the speed.
			if (11 == num) {
				if (isFirst) {
					isFirst = false;
					isCannel = true;
					InvokeRepeating("Offset", 0, 0.1f);
				}
			} else {
				if (isCannel) {
					isCannel = false;
					isFirst = true;
					CancelInvoke("Offset");
				}

				// Float division keeps fractions, giving 15 degrees per band; in the example above
				// 65 maps to 6.5 bands and 97.5 degrees.
				rotAngle = (Car.currentSpeed - Car.minSpeed) / ((Car.maxSpeed - Car.minSpeed) / 12.0f) * 15;
			}

			if (Common.isMph) {
				// The factors 3.6 and 0.6213712 convert metres per second to km/h and then to mph;
				// 10 gives 22.37, shown as 22.
				GUI.Label(mileRect, ((int) (Car.currentSpeed * 3.6f * 0.6213712f + 0.001f)).ToString(), mileStyle);
			} else {
				// Scales the mph value by 1.6, so 10 gives 22.37 × 1.6 = 35.79, shown as 35.
				GUI.Label(mileRect, ((int) ((Car.currentSpeed * 3.6f * 0.6213712f + 0.001f) * 1.6f)).ToString(), mileStyle);
			}
		} else {
			GUI.Label(mileRect, "0", mileStyle);
		}

		// Keeps the needle from turning below zero when speed is under minSpeed.
		if (rotAngle < 0f) {
			rotAngle = 0;
		}

		// After a crash only the first gear badge is drawn, whatever the gear.
		if (Car.isCrash) {
			GUI.DrawTexture(levelRect1, gearLevel1);
		} else {
			if (1 == currentGear || 0 == currentGear) {
				GUI.DrawTexture(levelRect1, gearLevel1);
			}

			// A gear change restarts the grow phase; once isDraw is false these branches keep the
			// badge's current size and position as the next start point.
			if (currentGear != Car.gear) {
				isPlay = true;
				currentGear = Car.gear;
				if (2 == currentGear) {
					if (isDraw) {
						levelValueInit();
						levelRect2 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				} else if (3 == currentGear) {
					if (isDraw) {
						levelValueInit();
						levelRect3 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				} else if (4 == currentGear) {
					if (isDraw) {
						levelValueInit();
						levelRect4 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				} else if (5 == currentGear) {
					if (isDraw) {
						levelValueInit();
						levelRect5 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				}
			}

			// Gears 2 to 5 draw their animated badge here; gears 0 and 1 use the fixed levelRect1
			// drawn above.
			switch (currentGear) {
			case 2:
				gearUp(levelRect2, gearLevel2);
				break;
			case 3:
				gearUp(levelRect3, gearLevel3);
				break;
			case 4:
				gearUp(levelRect4, gearLevel4);
				break;
			case 5:
				gearUp(levelRect5, gearLevel5);
				break;
			default:
				break;
			}
		}

		GUI.DrawTexture(scoreRect, scoreBg);
		// The skin must be set before the button so the "pauseBtn" style is looked up in
		// pauseSkin.
		GUI.skin = pauseSkin;

		if (!CameraScript.isPause) {
			if (!CameraScript.isGameOver) {
				if (GUI.Button(levelBgRect, string.Empty, "pauseBtn")) {
				    CameraScript.isPause = true;
				    // A timeScale of 0 freezes Time-based movement; -2 is
				    // SleepTimeout.SystemSetting, so the device sleeps by its own setting.
				    Time.timeScale = 0;
				    Screen.sleepTimeout = -2;
				} 
			}
		}

		// While paused, the levelbg texture is drawn in the pause button's rectangle in place of
		// the button.
		if (CameraScript.isPause || CameraScript.isGameOver) {
			GUI.DrawTexture(levelBgRect, levelbg);
		}

		gameLevel();
		scoreDisplay();

		// The pivot is the centre of the arrow; RotateAroundPivot changes GUI.matrix for the rest
		// of this pass, so the arrow is drawn last.
		Vector2 rotateAroundPoint = new Vector2(Screen.width / 32 + proportionW * speed0Texture.width / 2, (Screen.height / 18.4f) + proportionW * arrowTexture.texture.height / 2);
		GUIUtility.RotateAroundPivot(rotAngle, rotateAroundPoint);
		GUI.DrawTexture(arrowRect, arrowTexture.texture);
	}

	/// <summary>
	/// Grows the badge by 2 per pass from 20 until it reaches 90, then shrinks it until it drops
	/// below widthMin; with widthMin 50 this takes 35 steps up and 21 down, ending at 48.
	/// </summary>
	private void gearUp(Rect rect, Texture2D texture) {
		if (gearLevelWidth == 90 || gearLevelHeight == 90) {
			isPlay = false;
		} 

		if (gearLevelWidth <= 90 && gearLevelHeight <= 90 && isPlay) {
			gearLevelWidth += offectRect;
			gearLevelHeight += offectRect;

			gearleft -= offectX;
			geartop -= offectY;
			// Rect is a struct, so Set changes only this local copy, which is drawn below; the
			// animated state lives in the gearLevel and gear position fields.
			rect.Set(gearleft, geartop, gearLevelWidth, gearLevelHeight);
		} else if (gearLevelWidth <= 90 && gearLevelHeight <= 90 && !isPlay) {
			// Below the minimum the badge stays at its final size.
			if (gearLevelWidth < widthMin && gearLevelHeight < heightMin) {
				rect.Set(gearleft, geartop, gearLevelWidth, gearLevelHeight);
			} else {
				gearLevelWidth -= offectRect;
				gearLevelHeight -= offectRect;

				gearleft += offectX;
				geartop += offectY;
				rect.Set(gearleft, geartop, gearLevelWidth, gearLevelHeight);
			}
		}
		GUI.DrawTexture(rect, texture);
	}

	/// <summary>
	/// Called every 0.1 seconds by InvokeRepeating, so the needle alternates between 180 and 190
	/// degrees.
	/// </summary>
	private void Offset() {
		if (isOffset) {
			rotAngle = 180;
		} else {
			rotAngle = 190;
		}

		isOffset = !isOffset;
	}

	/// <summary>
	/// Chooses fixed pixel positions for exact screen sizes; any size not listed gets the same
	/// values as 480x854.
	/// </summary>
	private void levelInit() {
		// 600 * 1024
		if(Screen.height == 1024 && Screen.width == 600) {
			levelRect1 = new Rect(112, 2, 50, 50);
			widthMin = 50;
			heightMin = 50;
			scroeTextRect = new Rect(22.5f, bashboardBg.height * proportionW + 5.0f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(415f, 8f, levelbg.width * proportionW, levelbg.height * proportionW);	
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/14.5f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}
		// 540 * 960
		else if (Screen.height == 960 && Screen.width == 540) {
			levelRect1 = new Rect(100, 2, 45, 45);
			widthMin = 45;
			heightMin = 45;
			scroeTextRect = new Rect(17.5f, bashboardBg.height * proportionW + 5.0f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(375f, 6f, levelbg.width * proportionW, levelbg.height * proportionW);
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/15f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}
		// 640 * 960
		else if (Screen.height == 960 && Screen.width == 640) {
			levelRect1 = new Rect(120, 3, 50, 50);
			widthMin = 50;
			heightMin = 50;
			scroeTextRect = new Rect(25.0f, bashboardBg.height * proportionW + 5.0f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(440f, 10f, levelbg.width * proportionW, levelbg.height * proportionW);
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/13f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}
		// 720 * 1280
		else if (Screen.height == 1280 && Screen.width == 720) {
			levelRect1 = new Rect(135, 5, 55, 55);
			widthMin = 55;
			heightMin = 55;
			scroeTextRect = new Rect(32.5f, bashboardBg.height * proportionW + 10.0f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(500f, 12f, levelbg.width * proportionW, levelbg.height * proportionW);
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/15) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}
		// 768 * 1024
		else if (Screen.height == 1024 && Screen.width == 768) {
			levelRect1 = new Rect(145, 5, 55, 55);
			widthMin = 55;
			heightMin = 55;
			scroeTextRect = new Rect(35.5f, bashboardBg.height * proportionW + 7.0f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(520f, 12f, levelbg.width * proportionW, levelbg.height *proportionW);
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/11.5f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}
		// 480 * 854
		else if (Screen.height == 854 && Screen.width == 480) {
			levelRect1 = new Rect(90, 2, 40, 40);
			widthMin = 40;
			heightMin = 40;
			scroeTextRect = new Rect(12.5f, bashboardBg.height * proportionW + 2.5f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(330f, 5f, levelbg.width * proportionW, levelbg.height * proportionW);	
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/15.5f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}
		// 800 * 1280 || 800 * 1232
		else if (Screen.height==1280 && Screen.width == 800 || Screen.height==1232 && Screen.width == 800) {
			levelRect1 = new Rect(155, 6, 55, 55);
			widthMin = 55;
			heightMin = 55;
			scroeTextRect = new Rect(36f, bashboardBg.height * proportionW + 10.0f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(550f, 14f, levelbg.width * proportionW, levelbg.height *proportionW);	
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/13f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}
		// 320 * 480
		else if (Screen.height == 480 || Screen.width == 320) {
			levelRect1 = new Rect(58, 0, 30, 30);
			widthMin = 32;
			heightMin = 32;
			scroeTextRect = new Rect(12.5f, bashboardBg.height * proportionW + 2.5f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(230f, 5f, levelbg.width *proportionW, levelbg.height *proportionW);
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/14.5f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		} else {
			levelRect1 = new Rect(90, 2, 40, 40);
			widthMin = 40;
			heightMin = 40;
			scroeTextRect = new Rect(12.5f, bashboardBg.height * proportionW + 2.5f, scoreBg.width *proportionW, scoreBg.height *proportionW);
			levelTextRect = new Rect(330f, 5f, levelbg.width *proportionW, levelbg.height *proportionW);
			mileRect = new Rect(Screen.width / 32 + proportionW * (40 / 10), (Screen.height/14.5f) + proportionW * 30/13, proportionW * 40, proportionW * 30);
		}

		// Places the score background directly below the dashboard; only its height scales by
		// proportionH.
		scoreRect = new Rect(0.0f, bashboardBg.height * proportionW, scoreBg.width * proportionW + 10, scoreBg.height * proportionH);
		// Right-aligns a rectangle at the top edge; the pause button and the pause texture share
		// it.
		levelBgRect = new Rect(Screen.width - levelbg.width *proportionW, 0, levelbg.width *proportionW, levelbg.height *proportionW);
	}

	/// <summary>
	/// Resets the gear badge's grow animation to 20x20 at a start corner chosen per resolution.
	/// </summary>
	private void levelValueInit() {
		// 600 * 1024
		if(Screen.height == 1024 && Screen.width == 600) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 125;
			geartop = 18;
			//  800 * 1280 || 800 * 1232
		} else if ((Screen.height==1280 || Screen.height==1232) && Screen.width == 800) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 170;
			geartop = 26;
			// 768 * 1024
		} else if (Screen.height == 1024 && Screen.width == 768) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 160;
			geartop = 25;
			// 540 * 960
		} else if (Screen.height == 960 && Screen.width == 540) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 110;
			geartop = 15;
			// 640 * 960
		} else if (Screen.height == 960 && Screen.width == 640) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 135;
			geartop = 19;
			// 720 * 1280
		} else if (Screen.height == 1280 && Screen.width == 720) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 150;
			geartop = 25;
			// 480 * 854
		} else if (Screen.height == 854 && Screen.width == 480) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 100;
			geartop = 12;
		} else  if (Screen.height == 480 || Screen.width == 320) {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 62;
			geartop = 6;
		} else {
			gearLevelWidth = 20;
			gearLevelHeight = 20;
			gearleft = 100;
			geartop = 12;
		}
	}

	private void scoreDisplay() {
		// The "000000" format pads to six digits, so 425 shows as "000425".
		score = (int)(Car.score);
		GUI.Label(scroeTextRect, score.ToString("000000"), scoreStyle);
	}

	private void gameLevel() {
		level = IntoHole.gameLevel;
		// Levels above 99 are shown as "Level-99".
		if (level <= 99) {
			GUI.Label(levelTextRect, "Level-" + level, levelStyle);
		} else {
			GUI.Label(levelTextRect, "Level-99", levelStyle);
		}
	}

	private void Rest () {
		isFirst = true;
		isCannel = true;
		rotAngle = 0.0f;
	}
}
