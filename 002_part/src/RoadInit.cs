/*
 * Recycles three road tiles at a time ahead of the player for sea, bridge or desert scenery. Start
 * places sea tiles at z 0, 32 and 64, and each RoadHandler call moves the oldest tile of one kind
 * to the front, spawning a tunnel on the fourteenth move. The Init methods restart the count with
 * three tiles of the next kind after a gap. distance holds the frontmost z throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadInit : MonoBehaviour {
	public GameObject seaRoad;
	public GameObject seaRoadTunnel;
	public GameObject bridgeRoad;
	public GameObject bridgeRoadTunnel;
	public GameObject desertRoad;
	public GameObject desertRoadTunnel;
	Queue<GameObject> queue1=new Queue<GameObject>();
	Queue<GameObject> queue2=new Queue<GameObject>();
	Queue<GameObject> queue3=new Queue<GameObject>();
	int curIndex=1;
	/// <summary>
	/// Static, so it is shared by every RoadInit and outlives a single instance; Reset puts it back
	/// to 64.
	/// </summary>
	static int distance=64;
	// Use this for initialization
	void Start () {
		Reset ();
		if (GameObject.Find ("searoad1") == null) {
			for (int i=0; i<3; i++) {
				GameObject sRoad = Instantiate (seaRoad) as GameObject;
				sRoad.transform.position = new Vector3 (0, 0, i * 32);
				sRoad.name = "searoad" + (i + 1);
				queue1.Enqueue (sRoad);
			}

		} else {
			for (int i=0; i<3; i++) {
				GameObject sRoad=GameObject.Find("searoad"+(i+1));
				sRoad.transform.position=new Vector3(0,0,i*32);
				queue1.Enqueue(sRoad);
			}

		}

	}
	// Update is called once per frame
	void Update () {
	
	}

	void RoadHandler(int status)
	{

		// curIndex starts at 1; the fifteenth call still runs because 15 is not greater than 15,
		// so at most 15 moves happen before an Init call resets it.
		if(curIndex>15 || Car.isCrash)
		{
			return;
		}
		switch(status)
		{
		case 1:
		{
			// Moves the oldest tile 32 past the front and requeues it; e.g. the first call after
			// Start takes searoad1 from 0 to 96. Dequeue throws on an empty queue, so cases 2 and
			// 3 need InitBridge or InitDesert first.
			GameObject g=queue1.Dequeue();
			distance+=32;
			if(g.name=="searoad1")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			else if(g.name=="searoad2")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			else if(g.name=="searoad3")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			queue1.Enqueue(g);
			curIndex++;
			// Reached on the fourteenth move; the tunnel goes 64 beyond the new front tile.
			if(curIndex==15)
			{
				Instantiate(seaRoadTunnel,new Vector3(0,0,distance+64),transform.rotation);
			}
			break;
		}
		case 2:
		{
			GameObject g=queue2.Dequeue();
			distance+=32;
			if(g.name=="bridge1")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			else if(g.name=="bridge2")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			else if(g.name=="bridge3")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			queue2.Enqueue(g);
			curIndex++;
			if(curIndex==15)
			{
				Instantiate(bridgeRoadTunnel,new Vector3(0,0,distance+64),transform.rotation);
			}
			break;
		}
		case 3:
		{
			GameObject g=queue3.Dequeue();
			distance+=32;
			if(g.name=="desert1")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			else if(g.name=="desert2")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			else if(g.name=="desert3")
			{
				g.transform.position=new Vector3(0,0,distance);
			}
			queue3.Enqueue(g);
			curIndex++;
			if(curIndex==15)
			{
				Instantiate(desertRoadTunnel,new Vector3(0,0,distance+64),transform.rotation);
			}
			break;
		}
		}

	}

	void InitSead()
	{
		queue1.Clear();
		curIndex=1;
		// Leaves a 128 gap, then lays tiles 32 apart, so from distance D they land at D+160, D+192
		// and D+224. Sea tiles are reused by name, while bridge and desert tiles are instantiated.
		distance+=128;
		for (int i=0; i<3; i++) {
			distance+=32;
			GameObject g=GameObject.Find("searoad"+(i+1));
			g.transform.position=new Vector3(0,0,distance);
			queue1.Enqueue(g);
		}
	}

	void InitBridge()
	{
		queue2.Clear();
		curIndex=1;
		distance+=128;
		for (int i=0; i<3; i++) {
			distance+=32;
			GameObject bRoad=Instantiate(bridgeRoad)as GameObject;
			bRoad.transform.position=new Vector3(0,0,distance);
			bRoad.name="bridge"+(i+1);
			queue2.Enqueue(bRoad);
		}
	}

	void InitDesert()
	{
		queue3.Clear();
		curIndex=1;
		distance+=128;
		for (int i=0; i<3; i++) {
			distance+=32;
			GameObject dRoad=Instantiate(desertRoad)as GameObject;
			dRoad.transform.position=new Vector3(0,0,distance);
			dRoad.name="desert"+(i+1);
			queue3.Enqueue(dRoad);
		}
	}

	void Reset()
	{
		distance=64;
		RoadTrigger1.isFirst1 = true;
		RoadTrigger2.isFirst2 = true;
		RoadTrigger3.isFirst3 = true;
	}


}
