/*
 * Drives one traffic car on a three-lane road, measured against Car.currentPostion. Each frame it
 * either holds the car on its lane centre or, when a lane change is pending and the z gap to
 * Car.currentPostion has fallen to startToTurnDistance or less, steers it sideways into the next
 * lane while a texture swap blinks a turn signal. Once Car.currentPostion is more than 30 units
 * past it in z, it hides the car, disables its colliders and destroys the texture objects held by
 * its size-specific collider script. Collisions with other cars push this car apart along z. A
 * helper cancels lane changes that would cut into a nearby car. Pause, crash and reference
 * position are read from CameraScript and Car statics.
 */
using UnityEngine;

public class CarAI : MonoBehaviour
{
	/// <summary>
	/// Used only while Car.isCrash is set, as units per second for the drift along the local back
	/// axis.
	/// </summary>
	public float speed;
	/// <summary>
	/// Set while a lane change is pending or under way; cleared on arrival in the new lane or by
	/// SolveCarTrunConflict.
	/// </summary>
	public bool isTurn = false;
	/// <summary>
	/// 0 moves toward the lower lane number (x decreasing), 1 toward the higher; it also picks
	/// texture index 0 or 2 as the signal frame.
	/// </summary>
	public int turnDirection = 0;
	/// <summary>
	/// Values 1 to 5 select the Black, Blue, Red, White and Yellow arrays in the blink switch; any
	/// other value leaves the texture unchanged.
	/// </summary>
	public int color = 1;
	/// <summary>
	/// Range 1 to 3, read as carLength[size-1]; it also chooses the car1/car2/car3 arrays and which
	/// collider script is reset when the car is hidden.
	/// </summary>
	public int size = 1;
	/// <summary>
	/// Lane number 1 to 3; lane n sits at x = carStandardPostionX[n-1].
	/// </summary>
	public int roadway = 1;
	private float turnDelay = 0;
	/// <summary>
	/// Seconds since the last signal toggle; it only grows while the car is within
	/// startToTurnDistance.
	/// </summary>
	private float turnLightShift = 0;
	/// <summary>
	/// Blink interval: the texture flips on the first frame turnLightShift exceeds 0.2 s, so
	/// roughly every 0.2 s at normal frame rates.
	/// </summary>
	private float turnLightShiftDelay = 0.2f;
	/// <summary>
	/// Degrees per second before the 1.5 multiplier, giving a yaw of 4.5 degrees per second until
	/// the midway point of a lane change.
	/// </summary>
	private float rotateOffset = 3;
	public float startToTurnDistance;
	/// <summary>
	/// Stays true after a lane change ends, which keeps the turn block running with steering
	/// skipped so the plain texture can be set once.
	/// </summary>
	public bool turnCompleted = false;
	public bool changeMaterialsFinished = false;
	/// <summary>
	/// Index 0 and 2 are the signal frames for direction 0 and 1, index 1 the plain frame, so any
	/// array in use needs at least three entries.
	/// </summary>
	public Texture[] car1Black;
	public Texture[] car1Blue;
	public Texture[] car1Red;
	public Texture[] car1White;
	public Texture[] car1Yellow;
	
	public Texture[] car2Black;
	public Texture[] car2Blue;
	public Texture[] car2Red;
	public Texture[] car2White;
	public Texture[] car2Yellow;
	
	public Texture[] car3Black;
	public Texture[] car3Blue;
	public Texture[] car3Red;
	public Texture[] car3White;
	public Texture[] car3Yellow;
	
