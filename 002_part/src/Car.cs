using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's motorbike on "moto2_1". It rides forward, speeds up while a touch is held, steers
/// by tilt, keeps the traffic pool moving and placed ahead, and ends the run when it hits a car.
/// The run state is static because the camera, HUD, road and traffic scripts all read it.
/// </summary>
public class Car : MonoBehaviour {
	public static bool isCrash;
	public static float score;
	public static int gear;
	public static float currentSpeed;
	public static float minSpeed;
	public static float maxSpeed;
	public static float speedUpStartTime;
	public static float CrashStartTime;
	public static Vector3 currentPostion;
	public static float initCarY;
	public static GameObject[] cars;
	public static BoxCollider[] boxColliders;

	/// <summary>
	/// Traffic prefabs (tag car, CarAI, a solid BoxCollider and a child score trigger); the pool
	/// holds carsPerPrefab copies of each.
	/// </summary>
	public GameObject[] carPrefabs;
	public int carsPerPrefab = 3;

	public float startMinSpeed = 20f;
	public float startMaxSpeed = 40f;
	/// <summary>How much each tunnel raises both speed limits.</summary>
	public float speedStep = 2f;
	/// <summary>Speed change per second while speeding up or falling back.</summary>
	public float acceleration = 8f;
	/// <summary>Sideways speed at full tilt.</summary>
	public float sideSpeed = 5f;
	public float roadHalfWidth = 3.2f;

	static readonly float[] laneX = { -2f, 0f, 2f };

	void Start () {
		// The statics outlive a replay, so every run starts from here.
		isCrash = false;
		score = 0f;
		gear = 1;
		currentSpeed = 0f;
		minSpeed = startMinSpeed;
		maxSpeed = startMaxSpeed;
		speedUpStartTime = 0f;
		CrashStartTime = 0f;
		IntoHole.gameLevel = 0;
		initCarY = transform.position.y;
		currentPostion = transform.position;

		cars = new GameObject[carPrefabs.Length * carsPerPrefab];
		List<BoxCollider> colliders = new List<BoxCollider>();
		for (int i = 0; i < cars.Length; i++) {
			cars[i] = Instantiate(carPrefabs[i % carPrefabs.Length]) as GameObject;
			colliders.AddRange(cars[i].transform.GetComponentsInChildren<BoxCollider>());
			PlaceCar(NewObstacle(cars[i].transform));
		}
		boxColliders = colliders.ToArray();
	}

	void Update () {
		if (isCrash || CameraScript.isPause) {
			return;
		}
		float dt = Time.deltaTime;
		if (Input.touchCount > 0) {
			if (speedUpStartTime <= 0f) {
				speedUpStartTime = Time.time;
			}
			currentSpeed = System.Math.Min(currentSpeed + acceleration * dt, maxSpeed);
		} else {
			speedUpStartTime = 0f;
			// Without a touch the speed settles at minSpeed, from above or from the standing start.
			currentSpeed = currentSpeed > minSpeed ? System.Math.Max(currentSpeed - acceleration * dt, minSpeed)
				: System.Math.Min(currentSpeed + acceleration * dt, minSpeed);
		}
		// Gear 1 at minSpeed and below, one gear more per fifth of the way to maxSpeed, 5 at the top.
		gear = 1 + (int)System.Math.Min(4f, System.Math.Max(0f, (currentSpeed - minSpeed) / (maxSpeed - minSpeed) * 5f));

		Vector3 position = transform.position;
		position.x = System.Math.Max(-roadHalfWidth, System.Math.Min(roadHalfWidth, position.x + Input.acceleration.x * sideSpeed * dt));
		position.z += currentSpeed * dt;
		transform.position = position;
		currentPostion = position;

		// CarAI moves the traffic itself only after a crash; until then it rides here.
		foreach (GameObject car in cars) {
			CarAI ai = car.GetComponent<CarAI>();
			if (ai.isEnable) {
				car.transform.position += Vector3.forward * ai.speed * dt;
			} else {
				PlaceCar(NewObstacle(car.transform));
			}
		}
	}

	/// <summary>
	/// Sent by IntoHole at every tunnel.
	/// </summary>
	void SpeedUp () {
		minSpeed += speedStep;
		maxSpeed += speedStep;
	}

	void OnCollisionEnter (Collision col) {
		if (!isCrash && col.gameObject.tag == "car") {
			isCrash = true;
			CrashStartTime = Time.time;
			currentSpeed = 0f;
			GameObject.Find("Camera").SendMessage("MotoCarsh");
			if (Common.isVibrat) {
				Handheld.Vibrate();
			}
		}
	}

	/// <summary>
	/// A new record for a pool car: a random lane, colour, speed and lane change, placed ahead of
	/// the bike and of the front-most car.
	/// </summary>
	Obstacle NewObstacle (Transform car) {
		Obstacle obstacle = new Obstacle();
		obstacle.car = car;
		obstacle.size = car.GetComponent<CarAI>().size;
		obstacle.roadway = Random.Range(1, 4);
		obstacle.color = Random.Range(1, 6);
		obstacle.isTurn = Random.Range(0, 4) == 0;
		// Lane 1 can only move right (1) and lane 3 only left (0).
		obstacle.turnDirection = obstacle.roadway == 1 ? 1 : obstacle.roadway == 3 ? 0 : Random.Range(0, 2);
		// One speed a lane, so cars in a lane keep their gaps.
		obstacle.speed = 7f + 2f * obstacle.roadway;

		float z = currentPostion.z + 50f;
		foreach (GameObject other in cars) {
			if (other != null && other.GetComponent<CarAI>().isEnable) {
				z = System.Math.Max(z, other.transform.position.z + Random.Range(10f, 20f));
			}
		}
		obstacle.position = new Vector3(laneX[obstacle.roadway - 1], initCarY, z);
		return obstacle;
	}

	void PlaceCar (Obstacle obstacle) {
		GameObject car = obstacle.car.gameObject;
		CarAI ai = car.GetComponent<CarAI>();
		ai.roadway = obstacle.roadway;
		ai.color = obstacle.color;
		ai.isTurn = obstacle.isTurn;
		ai.turnDirection = obstacle.turnDirection;
		ai.speed = obstacle.speed;
		ai.startToTurnDistance = Random.Range(15f, 40f);
		ai.turnCompleted = false;
		ai.changeMaterialsFinished = false;
		car.transform.position = obstacle.position;
		car.transform.rotation = new Quaternion(0, 1, 0, 0);
		foreach (BoxCollider box in car.transform.GetComponentsInChildren<BoxCollider>()) {
			box.enabled = true;
		}
		car.renderer.enabled = true;
		car.renderer.materials[0].mainTexture = PlainTexture(ai);
		ai.isEnable = true;
		if (ai.isTurn) {
			car.SendMessage("SolveCarTrunConflict");
		}
	}

	/// <summary>
	/// Slot 1 of the car's texture set for its colour (1 black to 5 yellow) and size.
	/// </summary>
	static Texture PlainTexture (CarAI ai) {
		Texture[][] bySize = ai.size == 1 ? new Texture[][] { ai.car1Black, ai.car1Blue, ai.car1Red, ai.car1White, ai.car1Yellow }
			: ai.size == 2 ? new Texture[][] { ai.car2Black, ai.car2Blue, ai.car2Red, ai.car2White, ai.car2Yellow }
			: new Texture[][] { ai.car3Black, ai.car3Blue, ai.car3Red, ai.car3White, ai.car3Yellow };
		Texture[] set = bySize[ai.color - 1];
		return set != null && set.Length > 1 ? set[1] : null;
	}
}
