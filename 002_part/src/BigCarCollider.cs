using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class BigCarCollider : MonoBehaviour {

	public GUITexture addGui_blue;
	public GUITexture addGui_green;
	//spawn score audio
	public AudioClip score;

	//score digit gui array
	public GUITexture[] scroeGui = new GUITexture[10];
	//gui fadeout speed
	private float fadeSpeed = 0.02f;
	//offset of GUITexture's y
	private float offsetY = 0.006f;
	private float offsetY2 = 0.005f;
	private float offsetY3 = 0.004f;
	//set z axis to zero
	private float z = 0;

	//color & vector store fields
	private Color color1;
	private Color color2;
	private Color color3;
	//additional blue gui color
	private Color blue_color;
	//additional green gui color
	private Color green_color;
	//speed level gui's color
	private Color speedLevelColor;
	public Vector3 num_three_xy;
	public Vector3 num_zero_xy;
	public Vector3 num_five;
	//additional's gui vector
	public Vector3 num_add;
	//accelerate level gui's vector
	public Vector3 levelVector3;
	//additional green gui's vectors
	public Vector3 addVector3; 

	//check perfect bigHit
	public bool isPerfectBig = false;

	public GUITexture addTexture;
	//accelerate level gui's texture
	public GUITexture levelTexture;
	public GUITexture zeroNomalTexture;
	public GUITexture threeNomalTexture;
	public GUITexture fiveNomalTexture;
	//additional blue gui's texture
	public GUITexture addBlueNomalTexture;
	//addtional green gui's texture
	public GUITexture addGreenNomalTexture;

	// Use this for initialization
	void Start () {
		num_three_xy = new Vector3 (0f, 0f, 0f);
		num_zero_xy = new Vector3 (0f, 0f, 0f);
		num_five = new Vector3 (0f, 0f, 0f);
		num_add = new Vector3 (0f, 0f, 0f);
		levelVector3 = new Vector3 (0f, 0f, 0f);
		addVector3 = new Vector3 (0f, 0f, 0f);
		// Start zeroes these public vectors, so any Inspector values are replaced before the first
		// pass.
		isPerfectBig = false;
	}
	
	// Update is called once per frame
	void Update () {
		//gui is removed when car is crashed or game is paused
		if(Car.isCrash || CameraScript.isPause)
		{
			// This runs every frame while crashed or paused and destroys whichever instances the
			// fields currently point to.
			Destroy(addTexture);
			Destroy(levelTexture);
			Destroy(zeroNomalTexture);
			Destroy(threeNomalTexture);
			Destroy(fiveNomalTexture);
			Destroy(addBlueNomalTexture);
			Destroy(addGreenNomalTexture);
		}else{
			// isPerfectBig is reset only in Start. After the first perfect pass, the bonus digit
			// and blue texture are always handed to fadeout.
			if(isPerfectBig){
				fadeout(threeNomalTexture, zeroNomalTexture,levelTexture,fiveNomalTexture,true,true);
			} else {
				fadeout(threeNomalTexture, zeroNomalTexture,levelTexture, null ,false,true);
			}
		}
	}

	//when collide
	void OnTriggerEnter(Collider col){
		if(!Car.isCrash)
		{
			if (col.gameObject.collider.tag == "Player"){
				//get distance to calc score and gui display
				float obstacle1_x = GameObject.Find("Collider1").transform.position.x;
				float obstacle2_x = gameObject.transform.position.x;
				float dis = GetDistance(obstacle1_x, obstacle2_x);
				
				// A pass closer than 1.1 world units on x counts as perfect and earns the extra
				// gear bonus row.
				if(dis < 1.1f){
					DisplayMessage(true);
				} else {
					DisplayMessage(false);
				}

				//spawn score audio
				if(Common.isMusic)
				{
					audio.PlayOneShot(score);
				}
			}
		}
	}

	/// <summary>
	/// Score is 30, plus the gear, plus the gear again on a perfect pass. For example, gear 4 and
	/// perfect gives 30 + 4 + 4 = 38. A gear outside 2–5 adds only 30 and spawns no level or bonus
	/// digits.
	/// </summary>
	void DisplayMessage(bool isPerfect){
		// Only the screen x of this object is used. Rows are fixed at y = 0.4, 0.35 and 0.3, with
		// the second digit 0.06 to the right.
		float x = GetGuiDisplayVector ().x;
		float y = 0.4f;
		//add score by collide
		Car.score += 30;
		//display normal gui 300
		num_three_xy.Set (x, y, z);
		// The fields hold only the latest instances. A new pass reassigns them, so any earlier
		// digits still on screen are no longer faded or moved by fadeout.
		threeNomalTexture = (GUITexture)Instantiate (scroeGui[3],  num_three_xy, transform.rotation);
		// Resetting color1 restarts the fade at full alpha for each new pass.
		color1 = Color.yellow;
		//set gui has same color with (this) gui color
		scroeGui [3].color = Color.yellow;
		threeNomalTexture.transform.position = num_three_xy;

		//display normal gui 0
		num_zero_xy.Set (x + 0.06f, y, z);
		zeroNomalTexture = (GUITexture)Instantiate (scroeGui[0],  num_zero_xy, transform.rotation);
		color2 = Color.yellow;
		//set gui has same color with (this) gui color
		scroeGui [0].color = Color.yellow;
		zeroNomalTexture.transform.position = num_zero_xy;

		//add level gui by gear
		switch(Car.gear){
		case 2:
			//add score by gear
			Car.score += 2;
			levelVector3.Set (x + 0.06f, y-0.05f, z);
			levelTexture = (GUITexture)Instantiate (scroeGui[2],  levelVector3, transform.rotation);
			speedLevelColor = Color.green;
			//set gui has same color with (this) gui color
			scroeGui [2].color = Color.green;
			levelTexture.transform.position = levelVector3;

			//display additional green gui
			addVector3.Set (x, y-0.05f, z);
			addGreenNomalTexture = (GUITexture)Instantiate (addGui_green,  addVector3, transform.rotation);
			green_color= addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		case 3:
			//add score by gear
			Car.score += 3;
			levelVector3.Set (x + 0.06f, y-0.05f, z);
			levelTexture = (GUITexture)Instantiate (scroeGui[3],  levelVector3, transform.rotation);
			speedLevelColor = Color.green;
			//set gui has same color with (this) gui color
			scroeGui [3].color = Color.green;
			levelTexture.transform.position = levelVector3;

			//display additional green gui
			addVector3.Set (x, y-0.05f, z);
			addGreenNomalTexture = (GUITexture)Instantiate (addGui_green,  addVector3, transform.rotation);
			green_color= addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		case 4:
			//add score by gear
			Car.score += 4;
			levelVector3.Set (x + 0.06f, y-0.05f, z);
			levelTexture = (GUITexture)Instantiate (scroeGui[4],  levelVector3, transform.rotation);
			speedLevelColor = Color.green;
			//set gui has same color with (this) gui color
			scroeGui [4].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			//display additional green gui
			addVector3.Set (x,  y-0.05f, z);
			addGreenNomalTexture = (GUITexture)Instantiate (addGui_green,  addVector3, transform.rotation);
			green_color= addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		case 5:
			//add score by gear
			Car.score += 5;
			levelVector3.Set (x + 0.06f, y-0.05f, z);
			levelTexture = (GUITexture)Instantiate (scroeGui[5],  levelVector3, transform.rotation);
			speedLevelColor = Color.green;
			//set gui has same color with (this) gui color
			scroeGui [5].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			//display additional green gui
			addVector3.Set (x,  y-0.05f, z);
			addGreenNomalTexture = (GUITexture)Instantiate (addGui_green,  addVector3, transform.rotation);
			green_color= addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		}

		if(isPerfect){
			switch(Car.gear)
			{
			case 2:
				Car.score += 2;
				num_five.Set (x+0.06f, y-0.1f, z);
				fiveNomalTexture = (GUITexture)Instantiate (scroeGui[2],  num_five, transform.rotation);
				color3 = Color.cyan;
				//set gui has same color with (this) gui color
				scroeGui [2].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;

				//display additional blue gui
				num_add.Set (x, y-0.1f, z);
				addBlueNomalTexture = (GUITexture)Instantiate (addGui_blue, num_add, transform.rotation);
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectBig = true;
				break;
			case 3:
				//add score by gear
				Car.score += 3;
				num_five.Set (x + 0.06f, y-0.1f, z);
				fiveNomalTexture = (GUITexture)Instantiate (scroeGui[3],  num_five, transform.rotation);
				color3 = Color.cyan;
				//set gui has same color with (this) gui color
				scroeGui [3].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				//display additional blue gui
				num_add.Set (x, y-0.1f, z);
				addBlueNomalTexture = (GUITexture)Instantiate (addGui_blue, num_add, transform.rotation);
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectBig = true;
				break;
			case 4:
				//add score by gear
				Car.score += 4;
				num_five.Set (x+0.06f, y-0.1f, z);
				fiveNomalTexture = (GUITexture)Instantiate (scroeGui[4],  num_five, transform.rotation);
				color3 = Color.cyan;
				//set gui has same color with (this) gui color
				scroeGui [4].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				//display additional blue gui
				num_add.Set (x,  y-0.1f, z);
				addBlueNomalTexture = (GUITexture)Instantiate (addGui_blue, num_add, transform.rotation);
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectBig = true;
				break;
			case 5:
				//add score by gear
				Car.score += 5;
				num_five.Set (x+0.06f, y-0.1f, z);
				fiveNomalTexture = (GUITexture)Instantiate (scroeGui[5],  num_five, transform.rotation);
				color3 = Color.cyan;
				//set gui has same color with (this) gui color
				scroeGui [5].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				//display additional blue gui
				num_add.Set (x,  y-0.1f, z);
				addBlueNomalTexture = (GUITexture)Instantiate (addGui_blue, num_add, transform.rotation);
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectBig = true;
				break;
			}
		}
	}

	//get position for gui dispaly
	Vector2 GetGuiDisplayVector(){
		Vector2 gui;
		gui = new Vector2 ();

		//camera.mainCamera's WorldToScreenPoint's return value is 0 ~ width & height
		Vector3 pos = Camera.mainCamera.WorldToScreenPoint (transform.position);

		gui.x = pos.x / Screen.width;
		gui.y = pos.y / Screen.height;

		return gui;
	}

	//get distance of 2fields
	float GetDistance(float player_x, float collider_x){
		float dis;
		if(player_x > collider_x)
		{
			dis = player_x - collider_x;
		}else{
			dis = collider_x - player_x;
		}
		return dis;
	}

	//gui fadeout
	void fadeout(GUITexture nomal1 ,GUITexture nomal2, GUITexture level, GUITexture additional, bool isBule, bool isGreen)
	{
		//alpha value is upper 0
		if(nomal1 != null){
			if(nomal1.color.a > 0)
			{
				if(nomal1 != null)
				{
					//alpha is lowered by fadeSpeed each frame
					color1.a -= fadeSpeed;
					nomal1.color = color1;
					//nomal's position move up along y axis
					num_three_xy.Set (nomal1.transform.position.x, nomal1.transform.position.y+offsetY, nomal1.transform.position.z);
					nomal1.transform.position = num_three_xy;
				}
				
				if(nomal2 != null)
				{
					color2.a -= fadeSpeed;
					nomal2.color = color2;
					num_zero_xy.Set (nomal2.transform.position.x, nomal2.transform.position.y+offsetY, nomal2.transform.position.z);
					nomal2.transform.position = num_zero_xy;
				}
				
				if(level != null)
				{
					// The level and green rows rise by offsetY2 = 0.005 per frame. The bonus and
					// blue rows rise by offsetY3 = 0.004. The top row moves fastest, so the rows
					// drift apart as they fade.
					speedLevelColor.a -= fadeSpeed;
					level.color = speedLevelColor;
					levelVector3.Set (level.transform.position.x, level.transform.position.y+offsetY2, level.transform.position.z);
					level.transform.position = levelVector3;
				}
				
				if(additional != null){
					color3.a -= fadeSpeed;
					additional.color = color3;
					num_five.Set (additional.transform.position.x, additional.transform.position.y+offsetY3, additional.transform.position.z);
					additional.transform.position = num_five;
				}

				// The flags and null checks let a normal pass fade without the perfect-only blue
				// texture.
				if(isBule && addBlueNomalTexture != null){
					blue_color.a -= fadeSpeed;
					addBlueNomalTexture.color = blue_color;
					num_add.Set (addBlueNomalTexture.transform.position.x, addBlueNomalTexture.transform.position.y+offsetY3, addBlueNomalTexture.transform.position.z);
					addBlueNomalTexture.transform.position = num_add;
				}

				if(isGreen && addGreenNomalTexture != null){
					green_color.a -= fadeSpeed;
					addGreenNomalTexture.color = green_color;
					addVector3.Set (addGreenNomalTexture.transform.position.x, addGreenNomalTexture.transform.position.y+offsetY2, addGreenNomalTexture.transform.position.z);
					addGreenNomalTexture.transform.position = addVector3;
				}
			}
		}
	}
}
