/*
 * Leapfrogs three road sections (sea, bridge and desert) that share one parent object to form an
 * endless track. Awake finds or creates the parent and spaces the sections 576 apart, and Start
 * shows only sea. roadHandler moves a section to the new far end and hides renderers, while
 * RoadRenderHandler shows one section again.
 */
using UnityEngine;

public class RoadHandler : MonoBehaviour {

	public GameObject roadPre;
	public GameObject roadDark;
	Transform seaRoadTransform;
	Transform bridgeRoadTransform;
	Transform desertRoadTransform;
	int length;
	int offset=576;
	bool isFirst=true;
	GameObject roadObject;
	void Awake()
	{

		// Reuses a road object left from an earlier load and instantiates one only if none is
		// found; gameMode must be 0 or 1, or roadObject stays null.
		if (Common.gameMode == 0) {
				roadObject = GameObject.Find ("Road(Clone)");
			} else if (Common.gameMode == 1) {
				roadObject = GameObject.Find ("Road_Dark(Clone)");
			}
		if (roadObject == null) {
			if (Common.gameMode == 0) {
				roadObject = Instantiate (roadPre) as GameObject; 
			} else if (Common.gameMode == 1) {
				roadObject = Instantiate (roadDark) as GameObject;
			}
		}
		seaRoadTransform = roadObject.transform.FindChild ("SeaRoad");
		bridgeRoadTransform = roadObject.transform.FindChild ("BridgeRoad");
		desertRoadTransform = roadObject.transform.FindChild ("DesertRoad");
		seaRoadTransform.position = new Vector3 (0, 0, 0);
		bridgeRoadTransform.position = new Vector3 (0, 0, offset);
		desertRoadTransform.position = new Vector3 (0, 0, offset * 2);
		// Desert is farthest at 576 * 2 = 1152, so the next move builds on from there.
		length = offset * 2;
	}

	void Start () {
		EnableSeaRoadTransform ();
		DisableBridgeRoadTransform ();
		DisableDesertRoadTransform ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void roadHandler(int index)
	{
		// The first call only clears this flag, so sections start moving from the second call on.
		if(isFirst)
		{
			isFirst=false;
		}
		else
		if(!Car.isCrash)
		{
			// Each case adds 576 to length and moves one section there; e.g. after setup, index 1
			// sets length to 1728 and puts sea beyond desert at 1152.
			switch(index)
			{
			case 1:
			{
				length+=offset;
				seaRoadTransform.position=new Vector3(0,0,length);
				DisableDesertRoadTransform();
				DisableSeaRoadTransform();
				break;
			}
			case 2:
			{
				length+=offset;
				bridgeRoadTransform.position=new Vector3(0,0,length);
				DisableSeaRoadTransform();
				DisableBridgeRoadTransform();
				break;
			}
			case 3:
			{
				length+=offset;
				desertRoadTransform.position=new Vector3(0,0,length);
				DisableDesertRoadTransform();
				DisableBridgeRoadTransform();
				break;
			}
			}
		}

	}

	/// <summary>
	/// Index 1 shows bridge, 2 desert and 3 sea; only renderers change, so colliders and triggers
	/// stay active while a section is hidden.
	/// </summary>
	void RoadRenderHandler(int index)
	{
		switch(index)
		{
		case 1:
		{
			EnableBridgeRoadTransform();
			break;
		}
		case 2:
		{
			EnableDesertRoadTransform();
			break;
		}
		case 3:
		{
			EnableSeaRoadTransform();
			break;
		}
		}
	}
	/// <summary>
	/// Hides only the direct children's renderers and skips children that have none; the Enable
	/// methods below work the same way.
	/// </summary>
	void DisableSeaRoadTransform()
	{
		for(int i=0;i<seaRoadTransform.childCount;i++)
		{
			if(seaRoadTransform.GetChild(i).renderer!=null)
			{
				seaRoadTransform.GetChild(i).renderer.enabled=false;
			}
		}
	}
	void DisableBridgeRoadTransform()
	{
		for(int i=0;i<bridgeRoadTransform.childCount;i++)
		{
			if(bridgeRoadTransform.GetChild(i).renderer!=null)
			{
				bridgeRoadTransform.GetChild(i).renderer.enabled=false;
			}
		}
	}
	void DisableDesertRoadTransform()
	{
		for(int i=0;i<desertRoadTransform.childCount;i++)
		{
			if(desertRoadTransform.GetChild(i).renderer!=null)
			{
				desertRoadTransform.GetChild(i).renderer.enabled=false;
			}
		}
	}
	void EnableSeaRoadTransform()
	{
		for(int i=0;i<seaRoadTransform.childCount;i++)
		{
			if(seaRoadTransform.GetChild(i).renderer!=null)
			{
				seaRoadTransform.GetChild(i).renderer.enabled=true;
			}
		}
	}
	void EnableBridgeRoadTransform()
	{
		for(int i=0;i<bridgeRoadTransform.childCount;i++)
		{
			if(bridgeRoadTransform.GetChild(i).renderer!=null)
			{
				bridgeRoadTransform.GetChild(i).renderer.enabled=true;
			}
		}
	}
	void EnableDesertRoadTransform()
	{
		for(int i=0;i<desertRoadTransform.childCount;i++)
		{
			if(desertRoadTransform.GetChild(i).renderer!=null)
			{
				desertRoadTransform.GetChild(i).renderer.enabled=true;
			}
		}
	}
}
