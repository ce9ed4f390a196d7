/*
 * When the player enters this trigger and the car has not crashed, asks roadInit to lay desert
 * tiles, then destroys the bridge section and its three tiles.
 */
using UnityEngine;

public class BridgeRoad : MonoBehaviour {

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
				GameObject.Find("roadInit").SendMessage("InitDesert");
				Destroy(GameObject.Find("BridgeRoad(Clone)"));
				Destroy (GameObject.Find ("bridge1"));
				Destroy (GameObject.Find ("bridge2"));
				Destroy (GameObject.Find ("bridge3"));
				// Re-arms RoadTrigger2 so its next entry is ignored.
				RoadTrigger2.isFirst2=true;
			}
		}
	}
}
