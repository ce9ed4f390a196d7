using UnityEngine;

public class RoadMove2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	 
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.collider.tag == "Player") {
			// RoadMove2 sends index 1, which moves the sea block.
			GameObject.Find ("RoadInit").SendMessage ("roadHandler",1);
		} 
	}
}
