using UnityEngine;

public class RoadTrigger3 : MonoBehaviour {
	public static bool isFirst3=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.collider.tag == "Player") {
			if(isFirst3)
			{
				// Skips the first hit in each desert section; only later hits recycle desert
				// pieces.
				isFirst3=!isFirst3;
			}
			else{
				GameObject.Find("roadInit").SendMessage("RoadHandler",3);
			}
		}
	}
}
