/*
 * Runs the follow camera and the pause and game-over screens of a Unity scene. LateUpdate keeps
 * the camera a set distance behind Car.currentPostion on z until Car.isCrash is set. Update
 * animates height, rotation and that distance by cameraStatus, which IntoHole, OutHole and
 * MotoCarsh switch and timestamp through changeStartTime. Update also toggles pause, and after a
 * crash it sets isGameOver. OnGUI draws the pause menu while isPause holds, and the game-over
 * panel once isGameOver holds and 1.5 s have passed since Car.CrashStartTime. That panel saves the
 * name and score through DataHandler at most once, guarded by isSubmit.
 */
using UnityEngine;
using System;
using System.Collections;


public class CameraScript : MonoBehaviour {

private Quaternion outHoleRotation=new Quaternion(-0.4f,0,0,-0.9f);
private Quaternion inHoleRotation=new Quaternion(-0.3f,0,0,-1);
private float cameraHeight;
private float cameraHeightIntoHole;

/// <summary>
/// Distance on z kept behind the car; lerped between 3 and 3.5 while entering or leaving a hole.
/// </summary>
public static float cameraMotoDistance;
/// <summary>
/// Time.time when the current cameraStatus began; fracJourney and the crash timer both measure from
/// it.
/// </summary>
private float changeStartTime;

/// <summary>
/// Camera position captured at the crash; each shake offset is added to this fixed point, so
/// offsets never pile up frame to frame.
/// </summary>
private Vector3 crashPostion;

public Texture2D pauseBg;
public Texture2D title;

public Texture2D replayBtn;
public Texture2D resumeBtn;
public Texture2D menuBtn;
public Texture2D soundBtn;
public Texture2D soundOnBtn;
public Texture2D vibrationBtn;
public Texture2D vibrationOnBtn;
public  GUISkin playSkin;

private Rect titleRect;
private Rect replayRect;
private Rect resumeRect;
private Rect menuRect;
private Rect soundRect;
private Rect vibrationRect;

public static bool isPause;

public Texture2D blackBg;
public Texture2D gameOverBg;
public Texture2D gameOverNewRecordBg;
public Texture2D submitBtn;
public Texture2D menuBtn2;
public Texture2D replayBtn2;

private int highScore;

private Rect submitRect;
private Rect menuRect2;
private Rect replayRect2;
private Rect playerNameRect;
private Rect scoreRect;
private Rect hightScoreRect;
private Rect gameoverBlackRect;
private Rect gameoverBgRect;
private Rect gameoverNewBgRect;

public GUIStyle scoreStyle;
public GUIStyle highScoreStyle;
/// <summary>
/// Saves store the name as the current user only when it differs from this default.
/// </summary>
private string playerName="Player1";

public static bool isGameOver;

private bool isNewRecord=false;
/// <summary>
/// Stays true until the first save; every save path checks and clears it, so a run's score is saved
/// at most once.
/// </summary>
private bool isSubmit=true;

/// <summary>
/// Scale from a 640x960 layout: on a 1280x1920 screen both are 2, so a 100 px texture is drawn 200
/// px wide.
/// </summary>
private float ratioX;
private float ratioY;


private DataHandler dataHandler;

/// <summary>
/// Static fields keep their values across Application.LoadLevel, so each scene start resets the
/// shared flags and time scale here.
/// </summary>
void Start () {
	dataHandler=new DataHandler();
	Application.targetFrameRate=-1;
	ratioX=Screen.width/640f;
	ratioY=Screen.height/960f;
	highScore=Common.highScore;
	cameraStatus=1;
	cameraMotoDistance=3;
	cameraHeight=7;
	cameraHeightIntoHole=2.5f;
	
	if(!Common.currentUser.Equals(string.Empty)||Common.currentUser.Length>0)
	{
		playerName=Common.currentUser;
	}
	
	isPause=false;
	Time.timeScale=1;
	isGameOver=false;
	// Positions are fractions of the screen size, while sizes are texture sizes scaled by ratioX
	// and ratioY.
	titleRect=new Rect(Screen.width/7,Screen.height/5,title.width*ratioX,title.height*ratioY);
	replayRect=new Rect(Screen.width/5,Screen.height/2.8f,replayBtn.width*ratioX,replayBtn.height*ratioY);
    resumeRect=new Rect(Screen.width/2.6f,Screen.height/2.95f,resumeBtn.width*ratioX,resumeBtn.height*ratioY);
	menuRect=new Rect(Screen.width/1.6f,Screen.height/2.8f,menuBtn.width*ratioX,menuBtn.height*ratioY);
	soundRect=new Rect(Screen.width/4,Screen.height/2.1f,soundBtn.width*ratioX,soundBtn.height*ratioY);
	vibrationRect=new Rect(Screen.width/1.9f,Screen.height/2.1f,vibrationBtn.width*ratioX,vibrationBtn.height*ratioY);
	

	gameoverBlackRect=new Rect(0,0,Screen.width,Screen.height);
	gameoverBgRect=new Rect(Screen.width/12,Screen.height/15,gameOverBg.width*ratioX,gameOverBg.height*ratioY);
	gameoverNewBgRect=new Rect(Screen.width/12,Screen.height/15,gameOverNewRecordBg.width*ratioX,gameOverNewRecordBg.height*ratioY);
	submitRect=new Rect(Screen.width/3,Screen.height/1.8f,submitBtn.width*ratioX,submitBtn.height*ratioY);
	menuRect2=new Rect(Screen.width/7,Screen.height/1.6f,menuBtn2.width*ratioX,menuBtn2.height*ratioY);
	replayRect2=new Rect(Screen.width/1.5f,Screen.height/1.6f,replayBtn2.width*ratioX,replayBtn2.height*ratioY);
	// These three rects use fixed pixel sizes that are not scaled by the ratios.
	playerNameRect=new Rect(Screen.width/6,Screen.height/3.85f,350f,50f);
	scoreRect=new Rect(Screen.width/2.7f,Screen.height/2.75f,160f,50);
	hightScoreRect=new Rect(Screen.width/1.8f,Screen.height/2.2f,160,30);
	
}
    private void Update(){
		// && binds tighter than ||, so Escape counts only on Android while F12 works on any
		// platform.
		if(Application.platform==RuntimePlatform.Android&&Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.F12))
		{
	 
		  // Pause cannot be toggled once the game is over.
		  if(!isGameOver)
		  {
			
			
			if(isPause)
			{
		     
				isPause=false;
				Time.timeScale=1;
				// The same as the resume button: the screen stays awake again.
				Common.lockScreen();
			}else
			{

				// A time scale of 0 also stops Time.time, so fracJourney picks up where it left
				// off on resume.
				Time.timeScale=0;
				isPause=true;
				if(Common.isAutoLock)
				{
					Screen.sleepTimeout=20;
				}
			}
		  }
		
					
		}
		
