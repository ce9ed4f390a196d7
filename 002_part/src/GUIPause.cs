/*
 * Draws the pause screen with immediate-mode GUI and handles its buttons. Start lays out the
 * button rectangles once from the screen size and texture sizes. OnGUI redraws every frame and
 * reacts to clicks by changing static state in CameraScript and Common, changing the time scale,
 * or loading another scene.
 */
using UnityEngine;

public class GUIPause : MonoBehaviour {
	public Texture2D pauseBg;
	public Texture2D title;
	public Texture2D replayBtn;
	public Texture2D resumeBtn;
	public Texture2D menuBtn;
	public Texture2D soundBtn;
	public Texture2D soundOnBtn;
	public Texture2D vibrationBtn;
	public Texture2D vibrationOnBtn;
	public GUISkin pauseSkin;
	
	Rect titleRect;
	Rect replayRect;
	Rect resumeRect;
	Rect menuRect;
	Rect soundRect;
	Rect vibrationRect;
	private DataHandler dataHandler;
	
	void Start () {
		dataHandler = new DataHandler ();
		// Example: on a 640-wide, 960-high screen with a 400-wide title, x = (640 - 400) / 2 = 120
		// and y = 960 / 5 = 192. These rectangles are not recomputed if the screen size changes
		// after Start.
		titleRect = new Rect((Screen.width - title.width)/2,Screen.height/5,title.width,title.height);
		replayRect = new Rect(Screen.width/11,Screen.height/5+replayBtn.height*2,replayBtn.width,replayBtn.height);
		resumeRect = new Rect((Screen.width - replayBtn.width)/2-20,Screen.height/5+replayBtn.height*2-(resumeBtn.height-replayBtn.height*8/7)+5,resumeBtn.width,resumeBtn.height);
		menuRect = new Rect((Screen.width - replayBtn.width)/2 + resumeBtn.width -20,Screen.height/5+replayBtn.height*2,menuBtn.width,menuBtn.height);
		soundRect = new Rect(Screen.width/11 + replayBtn.width/3 + 30 - 20,Screen.height/5+replayBtn.height*2+resumeBtn.height,soundBtn.width,soundBtn.height);
		vibrationRect = new Rect(Screen.width/11 + replayBtn.width*3/2 + 10 ,Screen.height/5+replayBtn.height*2+resumeBtn.height,vibrationBtn.width,vibrationBtn.height);
	}
	
	void OnGUI(){
		GUI.skin = pauseSkin;
		GUI.DrawTexture(new Rect(0,0,pauseBg.width,pauseBg.height),pauseBg);
		GUI.DrawTexture(titleRect,title);
		
		//menu button
		if(GUI.Button (replayRect,"","replayBtn")){
			// Time.timeScale is global and survives scene loads, so it is set back to 1 before
			// scene index 1 loads.
			Time.timeScale=1;
			Application.LoadLevel(1);
		}
		if(GUI.Button (resumeRect,"","resumeBtn")){
			CameraScript.isPause=false;
			Time.timeScale=1;
			// A value of -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen awake while
			// playing.
			Screen.sleepTimeout=-1;
		}
		if(GUI.Button (menuRect,"","menuBtn")){
			Application.LoadLevel(0);
		}
		if(GUI.Button (soundRect,"","soundBtn")){
			if(Common.isMusic){
				// The saved value is the state after the toggle below: 0 when music was on, 1 when
				// it was off.
				dataHandler.saveMusicStatus(0);
			}
			else{
				dataHandler.saveMusicStatus(1);
			}
			Common.isMusic = !Common.isMusic;
		}
		// The vibration toggle only flips the shared flag; nothing is saved here.
		if(GUI.Button (vibrationRect,"","vibrateBtn")){
			Common.isVibrat = !Common.isVibrat;
		}
		// Custom styles 3 and 4 of the skin are the ones whose backgrounds follow the flags. They
		// change after the buttons have been drawn, so the new image shows from the next OnGUI
		// pass.
		if(Common.isMusic){
			GUI.skin.customStyles[3].normal.background = soundBtn;
		}else{
			GUI.skin.customStyles[3].normal.background = soundOnBtn;
		}
		if(Common.isVibrat){
			GUI.skin.customStyles[4].normal.background = vibrationBtn;
		}else{
			GUI.skin.customStyles[4].normal.background = vibrationOnBtn;
		}
	}
}
