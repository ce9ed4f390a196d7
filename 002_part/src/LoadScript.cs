/*
 * Shows a loading screen for the scene named in the static levelName, which must be set before
 * this scene starts. Start computes the scaled rectangles and runs LoadScene. LoadScene waits
 * three seconds, then begins the asynchronous load and sets flag. Once flag is set, the logo and
 * progress-mark animation runs, and OnGUI adds the percentage once async exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadScript : MonoBehaviour {
	public static string levelName;
	public Texture2D loadWhite;
	public Texture2D loadGray;
	public Texture2D bg;
	private AsyncOperation async = null;
	private int progress=0;
	public Texture2D[] textures;
	public Texture2D[] progressTextures;
	private int frameCounter = 0;
	private int frameCounter2 = 0;
	private Rect logoRect;
	private Rect progressRect;
	public GUIStyle progressStyle;
	private float ratioX;
	private float ratioY;
	
	private bool flag = false;
	
	void Start(){
		flag = false;
		// Sizes scale against a 640×960 layout; for example, a 320×480 screen gives 0.5 on both
		// axes.
		ratioX = Screen.width / 640f;
		ratioY = Screen.height / 960f;
		logoRect=new Rect(Screen.width / 2.75f,textures[0].height/8,textures[0].width * ratioX,textures[0].height * ratioY);
		progressRect=new Rect((Screen.width-progressTextures[0].width*ratioX)/2,(Screen.height-progressTextures[0].height*ratioY)/2,
			progressTextures[0].width*ratioX, progressTextures[0].height*ratioY);
		StartCoroutine(this.LoadScene());
	}
	
	void FixedUpdate () {
		if(flag){
			// flag stays set once LoadScene starts loading, so a loop starts every step and each
			// advances its frame after its delay, as the menu's logo does.
			StartCoroutine("ProgressLoop", 0.1f);
			StartCoroutine("PlayLoop", 0.1f);
		}
	}
	
	void OnGUI() {
		GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),bg);
		//logo
		GUI.DrawTexture(logoRect,textures[frameCounter]);
		//progress mark
		GUI.DrawTexture(progressRect,progressTextures[frameCounter2]);
		if(async != null){
			// async.progress runs from 0 to 1, so 0.45 is shown as "45%".
			progress = (int)((async.progress)*100);
			GUI.TextField(new Rect((Screen.width-28)/2, (Screen.height-18)/2, 28, 18),progress + "%", progressStyle);
		}
	}
	
	IEnumerator LoadScene(){
		
		yield return new WaitForSeconds(3);
		
		async =Application.LoadLevelAsync(levelName);
		flag = true;
	}
	
	IEnumerator PlayLoop(float delay){
		yield return new WaitForSeconds(delay);
		// The modulo wraps the index back to 0 after the last logo texture.
		frameCounter=(frameCounter + 1)%textures.Length;
		StopCoroutine("PlayLoop");
	}
	
	IEnumerator ProgressLoop(float delay){
		yield return new WaitForSeconds(delay);
		// Wraps the same way over the progress-mark textures.
		frameCounter2=(frameCounter2 + 1)%progressTextures.Length;
		StopCoroutine("ProgressLoop");
	}
}