		if(isPause)
		{
		  return ;
		}
		
		// Transition progress over 0.8 s: 0.4 s after IntoHole gives 0.5 and a distance of 3.25.
		// Mathf.Lerp and Quaternion.Lerp clamp t to 0..1, so values hold at their end once the
		// transition is over.
		float fracJourney=(Time.time-changeStartTime)/0.8f;
		switch(cameraStatus)
		{
		 case 1:
		      transform.position=new Vector3(transform.position.x,cameraHeight,transform.position.z);
		 break;
		 case 2:
		      cameraMotoDistance=Mathf.Lerp(3,3.5f,fracJourney);
		      // Height uses fracJourney*0.8, so at 0.8 s it is 7+(2.5-7)*0.8=3.4 and reaches 2.5
		      // only at 1 s.
		      transform.position=new Vector3(transform.position.x,Mathf.Lerp(cameraHeight,cameraHeightIntoHole,fracJourney*0.8f),transform.position.z);

		      transform.rotation=Quaternion.Lerp(outHoleRotation,inHoleRotation,fracJourney);
		 break;
		 case 3:
		      cameraMotoDistance=Mathf.Lerp(3.5f,3,fracJourney);
		      transform.position=new Vector3(transform.position.x,Mathf.Lerp(cameraHeightIntoHole,cameraHeight,fracJourney),transform.position.z);
		      transform.rotation=Quaternion.Lerp(inHoleRotation,outHoleRotation,fracJourney);
		 break;
		 case 4:
		     // The shake lasts 1 s; after that every frame returns here with isGameOver set.
		     if(Time.time-changeStartTime>1.0f)
		     {
		      isGameOver=true;
		      return ;
		     }
		     transform.position=crashPostion;
		     // Each axis gets a random 0..0.8 minus the elapsed time: at 0.5 s the offset lies in
		     // -0.5..0.3, so the shake drifts toward negative offsets.
		     Vector3 crashRandom=new Vector3(UnityEngine.Random.Range(0f,1f)*0.8f-(Time.time-changeStartTime),
		                                     UnityEngine.Random.Range(0f,1f)*0.8f-(Time.time-changeStartTime),
		                                     UnityEngine.Random.Range(0f,1f)*0.8f-(Time.time-changeStartTime));
		                                     
		    transform.position+=crashRandom;                                     
		 break;
		}
		
	}   
	
	
	/// <summary>
	/// LateUpdate runs after every Update, so the car's z for this frame is final. Only z is set,
	/// and Update owns x and y. Following stops on crash so the shake around crashPostion stands.
	/// </summary>
	private void LateUpdate () {

         if(!Car.isCrash)
         {
            transform.position=new Vector3(transform.position.x,transform.position.y, Car.currentPostion.z-cameraMotoDistance);
         }
	}
    public static int cameraStatus=1;//1:reg   2 into  3 out  4:crash

    void IntoHole()
    {

        // Ignored after a crash so the crash animation is not replaced.
        if(!Car.isCrash)
        {
          cameraStatus=2;
          changeStartTime=Time.time;
        }
    }
    void OutHole()
    {

        if(!Car.isCrash)
        { 
          cameraStatus=3;
          changeStartTime=Time.time;
        }
    }
    /// <summary>
    /// Not guarded by Car.isCrash; it always starts the crash state and records where the shake is
    /// centred.
    /// </summary>
    void MotoCarsh()
    {
        cameraStatus=4;
        changeStartTime=Time.time;
        crashPostion=transform.position;
    }

  void  OnGUI()
  {
            // OnGUI can run several times per frame, so this check may fire more than once;
            // isSubmit keeps the save to one.
            if(Application.platform==RuntimePlatform.Android&&Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyUp(KeyCode.F12))
            {
               if(isGameOver)
               {
               if(isSubmit)
               {
               	if(!playerName.Equals("Player1"))
               	{
               		dataHandler.saveCurrentUser(playerName);
               		Common.currentUser=playerName;
               	}
               	isSubmit=false;
               	dataHandler.SaveData(playerName,(int)Car.score);
               }
               Application.LoadLevel(0);
               }
           }
      // Buttons name styles in this skin, and the lines below change customStyles[3] and [4] by
      // index, so the skin's style order matters.
      GUI.skin=playSkin;
      if(isPause)
      {
      GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),pauseBg);
      GUI.DrawTexture(titleRect,title);
      if(GUI.Button(replayRect,string.Empty, "replayBtn"))
      {
          Time.timeScale=1;
          Application.LoadLevel(1);
        
      }
            
      if(GUI.Button(resumeRect,string.Empty,"resumeBtn"))
      {
          isPause=false;
          Time.timeScale=1;
          // -1 keeps the screen from sleeping, undoing the timeout set when pausing.
          Screen.sleepTimeout=-1;
      }
      
      if(GUI.Button(menuRect,string.Empty,"menuBtn"))
      {
          Time.timeScale=1;
          StartCoroutine("ClearRam",0f);
          Application.LoadLevel(0);
      }
      
      if(GUI.Button(soundRect,string.Empty,"soundBtn"))
      {
      	 // The stored value is the new state: with music on, 0 is saved and the flag is then
      	 // flipped off.
      	 if(Common.isMusic)
      	 {
      	 	dataHandler.saveMusicStatus(0);
      	 }else
      	 {
      	 	dataHandler.saveMusicStatus(1);
      	 }
      	 Common.isMusic=!Common.isMusic;
      }
      
      if(GUI.Button(vibrationRect,string.Empty,"vibrateBtn"))
      {
      	
      	if(Common.isVibrat)
      	{
      		dataHandler.saveVibratStatus(0);
      	}else
      	{
      		dataHandler.saveVibratStatus(1);
      	}
      	Common.isVibrat=!Common.isVibrat;
      }
      
      
    if(Common.isMusic){
    	// Swaps the button background so the next draw shows the current setting.
    	GUI.skin.customStyles[3].normal.background=soundBtn;
    }else{
    	GUI.skin.customStyles[3].normal.background=soundOnBtn;
    }
    if(Common.isVibrat){
    	GUI.skin.customStyles[4].normal.background=vibrationBtn;
    }else{
    	GUI.skin.customStyles[4].normal.background=vibrationOnBtn;
    }
      
     }  
      
      
      // Rendering drops to 15 frames per second while this panel is up.
      if(isGameOver&&Time.time-Car.CrashStartTime>1.5f)
      { 
        Application.targetFrameRate=15;
	     GUI.DrawTexture(gameoverBlackRect,blackBg);
		
		// isNewRecord is set further down, so the new-record background appears from the next
		// OnGUI call.
		if(isNewRecord)
		{
			GUI.DrawTexture(gameoverNewBgRect,gameOverNewRecordBg);
		}else
		{
			GUI.DrawTexture(gameoverBgRect,gameOverBg);
		}
		if(GUI.Button(submitRect,string.Empty, "submitBtn"))
		{
			// submitGameScore runs on every press; only the first press saves locally.
			HighScoreView.submitGameScore(Car.score);
			if(isSubmit)
			{
				isSubmit=false;
				if(!playerName.Equals("Player1"))
				{
					dataHandler.saveCurrentUser(playerName);
					Common.currentUser=playerName;
				}
				dataHandler.SaveData(playerName, (int)Car.score);
			}
		}
		if(GUI.Button(menuRect2,string.Empty, "menuBtn"))
		{
			if(isSubmit)
			{
				isSubmit=false;
				if(!playerName.Equals("Player1"))
				{
					dataHandler.saveCurrentUser(playerName);
					Common.currentUser=playerName;
				}
				dataHandler.SaveData(playerName,(int)Car.score);
			}
			StartCoroutine("ClearRam",0f);
			Application.LoadLevel(0);
		}
		
		if(GUI.Button(replayRect2,string.Empty, "replayBtn"))
		{
			isGameOver=false;
			if(isSubmit)
			{
				isSubmit=false;
				if(!playerName.Equals("Player1"))
				{
					dataHandler.saveCurrentUser(playerName);
					Common.currentUser=playerName;
				}
				// Only the replay path raises Common.highScore in memory before the scene reloads.
				if((int)Car.score>Common.highScore)
				{
					Common.highScore=(int)Car.score;
				}
				dataHandler.SaveData(playerName,(int)Car.score);
			}
			Application.LoadLevel(1);
			
		}
		
		// Edits are limited to 25 characters, and every later save uses the edited name.
		playerName=GUI.TextField(playerNameRect,playerName,25,"textfield");
		GUI.Label(scoreRect,((int)Car.score).ToString(),scoreStyle);
		
		// highScore was read at Start, so this compares against the record from before this run:
		// record 120 and score 150 show 150.
		if((int)(Car.score)>highScore)
		{
			isNewRecord=true;
			GUI.Label(hightScoreRect,((int)Car.score).ToString(),highScoreStyle);
		}else
		{
			GUI.Label(hightScoreRect,highScore.ToString(),highScoreStyle);
		}
		// After 30 s on this panel, auto-lock lets the screen sleep after 30 s.
		if(Common.isAutoLock&&Time.time-Car.CrashStartTime>30.0f)
        {
        	Screen.sleepTimeout=30;
        }
      }
      
  }
  
  /// <summary>
  /// Suspending the app pauses play, except when the game is already over.
  /// </summary>
  void OnApplicationPause()
  {
	if(!isGameOver)
	{
		isPause=true;
		Time.timeScale=0;
	}
  }

  /// <summary>
  /// Destroys every entry in Car.cars and Car.boxColliders after the delay, forces a garbage
  /// collection and hides the ad view.
  /// </summary>
  IEnumerator  ClearRam(float delay)
   {
      yield return new WaitForSeconds(delay);
      int count=Car.cars.Length;
      for(int i=0;i<count;i++)
      {
        Destroy(Car.cars[i]);
      }
      
       int conllider=Car.boxColliders.Length;
       for(int i=0;i<conllider;i++)
      {
        Destroy(Car.boxColliders[i]);
      }
       System.GC.Collect();
	   GoogleAdmobView.hideAdmob();
       StopCoroutine("ClearRam");
    }


}
