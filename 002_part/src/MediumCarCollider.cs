/*
 * Rewards the player for passing this obstacle. On a trigger hit, DisplayMessage adds points and
 * clones digit and plus-sign GUITextures at the obstacle's screen x. Each frame, Update then fades
 * and lifts those clones through fadeout. The fade colours live in fields and are written to the
 * clones frame by frame, while the vector fields double as scratch positions. A horizontal gap
 * under 1.1 from Collider1 counts as perfect and adds a third row. A crash or pause destroys every
 * popup.
 */
using UnityEngine;

/// <summary>
/// PlayOneShot in OnTriggerEnter relies on the AudioSource this attribute guarantees.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MediumCarCollider : MonoBehaviour {
	
	/// <summary>
	/// These are digit templates indexed by position; DisplayMessage reads indexes 0 and 2 through
	/// 5.
	/// </summary>
	public GUITexture[] scroeGui = new GUITexture[10];
	public GUITexture addGui_blue;
	public GUITexture addGui_green;
	
	public AudioClip score;
	
	//渐隐速率
	private float fadeSpeed = 0.02f;
	//偏移量
	private float offsetY = 0.006f;
	private float offsetY2 = 0.005f;
	private float offsetY3 = 0.004f;
	
	/// <summary>
	/// z is never assigned in this class, so every popup sits at depth 0.
	/// </summary>
	private float z;
	
	private Color color1;
	private Color color2;
	private Color color3;
	
	private Color blue_color;
	private Color green_color;
	
	private Color speedLevelColor;

	public bool isPerfectMedium = false;
	public Vector3 num_three_xy = new Vector3(0,0,0);
	public Vector3 num_zero_xy = new Vector3(0,0,0);
	public Vector3 num_five = new Vector3(0,0,0);
	public Vector3 num_add = new Vector3(0,0,0);
	public Vector3 levelVector3 = new Vector3(0f,0f,0f);
	public Vector3 addVector3 = new Vector3(0f,0f,0f);
	
	public GUITexture addTexture;
	
	public GUITexture levelTexture;
	public GUITexture zeroNomalTexture;
	public GUITexture threeNomalTexture;
	public GUITexture fiveNomalTexture;
	public GUITexture addBlueNomalTexture;
	public GUITexture addGreenNomalTexture;
	
	void Start () {
		
		// Resets this instance's state when the scene starts.
		num_three_xy = new Vector3(0,0,0);
		num_zero_xy = new Vector3(0,0,0);
		num_five = new Vector3(0,0,0);
		num_add = new Vector3(0,0,0);
		levelVector3 = new Vector3(0f,0f,0f);
		addVector3 = new Vector3(0f,0f,0f);
		
		isPerfectMedium = false;
	}
	
	
	void Update () {
		//game over and pause，stop to translate
		if(Car.isCrash || CameraScript.isPause){
			
			// Destroying the popups rather than freezing them means anything visible at pause time
			// is gone when play resumes.
			Destroy(addTexture);
			
			Destroy(levelTexture);
			Destroy(zeroNomalTexture);
			Destroy(threeNomalTexture);
			Destroy(fiveNomalTexture);
			Destroy(addBlueNomalTexture);
			Destroy(addGreenNomalTexture);
			return;
		}
		
		// isPerfectMedium decides whether the extra row and the blue plus sign fade too. The green
		// plus sign always fades.
		if(isPerfectMedium){
			//留下0 3 完美 橙色留下
			fadeout(threeNomalTexture,zeroNomalTexture,levelTexture,fiveNomalTexture,true,true);
		}else{
			//留下0 3 橙色全部消掉
			fadeout(threeNomalTexture,zeroNomalTexture,levelTexture,null,false,true);
		}
	}
	
	void OnTriggerEnter(Collider col){
		if(!Car.isCrash && col.gameObject.collider.tag == "Player"){
			
			//get distance of player and collider
			float player_x =  GameObject.Find("Collider1").transform.position.x;
			float collider_x = transform.position.x;
			
			// Example: a player x of 0.3 and an obstacle x of -0.5 give a gap of 0.8, under 1.1,
			// so the hit is perfect; a gap of 1.2 would not be.
			float distance = GetDistance(player_x,collider_x);
			
			if(distance < 1.1f){
				DisplayMessage(true);
			}else{
				DisplayMessage(false);
			}
			
			// The sound plays only when music is enabled in Common.
			if(Common.isMusic){
				audio.PlayOneShot(score);
			}
		}
	}
	
	void DisplayMessage(bool isPerfect){
		float gui_x = GetGuiDisplayVector().x;
		float gui_y = 0.4f;
		// Each hit gives 20 points, plus the gear value, plus the gear value again when perfect.
		// For example, gear 3 and perfect gives 20 + 3 + 3 = 26. Gears outside 2–5 get only the
		// 20.
		Car.score += 20f;
		num_three_xy.Set(gui_x,gui_y,z);
		// The clone is made before the template's colour changes. Its visible colour comes from
		// color1 once fadeout applies it in Update.
		threeNomalTexture = Instantiate(scroeGui[2],num_three_xy,transform.rotation)as GUITexture;
		color1 = Color.yellow;
		scroeGui[2].color = Color.yellow;
		threeNomalTexture.transform.position = num_three_xy;
		
		num_zero_xy.Set(gui_x + 0.06f,gui_y,z);
		zeroNomalTexture = Instantiate(scroeGui[0],num_zero_xy,transform.rotation)as GUITexture;
		color2 = Color.yellow;
		scroeGui[0].color = Color.yellow;
		zeroNomalTexture.transform.position = num_zero_xy;
		
		// The gear picks the template for the level digit: gear n uses scroeGui[n].
		switch(Car.gear){
		
		case 2:
			Car.score += 2f;
			// The level digit sits 0.05 below the top row, and its plus sign sits at the top row's
			// x.
			levelVector3.Set(gui_x + 0.06f,gui_y - 0.05f,z);
			levelTexture = Instantiate(scroeGui[2],levelVector3,transform.rotation)as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[2].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			addVector3.Set(gui_x ,gui_y - 0.05f,z);
			// The green plus sign is cloned from addGui_green; green_color is then set to green,
			// but no colour is assigned to the clone here.
			addGreenNomalTexture = Instantiate(addGui_green,addVector3,transform.rotation)as GUITexture;
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
			
		case 3:
			Car.score += 3f;
			levelVector3.Set(gui_x + 0.06f,gui_y - 0.05f,z);
			levelTexture = Instantiate(scroeGui[3],levelVector3,transform.rotation)as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[3].color = Color.green;
			levelTexture.transform.position = levelVector3;
			addVector3.Set(gui_x ,gui_y - 0.05f,z);
			addGreenNomalTexture = Instantiate(addGui_green,addVector3,transform.rotation)as GUITexture;
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
			
		case 4:
			Car.score += 4f;
			levelVector3.Set(gui_x + 0.06f,gui_y - 0.05f,z);
			levelTexture = Instantiate(scroeGui[4],levelVector3,transform.rotation)as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[4].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			addVector3.Set(gui_x ,gui_y - 0.05f,z);
			addGreenNomalTexture = Instantiate(addGui_green,addVector3,transform.rotation)as GUITexture;
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
			
		case 5:
			Car.score += 5f;
			levelVector3.Set(gui_x + 0.06f,gui_y - 0.05f,z);
			levelTexture = Instantiate(scroeGui[5],levelVector3,transform.rotation)as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[5].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			addVector3.Set(gui_x ,gui_y - 0.05f,z);
			addGreenNomalTexture = Instantiate(addGui_green,addVector3,transform.rotation)as GUITexture;
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		}
		if(isPerfect){
			switch(Car.gear){
			case 2:
				Car.score += 2f;
				// The perfect row sits 0.1 below the top row and fades from cyan. blue_color
				// starts from the clone's own colour.
				num_five.Set(gui_x + 0.06f,gui_y - 0.1f,z);
				fiveNomalTexture = Instantiate(scroeGui[2],num_five,transform.rotation)as GUITexture;
				color3 = Color.cyan;
				scroeGui[2].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(gui_x ,gui_y - 0.1f,z);
				addBlueNomalTexture = Instantiate(addGui_blue,num_add,transform.rotation)as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				
				// This stays true for this instance, so Update keeps fading the extra row.
				isPerfectMedium = true;
				break;
			case 3:
				Car.score += 3f;
				num_five.Set(gui_x + 0.06f,gui_y - 0.1f,z);
				fiveNomalTexture = Instantiate(scroeGui[3],num_five,transform.rotation)as GUITexture;
				color3 = Color.cyan;
				scroeGui[3].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(gui_x ,gui_y - 0.1f,z);
				addBlueNomalTexture = Instantiate(addGui_blue,num_add,transform.rotation)as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				
				isPerfectMedium = true;
				break;
			case 4:
				Car.score += 4f;
				num_five.Set(gui_x + 0.06f,gui_y - 0.1f,z);
				fiveNomalTexture = Instantiate(scroeGui[4],num_five,transform.rotation)as GUITexture;
				color3 = Color.cyan;
				scroeGui[4].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(gui_x ,gui_y - 0.1f,z);
				addBlueNomalTexture = Instantiate(addGui_blue,num_add,transform.rotation)as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				
				isPerfectMedium = true;
				break;
			case 5:
				Car.score += 5f;
				num_five.Set(gui_x + 0.06f,gui_y - 0.1f,z);
				fiveNomalTexture = Instantiate(scroeGui[5],num_five,transform.rotation)as GUITexture;
				color3 = Color.cyan;
				scroeGui[5].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(gui_x ,gui_y - 0.1f,z);
				addBlueNomalTexture = Instantiate(addGui_blue,num_add,transform.rotation)as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				
				isPerfectMedium = true;
				break;
			}
		}
	}
	
	private Vector2 GetGuiDisplayVector(){
		Vector2 obstacle_xy;
		obstacle_xy = new Vector2();
		// Converts the obstacle's world position to pixels, then divides by the screen size to get
		// the 0 to 1 coordinates that GUITexture positions use. For example, x = 320 on a 640-wide
		// screen gives 0.5.
		Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
		
		obstacle_xy.x = screenPos.x/Screen.width;
		obstacle_xy.y = screenPos.y/Screen.height;
		return obstacle_xy;
	}
	
	private float GetDistance(float player_x,float collider_x){
		float dis;
		// Returns the absolute difference; for example, 1.5 and -0.5 give 2.0.
		if(player_x > collider_x){
			dis = player_x - collider_x;
		}else{
			dis = collider_x - player_x;
		}
		
		return dis;
	}
	
	private void fadeout(GUITexture nomal1,GUITexture nomal2,GUITexture level,GUITexture additional,bool isBule,bool isGreen){
		
		// All rows fade only while the top-row clone still has alpha above 0, so they stop
		// together after about 50 frames from an alpha of 1. Faded clones are not destroyed here.
		if(nomal1 != null){
			if(nomal1.color.a > 0){
				
				//shift - scroe
				if(nomal1 != null){
					// Alpha is tracked in the color1 field and copied to the clone, so the field
					// and the clone stay in step.
					color1.a -= fadeSpeed;
					nomal1.color = color1;
					num_three_xy.Set(nomal1.transform.position.x,nomal1.transform.position.y +  offsetY,nomal1.transform.position.z);
					nomal1.transform.position = num_three_xy;
				}
				// 0
				if(nomal2 != null){	
					color2.a -= fadeSpeed;
					nomal2.color = color2;
					num_zero_xy.Set(nomal2.transform.position.x,nomal2.transform.position.y +  offsetY,nomal2.transform.position.z);
					nomal2.transform.position = num_zero_xy;
				}
				//speed level
				if(level != null){	
					speedLevelColor.a -= fadeSpeed;
					level.color = speedLevelColor;
					levelVector3.Set(level.transform.position.x,level.transform.position.y +  offsetY2,level.transform.position.z);
					level.transform.position = levelVector3;
				}
				if(additional != null ){	
					color3.a -= fadeSpeed;
					additional.color = color3;
					num_five.Set(additional.transform.position.x,additional.transform.position.y + offsetY3,additional.transform.position.z);
					additional.transform.position = num_five;
				}
				// The plus signs are held in fields, so each call turns their fading on or off
				// through isBule and isGreen.
				if(isBule && addBlueNomalTexture != null){
					blue_color.a -= fadeSpeed;
					addBlueNomalTexture.color = blue_color;
					num_add.Set(addBlueNomalTexture.transform.position.x,addBlueNomalTexture.transform.position.y + offsetY3,addBlueNomalTexture.transform.position.z);
					addBlueNomalTexture.transform.position = num_add;
				}
				if(isGreen && addGreenNomalTexture != null){
					green_color.a -= fadeSpeed;
					addGreenNomalTexture.color = green_color;
					addVector3.Set(addGreenNomalTexture.transform.position.x,addGreenNomalTexture.transform.position.y+offsetY2,addGreenNomalTexture.transform.position.z);
					addGreenNomalTexture.transform.position = addVector3;
				}
			}
		}
	}
}
