using UnityEngine;

public class RoadTrigger2 : MonoBehaviour {
	public static bool isFirst2=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.collider.tag == "Player") {
			if(isFirst2)
			{
				// Skips the first hit in each bridge section; only later hits recycle bridge
				// pieces.
				isFirst2=!isFirst2;
			}
			else{
				GameObject.Find("roadInit").SendMessage("RoadHandler",2);
			}
		}
	}
}
