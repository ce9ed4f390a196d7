using UnityEngine;

public class SeaRoad : MonoBehaviour {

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
				// Leaves the sea pieces in place for InitSead to reuse; only the tunnel clone is
				// destroyed.
				GameObject.Find("roadInit").SendMessage("InitBridge");
				Destroy(GameObject.Find("SeaRoad(Clone)"));
				RoadTrigger1.isFirst1=true;
			}
		}
	}
}
