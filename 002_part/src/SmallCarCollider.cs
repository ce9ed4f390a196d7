/*
 * Scores a pass when a Player-tagged collider enters this trigger and shows the points as
 * GUITexture digits that drift upward and fade. OnTriggerEnter checks the x distance to the object
 * named Collider1 to decide whether the pass is perfect. DisplayMessage then adds to Car.score and
 * spawns copies of the digit prefabs, keeping their references and colors in fields. Every frame
 * Update calls fadeout, which lowers those colors' alpha and raises the copies. While Car.isCrash
 * or CameraScript.isPause is set, Update destroys the spawned textures instead.
 */
using UnityEngine;
/// <summary>
/// OnTriggerEnter plays its sound through audio, so an AudioSource must be present.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class SmallCarCollider : MonoBehaviour {

    /// <summary>
    /// 加2
    /// </summary>
    public GUITexture addGui_blue;

    /// <summary>
    /// 加2
    /// </summary>
    public GUITexture addGui_green;

    /// <summary>
    /// 生成的 对象
    /// </summary>
    public GUITexture[] scroeGui = new GUITexture[10];

    /// <summary>
    /// 碰撞音效
    /// </summary>
    public AudioClip score;

    /// <summary>
    /// Depth used for every spawned texture position.
    /// </summary>
    private float z = 0f;

    public GameObject camera2;

    ///渐变速度
	private float fadeSpeed = 0.02f;
	///数字偏移速度

	private float offsetY = 0.006f;
	/// <summary>
	/// Per-frame rise: the two base digits move by offsetY, the level digit and green sign by
	/// offsetY2, and the perfect digit and blue sign by offsetY3.
	/// </summary>
	private float offsetY2 = 0.005f;
	private float offsetY3 = 0.004f;
	/// <summary>
	/// Each copy's color is kept here because fadeout writes it back every frame. Starting from
	/// alpha 1, fadeSpeed 0.02 per frame empties it in about 50 frames, by which time the base
	/// digits have risen about 0.3 of the screen height.
	/// </summary>
	private Color color1;
	private Color color2;
	private Color color3;
	private Color blue_color;
	private Color green_color;
	private Color speedLevelColor;
	/// <summary>
	/// Set by a perfect pass in gears 2 to 5 and cleared only in Start, so from then on Update also
	/// fades the perfect digit.
	/// </summary>
	public bool isPerfectSmall;
	///计数
	public Vector3 num_three_xy;
	public Vector3 num_zero_xy;
	public Vector3 num_five;
	public Vector3 num_add;
	public Vector3 levelVector3;
	public Vector3 addVector3;
	
	
	/// <summary>
	/// 加分
	/// </summary>
	public GUITexture addTexture;
	
	/// <summary>
	/// 等级
	/// </summary>
	public GUITexture levelTexture;
	
	
	/// <summary>
	/// 0
	/// </summary>
	public GUITexture zeroNomalTexture;
	
	/// <summary>
	/// 3
	/// </summary>
	public GUITexture threeNomalTexture;
	
	/// <summary>
	/// 完美 5
	/// </summary>
	public GUITexture fiveNomalTexture;
	
	/// <summary>
	/// 附加2
	/// </summary>
	public GUITexture addBlueNomalTexture;
	
	/// <summary>
	/// 附加2
	/// </summary>
	public GUITexture addGreenNomalTexture;
	void Start() {
		num_three_xy = new Vector3(0, 0, 0);
		num_zero_xy = new Vector3(0, 0, 0);
		num_five = new Vector3(0, 0, 0);
		num_add = new Vector3(0, 0, 0);
		levelVector3 = new Vector3(0, 0, 0);
		addVector3 = new Vector3(0, 0, 0);
		isPerfectSmall = false;
	}
	void Update() {
		// While crashed or paused, each spawned texture still alive is destroyed and no fading
		// runs. Destroy on a GUITexture removes that component.
		if(Car.isCrash || CameraScript.isPause) {
			if (addTexture != null) {
				 Destroy(addTexture);
			}
			
			if (levelTexture != null) {
				 Destroy(levelTexture);
			}
			
			
			if (zeroNomalTexture != null) {
				 Destroy(zeroNomalTexture);
			}
			
			if (threeNomalTexture != null) {
				 Destroy(threeNomalTexture);
			}
			
			if (fiveNomalTexture != null) {
				 Destroy(fiveNomalTexture);
			}
			
			if (addBlueNomalTexture != null) {
				 Destroy(addBlueNomalTexture);
			}
			
			if (addGreenNomalTexture != null) {
				 Destroy(addGreenNomalTexture);
			}
			return;
		}
		// The blue sign fades only after a perfect pass; the green sign always fades when present.
		if (isPerfectSmall)
			fadeout(threeNomalTexture, zeroNomalTexture, levelTexture, fiveNomalTexture, true, true);
		else
			fadeout(threeNomalTexture, zeroNomalTexture, levelTexture, null, false, true);
	}
	
	/// <summary>
	/// 碰撞检测
	/// </summary>
	/// <param name="col">Col.</param>
	void OnTriggerEnter(Collider col) {
		// Hits after a crash, and from colliders not tagged Player, are ignored.
		if(Car.isCrash != true && col.gameObject.collider.tag == "Player") {
			//得到玩家位置
			float player_x = GameObject.Find("Collider1").transform.position.x;
			float collider_x = this.transform.position.x;
			float distance = GetDistance(player_x, collider_x);
			// A pass within 1.1 units in x counts as perfect: player x 3.0 and trigger x 2.2 give
			// 0.8, a perfect pass.
			if(distance < 1.1f) {
				DisplayMessage(true);
			}
			else {
				DisplayMessage(false);
			}
			// The sound plays for every counted hit, perfect or not, but only when Common.isMusic
			// is set.
			if (Common.isMusic) {
				audio.PlayOneShot(score);
			}
		}
	}
	
	/// <summary>
	/// 动态生成数字
	/// </summary>
	/// <param name="isPerfect">If set to <c>true</c> is perfect.</param>
	private void DisplayMessage(bool isPerfect) {
		
		// x follows this trigger's screen position; y is fixed at 0.4 of the screen height.
		float guiX = GetGuiDisplayVector().x;
		float guiY = 0.4f;
		// Each pass scores 10, plus Car.gear for gears 2 to 5, plus Car.gear once more when
		// perfect. Gear 3 perfect gives 10 + 3 + 3 = 16, while gear 1 gives only 10 and spawns no
		// level or perfect digits.
		Car.score += 10f;
		num_three_xy.Set(guiX, guiY, z);
		// scroeGui elements 1 and 0 form the base pair; elements 2 to 5 are picked by gear for the
		// level and perfect digits.
		threeNomalTexture = Instantiate(scroeGui[1], num_three_xy, this.transform.rotation) as GUITexture;
		//数字三颜色
		color1 = Color.yellow;
		// The visible color comes from color1, which fadeout writes onto the copy every frame.
		// Setting it on the prefab only changes what later copies start with.
		scroeGui[1].color = Color.yellow;
		threeNomalTexture.transform.position = num_three_xy;

		// The second digit sits 0.06 to the right of the first.
		num_zero_xy.Set(guiX + 0.06f, guiY, z);
		zeroNomalTexture = Instantiate(scroeGui[0], num_zero_xy, this.transform.rotation) as GUITexture;
		//数字0颜色
		color2 = Color.yellow;
		scroeGui[0].color = Color.yellow;
		zeroNomalTexture.transform.position = num_zero_xy;
		switch(Car.gear) {
		case 2:
			Car.score += 2f;
			// The level row sits 0.05 below the base row, with the sign at guiX and the digit 0.06
			// to its right.
			levelVector3.Set(guiX + 0.06f, guiY - 0.05f, z);
			levelTexture = Instantiate(scroeGui[2], levelVector3, this.transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[2].color = Color.green;
			levelTexture.transform.position = levelVector3;
			addVector3.Set(guiX, guiY - 0.05f, z);
			addGreenNomalTexture = Instantiate(addGui_green, addVector3, this.transform.rotation) as GUITexture;
			green_color = addGreenNomalTexture.color;
			// green_color ends as opaque green, the value fadeout starts from.
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		case 3:
			Car.score += 3f;
			levelVector3.Set(guiX + 0.06f, guiY - 0.05f, z);
			levelTexture = Instantiate(scroeGui[3], levelVector3, this.transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[3].color = Color.green;
			levelTexture.transform.position = levelVector3;
			addVector3.Set(guiX, guiY - 0.05f, z);
			addGreenNomalTexture = Instantiate(addGui_green, addVector3, this.transform.rotation) as GUITexture;
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		case 4:
			Car.score += 4f;
			levelVector3.Set(guiX + 0.06f, guiY - 0.05f, z);
			levelTexture = Instantiate(scroeGui[4], levelVector3, this.transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[4].color = Color.green;
			levelTexture.transform.position = levelVector3;
			addVector3.Set(guiX, guiY - 0.05f, z);
			addGreenNomalTexture = Instantiate(addGui_green, addVector3, this.transform.rotation) as GUITexture;
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		case 5:
			Car.score += 5f;
			levelVector3.Set(guiX + 0.06f, guiY - 0.05f, z);
			levelTexture = Instantiate(scroeGui[5], levelVector3, this.transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[5].color = Color.green;
			levelTexture.transform.position = levelVector3;
			addVector3.Set(guiX, guiY - 0.05f, z);
			addGreenNomalTexture = Instantiate(addGui_green, addVector3, this.transform.rotation) as GUITexture;
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		}

		if(isPerfect) {
			switch(Car.gear) {
			case 2:
				Car.score += 2f;
				// The perfect row sits 0.1 below the base row.
				num_five.Set(guiX + 0.06f, guiY - 0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[2], num_five, this.transform.rotation) as GUITexture;
				//颜色
				color3 = Color.cyan;
				scroeGui[2].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				num_add.Set(guiX, guiY - 0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, this.transform.rotation) as GUITexture;
				// blue_color starts from the copy's own color rather than from a fixed one.
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
			case 3:
				Car.score += 3f;
				num_five.Set(guiX + 0.06f, guiY - 0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[3], num_five, this.transform.rotation) as GUITexture;
				//颜色
				color3 = Color.cyan;
				scroeGui[3].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				num_add.Set(guiX, guiY - 0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, this.transform.rotation) as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
			case 4:
				Car.score += 4f;
				num_five.Set(guiX + 0.06f, guiY - 0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[4], num_five, this.transform.rotation) as GUITexture;
				//颜色
				color3 = Color.cyan;
				scroeGui[4].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				num_add.Set(guiX, guiY - 0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, this.transform.rotation) as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
			case 5:
				Car.score += 5f;
				num_five.Set(guiX + 0.06f, guiY - 0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[5], num_five, this.transform.rotation) as GUITexture;
				//颜色
				color3 = Color.cyan;
				scroeGui[5].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				num_add.Set(guiX, guiY - 0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, this.transform.rotation) as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
			}
		}
	}
	
	private Vector2 GetGuiDisplayVector() {
		Vector2 vector = new Vector2();
		//获取座标转换
		Vector3 pos = Camera.mainCamera.WorldToScreenPoint(this.transform.position);
		vector.x = pos.x / Screen.width;
		vector.y = pos.y / Screen.height;
		return vector;
	}
	
	/// <summary>
	/// Absolute difference of the two x values; equal positions give 0.
	/// </summary>
	private float GetDistance(float player_x, float collider_x) {
		float distance;
		
		if(player_x > collider_x) {
			distance = player_x - collider_x;
		}
		else {
			distance = collider_x - player_x;
		}
		return distance;
	}
	
	private void fadeout(GUITexture nomal1, GUITexture nomal2,GUITexture level,
	                     GUITexture additional, bool isBule, bool isGreen) {
		// Everything depends on nomal1 existing with alpha above 0. Once the first base digit is
		// gone or transparent, the other textures stop fading and rising too.
		if (nomal1 != null) {
			if(nomal1.color.a > 0.0f) {
				if (nomal1 != null) {
					color1.a -= fadeSpeed;
					nomal1.color = color1;
					// Moves the copy up by offsetY from its current position each frame.
					num_three_xy.Set(nomal1.transform.position.x, nomal1.transform.position.y + offsetY , nomal1.transform.position.z);
					nomal1.transform.position = num_three_xy;
				}
				
				if (nomal2 != null) {
					color2.a -= fadeSpeed;
					nomal2.color = color2;
					num_zero_xy.Set(nomal2.transform.position.x, nomal2.transform.position.y + offsetY , nomal2.transform.position.z);
					nomal2.transform.position = num_zero_xy;
				}
				
				if (level!= null){
					speedLevelColor.a -= fadeSpeed;
					level.color = speedLevelColor;
					levelVector3.Set(level.transform.position.x, level.transform.position.y + offsetY2, level.transform.position.z);
					level.transform.position = levelVector3;
				}
				
				if (additional != null) {
					color3.a -= fadeSpeed;
					additional.color = color3;
					num_five.Set( additional.transform.position.x,  additional.transform.position.y + offsetY3, additional.transform.position.z);
					additional.transform.position = num_five;
				}
				
				if (isBule && addBlueNomalTexture != null ) {
					blue_color.a -= fadeSpeed;
					addBlueNomalTexture.color = blue_color;
					num_add.Set(addBlueNomalTexture.transform.position.x, addBlueNomalTexture.transform.position.y + offsetY3, addBlueNomalTexture.transform.position.z);
					addBlueNomalTexture.transform.position = num_add;
				}
				
				if (isGreen && addGreenNomalTexture !=null ) {
					green_color.a -= fadeSpeed;
					addGreenNomalTexture.color = green_color;
					addVector3.Set(addGreenNomalTexture.transform.position.x, addGreenNomalTexture.transform.position.y + offsetY2, addGreenNomalTexture.transform.position.z);
					addGreenNomalTexture.transform.position = addVector3;
				}
    		}
		}
	}
}
