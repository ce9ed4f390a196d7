/*
 * Holds one obstacle's values as public fields, with no behaviour of its own.
 */
using UnityEngine;

public class Obstacle{
	public Transform car;
	
	public int roadway;
	public int size;
	public int color;
	
	public bool isTurn;
	public int turnDirection;
	
	public Vector3 position;
	public float speed;
}
