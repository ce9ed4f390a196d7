using UnityEngine;

public class RoadMove3 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	 
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.collider.tag == "Player") {
			// RoadMove3 sends index 2, which moves the bridge block.
			GameObject.Find ("RoadInit").SendMessage ("roadHandler",2);
		} 
	}
}
