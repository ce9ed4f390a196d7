/*
 * Spawns timed, animated on-screen messages during a run: ready and go at the start, touch and
 * control hints a few seconds in, and warnings for speed-up, leaving the centre and a new record.
 * Each message is cloned from a prefab and kept in a field. The null check on that field is what
 * stops a message being cloned every frame, and a destroyed one compares equal to null, so it can
 * appear again. Update does nothing new while the car has crashed or the game is paused.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {
	
	public GUITexture ready;
	public GUITexture go;
	public GUITexture info_control;
	public GUITexture info_touch;
	public GUITexture info_touch_icon;
	public GUITexture speedup;
	public GUITexture becareful;
	public GUITexture newrecord;
	
	private GUITexture readyGui;
	private GUITexture goGui;
	private GUITexture info_controlGui;
	private GUITexture info_touchGui;
	private GUITexture info_touch_iconGui;
	private GUITexture speedupGui;
	private GUITexture becarefulGui;
	private GUITexture newrecordGui;
	
	private Vector3 readyVector;
	private Vector3 goVector;
	
	private float start_time;
	private float speedupTime=0f;
	
	private bool isNew = true;
	
	void Start () {
		isNew = true;
		
		start_time = Time.time;
		readyVector = new Vector3(0.5f,0.5f,0f);
		goVector = new Vector3(0.5f,0.5f,0f);
	}
	

	void Update () {
		
		//pause time,stop speedup
		if(CameraScript.isPause){
			// Clearing speedUpStartTime while paused lets ControlInfo's "<= 0" checks pass again
			// once play resumes.
			Car.speedUpStartTime = 0f;
		}
		if(Car.isCrash || CameraScript.isPause){
			return;
		}
		
		StartSence();
		MessageDisplay();
		ControlInfo();
		
		//destroy game instruction
		if(CameraScript.cameraStatus == 4){
			Destroy(speedupGui);
			Destroy(becarefulGui);
			Destroy(newrecordGui);
		}
	}
	
	void MessageDisplay(){
		// show speed up information
		if(CameraScript.cameraStatus == 2 && speedupGui == null && Time.time - speedupTime > 10f){
			speedupTime = Time.time;
			speedupGui = Instantiate(speedup,new Vector3(speedup.transform.position.x,speedup.transform.position.y,0f),transform.rotation)as GUITexture;
			speedupGui.animation.Play();
		}
		//be care
		if(GameObject.Find("Collider1").transform.position.x > 2.4f || GameObject.Find("Collider1").transform.position.x < -2.4f){
			if(becarefulGui == null){
				becarefulGui = Instantiate(becareful,new Vector3(becareful.transform.position.x,becareful.transform.position.y,0f),transform.rotation)as GUITexture;
				becarefulGui.animation.Play();
			}
		}
		//break highest score
		if((int)Car.score > Common.highScore && Common.highScore != 0 && newrecordGui == null && isNew){
			newrecordGui = Instantiate(newrecord,new Vector3(newrecord.transform.position.x,newrecord.transform.position.y,0f),transform.rotation)as GUITexture;
			newrecordGui.animation.Play();
			isNew = false;
		}
	}
	
	//start screen - start and go
	void StartSence(){
		//start
		if(Time.time - start_time <=1.0f && readyGui == null){
			readyGui = Instantiate(ready,readyVector,transform.rotation)as GUITexture;
			readyGui.animation.Play();
		}
		//go
		if(Time.time - start_time > 1.0f && Time.time - start_time < 3.0f && goGui == null ){
			goGui = Instantiate(go,goVector,transform.rotation)as GUITexture;
			goGui.animation.Play();
		}
	}
	
	//control information
	void ControlInfo(){
		// Touch hints use the 4–7 second window and the control hint uses 8–11 seconds. Neither
		// appears while a speed-up start time is above zero.
		if(Time.time - start_time >= 4.0f 
		&& Time.time - start_time < 7.0f
		&& Car.speedUpStartTime <= 0f
		&& info_touchGui == null 
		&& info_touch_iconGui == null){
			info_touchGui = Instantiate(info_touch,new Vector3(info_touch.transform.position.x,info_touch.transform.position.y,0f),transform.rotation)as GUITexture;
			info_touch_iconGui = Instantiate(info_touch_icon,new Vector3(info_touch_icon.transform.position.x,info_touch_icon.transform.position.y,0f),transform.rotation)as GUITexture;
			info_touchGui.animation.Play();
			info_touch_iconGui.animation.Play();
		}
		if(Time.time - start_time >= 8.0f 
		&& Time.time - start_time < 11.0f
		&& Car.speedUpStartTime <= 0f
		&& info_controlGui == null){
			info_controlGui = Instantiate(info_control,new Vector3(info_control.transform.position.x,info_control.transform.position.y,0f),transform.rotation)as GUITexture;
			info_controlGui.animation.Play();
		}
	}

}
