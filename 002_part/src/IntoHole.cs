/*
 * When the player enters this trigger, it tells RoadInit which road to render (1, 2 or 3, taken
 * from this object's tag). It then messages the camera and the car and raises the shared level
 * counter.
 */
using UnityEngine;

public class IntoHole : MonoBehaviour {
	
	public static int gameLevel = 0;

	void OnTriggerEnter(Collider col){
		if(col.gameObject.collider.tag == "Player"){
			
			if(gameObject.tag == "intohole1"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler",1);
			}else if(gameObject.tag == "intohole2"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler",2);
			}else if(gameObject.tag == "intohole3"){
				GameObject.Find("RoadInit").SendMessage("RoadRenderHandler",3);
			}
			
			GameObject.Find("Camera").SendMessage("IntoHole");
			GameObject.Find("moto2_1").SendMessage("SpeedUp");
			// gameLevel is static, so every hole shares it and this class never resets it. It
			// still increments when the tag matched none of the three.
			gameLevel ++;
		}
	}
}