	/// <summary>
	/// Lane centres: lane 1 at -2, lane 2 at 0, lane 3 at 2. Half of an outer value (-1 or 1) is
	/// the midway point where a lane change stops yawing.
	/// </summary>
	private float[] carStandardPostionX = new float[3]{-2, 0, 2};
	/// <summary>
	/// Length per size (4, 5, 9). Half the sum of two lengths plus 1 is the minimum z gap kept
	/// between two cars.
	/// </summary>
	public static float[] carLength = new float[3]{4,5,9};
	/// <summary>
	/// Set at the midway x of a lane change; from then the car stops yawing and slerps back to the
	/// straight heading.
	/// </summary>
	private bool startToRestore = false;
	/// <summary>
	/// Gate for Update; cleared when the car is hidden, after which Update returns at once until it
	/// is set true again.
	/// </summary>
	public bool isEnable;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if(!isEnable)
			return;
		// A gap above 30 means the car has been passed, so it is hidden. Example:
		// Car.currentPostion at z=100 and this car at z=69 gives 31, so the car is hidden.
		if(Car.currentPostion.z - transform.position.z > 30)
		{	
			BoxCollider[] cds = transform.GetComponentsInChildren<BoxCollider>();
			foreach(BoxCollider cd in cds)
				cd.enabled = false;
			// Hiding only switches off the renderer and colliders; the GameObject itself is not
			// destroyed here.
			transform.renderer.enabled = false;
			
			// Only the collider script matching size is reset, and the lookup expects that
			// component in a child. Each texture object is destroyed only if set, and then every
			// reference is nulled so the script keeps no destroyed objects.
			if(size == 1)
			{
				SmallCarCollider script = transform.gameObject.GetComponentInChildren<SmallCarCollider>();
				script.isPerfectSmall = false;
				if(script.levelTexture != null)
				{
					GameObject.Destroy(script.levelTexture.gameObject);
				}
				if(script.zeroNomalTexture != null)
				{
					GameObject.Destroy(script.zeroNomalTexture.gameObject);
				}
				if(script.threeNomalTexture != null)
				{
					GameObject.Destroy(script.threeNomalTexture.gameObject);
				}
				if(script.fiveNomalTexture != null)
				{
					GameObject.Destroy(script.fiveNomalTexture.gameObject);
				}
				if(script.addBlueNomalTexture != null)
				{
					GameObject.Destroy(script.addBlueNomalTexture.gameObject);
				}
				if(script.addGreenNomalTexture != null)
				{
					GameObject.Destroy(script.addGreenNomalTexture.gameObject);
				}
				script.levelTexture = null;
				script.zeroNomalTexture = null;
				script.threeNomalTexture = null;
				script.fiveNomalTexture = null;
				script.addBlueNomalTexture = null;
				script.addGreenNomalTexture = null;
			}
			else if(size == 2)
			{
				MediumCarCollider script = transform.gameObject.GetComponentInChildren<MediumCarCollider>();
				script.isPerfectMedium = false;
				if(script.levelTexture != null)
				{
					GameObject.Destroy(script.levelTexture.gameObject);
				}
				if(script.zeroNomalTexture != null)
				{
					GameObject.Destroy(script.zeroNomalTexture.gameObject);
				}
				if(script.threeNomalTexture != null)
				{
					GameObject.Destroy(script.threeNomalTexture.gameObject);
				}
				if(script.fiveNomalTexture != null)
				{
					GameObject.Destroy(script.fiveNomalTexture.gameObject);
				}
				if(script.addBlueNomalTexture != null)
				{
					GameObject.Destroy(script.addBlueNomalTexture.gameObject);
				}
				if(script.addGreenNomalTexture != null)
				{
					GameObject.Destroy(script.addGreenNomalTexture.gameObject);
				}
				script.levelTexture = null;
				script.zeroNomalTexture = null;
				script.threeNomalTexture = null;
				script.fiveNomalTexture = null;
				script.addBlueNomalTexture = null;
				script.addGreenNomalTexture = null;
			}
			else if(size == 3)
			{
				BigCarCollider script = transform.gameObject.GetComponentInChildren<BigCarCollider>();
				script.isPerfectBig = false;
				if(script.levelTexture != null)
				{
					GameObject.Destroy(script.levelTexture.gameObject);
				}
				if(script.zeroNomalTexture != null)
				{
					GameObject.Destroy(script.zeroNomalTexture.gameObject);
				}
				if(script.threeNomalTexture != null)
				{
					GameObject.Destroy(script.threeNomalTexture.gameObject);
				}
				if(script.fiveNomalTexture != null)
				{
					GameObject.Destroy(script.fiveNomalTexture.gameObject);
				}
				if(script.addBlueNomalTexture != null)
				{
					GameObject.Destroy(script.addBlueNomalTexture.gameObject);
				}
				if(script.addGreenNomalTexture != null)
				{
					GameObject.Destroy(script.addGreenNomalTexture.gameObject);
				}
				script.levelTexture = null;
				script.zeroNomalTexture = null;
				script.threeNomalTexture = null;
				script.fiveNomalTexture = null;
				script.addBlueNomalTexture = null;
				script.addGreenNomalTexture = null;
			}
			// Clearing isEnable stops all further work in Update, so the destroy and reset steps
			// above run at most once per enable.
			isEnable = false;
			return;
		}
		// Pausing freezes movement and blinking, but the hide check above still runs while paused.
		if(CameraScript.isPause)
			return;
		
