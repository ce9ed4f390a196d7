using UnityEngine;

public class RoadTrigger1 : MonoBehaviour {
	public static bool isFirst1=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.collider.tag == "Player") {
			// Skips the first hit in each sea section; only later hits recycle sea pieces.
			if(isFirst1)
			{
				isFirst1=!isFirst1;
			}
			else{
				GameObject.Find("roadInit").SendMessage("RoadHandler",1);
			}
		}
	}
}
