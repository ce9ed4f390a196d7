/*
 * When the player enters this trigger and the car has not crashed, asks roadInit to move the sea
 * tiles ahead, then destroys the desert section and its three tiles.
 */
using UnityEngine;

public class DesertRoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.collider.tag == "Player") {
			if(!Car.isCrash)
			{
				GameObject.Find("roadInit").SendMessage("InitSead");
				Destroy(GameObject.Find("DesertRoad(Clone)"));
				Destroy(GameObject.Find ("desert1"));
				Destroy(GameObject.Find ("desert2"));
				Destroy(GameObject.Find ("desert3"));
				// Re-arms RoadTrigger3 so its next entry is ignored.
				RoadTrigger3.isFirst3=true;
			}
		}
	}
}
