using UnityEngine;

public class RoadMove1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	 
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.collider.tag == "Player") {
				// RoadMove1 sends index 3, which moves the desert block.
				GameObject.Find ("RoadInit").SendMessage ("roadHandler",3);
		} 
	}
}