		// During a crash the car is pinned to Car.initCarY and moved along its local back axis at
		// speed. With the straight 180 degree heading, local back points along world +z.
		if(Car.isCrash)
		{
			transform.position = new Vector3(transform.position.x, Car.initCarY, transform.position.z);
			transform.Translate(Vector3.back*speed*Time.deltaTime);
		}
		
		// With no lane change pending, the car is snapped every frame onto its lane centre and
		// onto the heading (0,1,0,0), a 180 degree turn about y. This removes any sideways or yaw
		// leftover from a finished lane change.
		if(!isTurn)
		{
			transform.position = new Vector3(carStandardPostionX[roadway-1], transform.position.y, transform.position.z);
			transform.rotation = new Quaternion(0, 1, 0, 0);
		}
		
		if(isTurn || turnCompleted)
		{
			// Nothing moves until the car's z minus Car.currentPostion.z is at most
			// startToTurnDistance. A negative gap also passes this test.
			if(transform.position.z - Car.currentPostion.z <= startToTurnDistance)
			{	
				turnLightShift += Time.deltaTime;
			
				// For direction 0 the car yaws negatively and moves along local right, roughly
				// world -x under the 180 degree heading. From lane 2 it straightens at x<=-1 and
				// lands at -2; from lane 3 it straightens at x<=1 and lands at 0. Sideways speed
				// is 1 unit per second, so a two-unit shift takes about two seconds.
				if(turnDirection == 0)
				{
					if(!turnCompleted)
					{
						if(!startToRestore)
						{
							transform.Rotate(0,-rotateOffset*Time.deltaTime*1.5f,0);
						}
						transform.Translate(Vector3.right*Time.deltaTime);
					}
					
					if(startToRestore)
					{
						// Slerp with t = Time.deltaTime closes a fraction of the remaining angle
						// each frame, easing back to straight instead of snapping.
						transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(0,1,0,0), Time.deltaTime);
					}
					
					if(roadway == 2)
					{					
						if(transform.position.x <= carStandardPostionX[0]/2)
						{
							startToRestore = true;
						}
						if(transform.position.x <= carStandardPostionX[0])
						{
							// Arrival clamps x onto the lane centre and clears isTurn, so the
							// straight-lane snap above takes over from the next frame.
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[0], transform.position.y, transform.position.z);
							roadway = 1;
							isTurn = false;
						}
					}else if(roadway == 3)
					{
						if(transform.position.x <= carStandardPostionX[2]/2)
						{
							startToRestore = true;
						}
						if(transform.position.x <= carStandardPostionX[1])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[1], transform.position.y, transform.position.z);
							roadway = 2;
							isTurn = false;
						}
					}
					
				}else if(turnDirection == 1)
				{
					// Direction 1 mirrors direction 0, with positive yaw and local left (roughly
					// world +x). From lane 1 the car straightens at x>=-1 and lands at 0; from
					// lane 2 it straightens at x>=1 and lands at 2.
					if(!turnCompleted)
					{
						if(!startToRestore)
						{
							transform.Rotate(0,rotateOffset*Time.deltaTime*1.5f,0);
						}
						transform.Translate(Vector3.left*Time.deltaTime);
					}
					
					if(startToRestore)
					{
						transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(0,1,0,0), Time.deltaTime);
					}
					
					if(roadway == 1)
					{
						if(transform.position.x >= carStandardPostionX[0]/2)
						{
							startToRestore = true;
						}
						if(transform.position.x >= carStandardPostionX[1])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[1], transform.position.y, transform.position.z);
							roadway = 2;
							isTurn = false;
						}
					}else if(roadway == 2)
					{
						if(transform.position.x >= carStandardPostionX[2]/2)
						{
							startToRestore = true;
						}
						if(transform.position.x >= carStandardPostionX[2])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[2], transform.position.y, transform.position.z);
							roadway = 3;
							isTurn = false;
						}
					}
				}
				
				// Turn-signal blink. Each time turnLightShift passes the delay it resets, and the
				// main texture of material 0 swaps between the signal frame and frame 1. Once
				// turnCompleted is set, frame 1 is applied and changeMaterialsFinished stops
				// further changes. Example: color 3, size 2 and direction 1 toggle between
				// car2Red[2] and car2Red[1].
				if(!changeMaterialsFinished)
				{
					int index = 0;
					if(turnDirection == 0)
						index = 0;
					else if(turnDirection == 1)
						index = 2;
					// The outer switch on color picks the palette and the inner switch on size
					// picks the car1, car2 or car3 array; all fifteen branches run the same steps.
					switch(color)
					{
						case 1:
							switch(size)
							{
								case 1:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car1Black[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											// Comparing against the signal frame makes the swap a
											// toggle: a shown signal goes back to plain, and
											// anything else becomes the signal, so the first flip
											// after the delay shows the signal.
											if(transform.renderer.materials[0].mainTexture == car1Black[index])
											{
												transform.renderer.materials[0].mainTexture = car1Black[1];
											}else
												transform.renderer.materials[0].mainTexture = car1Black[index];
										}
											
									}
									break;
								case 2:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car2Black[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car2Black[index])
											{
												transform.renderer.materials[0].mainTexture = car2Black[1];
											}else
												transform.renderer.materials[0].mainTexture = car2Black[index];
										}
											
									}
									break;
								case 3:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car3Black[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car3Black[index])
											{
												transform.renderer.materials[0].mainTexture = car3Black[1];
											}else
												transform.renderer.materials[0].mainTexture = car3Black[index];
										}
											
									}
									break;
							}
							break;
						case 2:
							switch(size)
							{
								case 1:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car1Blue[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car1Blue[index])
											{
												transform.renderer.materials[0].mainTexture = car1Blue[1];
											}else
												transform.renderer.materials[0].mainTexture = car1Blue[index];
										}
											
									}
									break;
								case 2:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car2Blue[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car2Blue[index])
											{
												transform.renderer.materials[0].mainTexture = car2Blue[1];
											}else
												transform.renderer.materials[0].mainTexture = car2Blue[index];
										}
											
									}
									break;
								case 3:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car3Blue[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car3Blue[index])
											{
												transform.renderer.materials[0].mainTexture = car3Blue[1];
											}else
												transform.renderer.materials[0].mainTexture = car3Blue[index];
										}
											
									}
									break;
							}
							break;
						case 3:
							switch(size)
							{
								case 1:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car1Red[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car1Red[index])
											{
												transform.renderer.materials[0].mainTexture = car1Red[1];
											}else
												transform.renderer.materials[0].mainTexture = car1Red[index];
										}
											
									}
									break;
								case 2:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car2Red[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car2Red[index])
											{
												transform.renderer.materials[0].mainTexture = car2Red[1];
											}else
												transform.renderer.materials[0].mainTexture = car2Red[index];
										}
											
									}
									break;
								case 3:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car3Red[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car3Red[index])
											{
												transform.renderer.materials[0].mainTexture = car3Red[1];
											}else
												transform.renderer.materials[0].mainTexture = car3Red[index];
										}
											
									}
									break;
							}
							break;
						case 4:
							switch(size)
							{
								case 1:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car1White[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car1White[index])
											{
												transform.renderer.materials[0].mainTexture = car1White[1];
											}else
												transform.renderer.materials[0].mainTexture = car1White[index];
										}
											
									}
									break;
								case 2:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car2White[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car2White[index])
											{
												transform.renderer.materials[0].mainTexture = car2White[1];
											}else
												transform.renderer.materials[0].mainTexture = car2White[index];
										}
											
									}
									break;
								case 3:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car3White[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car3White[index])
											{
												transform.renderer.materials[0].mainTexture = car3White[1];
											}else
												transform.renderer.materials[0].mainTexture = car3White[index];
										}
											
									}
									break;
							}
							break;
						case 5:
							switch(size)
							{
								case 1:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car1Yellow[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car1Yellow[index])
											{
												transform.renderer.materials[0].mainTexture = car1Yellow[1];
											}else
												transform.renderer.materials[0].mainTexture = car1Yellow[index];
										}
											
									}
									break;
								case 2:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car2Yellow[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car2Yellow[index])
											{
												transform.renderer.materials[0].mainTexture = car2Yellow[1];
											}else
												transform.renderer.materials[0].mainTexture = car2Yellow[index];
										}
											
									}
									break;
								case 3:
									if(turnCompleted)
									{
										transform.renderer.materials[0].mainTexture = car3Yellow[1];
										changeMaterialsFinished = true;
									}else
									{
										if(turnLightShift > turnLightShiftDelay)
										{
											turnLightShift = 0;
											if(transform.renderer.materials[0].mainTexture == car3Yellow[index])
											{
												transform.renderer.materials[0].mainTexture = car3Yellow[1];
											}else
												transform.renderer.materials[0].mainTexture = car3Yellow[index];
										}
											
									}
									break;
							}
							break;
					}
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		// The other object must carry a CarAI component, because its size is read to compute the
		// gap.
		if(col.gameObject.tag == "car")
		{
			CarAI ec = col.gameObject.GetComponent("CarAI") as CarAI;
			// A car level with or ahead of the other goes ahead of it; otherwise it goes behind.
			// The centres end half their lengths apart plus 1. Example: a size 1 car (4) against a
			// size 3 car (9) is placed 7.5 units away in z.
			if(transform.position.z >= col.gameObject.transform.position.z)
			{
				print("OnCollisionEnter AI");
				transform.position = new Vector3(transform.position.x, transform.position.y, col.gameObject.transform.position.z+(carLength[size-1]+carLength[ec.size-1])/2+1);
			}else
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, col.gameObject.transform.position.z-(carLength[size-1]+carLength[ec.size-1])/2-1);
			}
		}
	} 

	/// <summary>
	/// Cancels this car's pending lane change when another car lies within the minimum z gap and
	/// holds or is entering the space; some cases cancel the other car's change too. Every
	/// car-tagged object is scanned, this one included, but no branch matches a car in its own
	/// lane, so the car never matches itself.
	/// </summary>
	private void SolveCarTrunConflict()
	{
		GameObject[] cars = GameObject.FindGameObjectsWithTag("car");
		foreach(GameObject car in cars)
		{
			CarAI ca = car.GetComponent("CarAI") as CarAI;
			// isTurn is part of the test for each car, so once one match cancels the turn, the
			// rest of the cars are skipped.
			if(Mathf.Abs(transform.position.z - car.transform.position.z) < (carLength[size-1]+carLength[ca.size-1])/2+1 && isTurn)
			{
				// From lane 1, a straight car in lane 2 or a changing car in lane 3 cancels only
				// this turn. A lane-2 car that is also heading toward lane 1 cancels both turns.
				if(roadway == 1)
				{
					if(ca.roadway == 2 && !ca.isTurn)
					{
						isTurn = false;
					}else if(ca.roadway ==2 && ca.isTurn && ca.turnDirection == 0)
					{
						isTurn = false;
						ca.isTurn = false;
					}else if(ca.roadway == 3 && ca.isTurn)
					{
						isTurn = false;
					}
				}else if(roadway == 2)
				{
					// From lane 2, only a car in the lane being entered counts, chosen by this
					// car's turnDirection. Both turns are then cancelled, whether or not the other
					// car is turning.
					if(ca.roadway == 1 && turnDirection == 0)
					{
						isTurn = false;
						ca.isTurn = false;
					}else if(ca.roadway == 3 && turnDirection == 1)
					{
						isTurn = false;
						ca.isTurn = false;
					}
				}else if(roadway == 3)
				{
					// Lane 3 mirrors lane 1, with lane 1 and direction 1 in place of lane 3 and
					// direction 0.
					if(ca.roadway == 2 && !ca.isTurn)
					{
						isTurn = false;
					}else if(ca.roadway ==2 && ca.isTurn && ca.turnDirection == 1)
					{
						isTurn = false;
						ca.isTurn = false;
					}else if(ca.roadway == 1 && ca.isTurn)
					{
						isTurn = false;
					}
				}
			}
		}
	}
}
