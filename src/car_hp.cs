/*
 * Builds and updates a floating health bar with four buff icons for each car in
 * BattleControlCenter.allCars. init, called from Start and callable again, hides bars from an
 * earlier run, instantiates one car_hp prefab per car under this object and caches its red fill
 * sprite and buff sprites by index. Car 0's own bar is hidden and its buff icons move into the
 * player's fixed HUD bar. LateUpdate reads each car's CarFightData hp and buffs to set fill,
 * position and icons, mapping screen points to an 800 by 480 layout through adjustScreenVector3.
 */
using UnityEngine;
using System.Collections;

public class car_hp : MonoBehaviour {

	/// <summary>
	/// Per-car arrays share the allCars index, so car i owns ui_car_hps[i], ui_car_hps_red[i] and
	/// row i of savedBuffsSpirites.
	/// </summary>
	private GameObject[] totalBuff;
	private ArrayList[] buffs;
	private Transform[][] savedBuffs;
	private UISprite[][] savedBuffsSpirites;
	
	GameObject[] ui_car_hps;
	UISprite[] ui_car_hps_red;
	int carNum;
	private float[] car_hps;
	private float[] total_hps;
	private Camera ui_camera;
	private CarFightData[] scripts;
	
	
	void Start(){
		init();
	}
	
	public void init(){
		// On a repeat call the old bars are only deactivated, not destroyed, before the arrays are
		// replaced.
		if(ui_car_hps!=null && ui_car_hps.Length != 0){
			for(int i = 0 ;i< ui_car_hps.Length ;i++){
				ui_car_hps[i].gameObject.SetActiveRecursively(false);		
			}
		}
		// allCars must hold at least one car, because index 0 is used below without a check.
		carNum = BattleControlCenter.allCars.Count;
		ui_car_hps = new GameObject[carNum];
		ui_car_hps_red = new UISprite[carNum];
		totalBuff = new GameObject[carNum];
		buffs = new ArrayList[carNum];
		savedBuffs = new Transform[carNum][];
		savedBuffsSpirites = new UISprite[carNum][];
		Debug.Log("carNum :"+carNum);
		car_hps = new float[carNum];
		total_hps = new float[carNum];
		scripts = new CarFightData[carNum];
		for(int i = 0 ;i < carNum ; i++){
			GameObject carObj = (GameObject)BattleControlCenter.allCars[i];
			scripts[i] = carObj.GetComponent("CarFightData")  as CarFightData;
			scripts[i].enabled = true;
			total_hps[i] = scripts[i].totalHp;
			car_hps[i] = scripts[i].hp;
			
			ui_car_hps[i] = Object.Instantiate(Resources.Load("car_hp")) as GameObject;
			ui_car_hps[i].transform.parent = gameObject.transform;
			ui_car_hps[i].transform.localScale = new Vector3(.3f,.3f,1);
			ui_car_hps[i].name = "car_hp_ui_"+i;
			ui_car_hps_red[i] = ui_car_hps[i].transform.Find("hp_red").GetComponent<UISprite>();
			ui_car_hps_red[i].name = "car_hp_ui_red"+i;

			
				//进度条位置计算(新的)
			Vector3 carPos = ((GameObject)BattleControlCenter.allCars[i]).transform.position;
			// After scaling to 800×480, subtracting half of it puts the screen centre at (0, 0) in
			// this object's local space.
			Vector3 screenPos = Camera.main.WorldToScreenPoint(carPos);
			adjustScreenVector3(ref screenPos);
			screenPos.x -= 400;
			screenPos.y -= 240;
			ui_car_hps[i].transform.localPosition = screenPos;
			
			totalBuff[i] = ui_car_hps[i].transform.Find("buffs").gameObject;
			savedBuffs[i] = new Transform[4];
			savedBuffsSpirites[i] = new UISprite[4];
			// Each prefab must contain children buff_0 to buff_3 under buffs; Find returns null
			// for a missing one and GetComponent then throws.
			for(int j = 0;j < 4 ;j++){
				savedBuffs[i][j] = totalBuff[i].transform.Find("buff_"+j);
				savedBuffsSpirites[i][j] = savedBuffs[i][j].GetComponent<UISprite>();
			}
		}
	
		// Car 0's floating bar stays hidden; its buff icons are shown on the HUD instead.
		ui_car_hps[0].SetActiveRecursively(false);
		
		/*
		 * 这儿是主角专属的进度条处理.
		 */
		Transform mainPlayerProgressParent = transform.FindChild("Container/UI_zhanDou/UI_zhanDou_xueTiao/UI_zhanDou_xueTiao_di");
		// Four HUD icons spaced 45 apart at x = -100, -55, -10 and 35, y = -25; they start blank
		// and disabled until LateUpdate assigns a buff.
		for(int i = 0;i< 4 ;i++){
			savedBuffsSpirites[0][i].spriteName = string.Empty;
			savedBuffsSpirites[0][i].transform.parent = mainPlayerProgressParent;
			savedBuffsSpirites[0][i].transform.localScale = Vector3.one;
			savedBuffsSpirites[0][i].transform.localPosition = new Vector3(-100+ i*45,-25f,0);
			savedBuffsSpirites[0][i].MakePixelPerfect();
			savedBuffsSpirites[0][i].gameObject.SetActiveRecursively(true);
			savedBuffsSpirites[0][i].enabled = false;
		}
	}
	
	void LateUpdate(){
			for(int i = 0 ;i < carNum ; i++){	
				GameObject carObj = (GameObject)BattleControlCenter.allCars[i];
				// A destroyed car compares equal to null in Unity, so its bar simply stops
				// updating.
				if(carObj != null && Camera.main != null){
					scripts[i] = carObj.GetComponent("CarFightData")  as CarFightData;
					// The ratio is clamped at 0 only; hp 30 of totalHp 120 gives a fill of 0.25.
					float amount = scripts[i].hp /scripts[i].totalHp;
					if(amount < 0)amount =0;
					ui_car_hps_red[i].transform.localScale = new Vector3(2.5f,0.18f,1);
					ui_car_hps_red[i].fillAmount = amount;
				
					//飘血的计算方式.
					Vector3 pos = ((GameObject)BattleControlCenter.allCars[i]).transform.position;
					// Anchors the bar 5 world units above the car, then moves it 30 percent of the
					// way to the target each frame so it trails smoothly.
					pos.y+=5;
					Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
					adjustScreenVector3(ref screenPos);
					screenPos.x -= 400;
					screenPos.y -= 240;
					ui_car_hps[i].transform.localPosition  = Vector3.Slerp(ui_car_hps[i].transform.localPosition,screenPos,0.3f);
					// A bar is hidden once hp reaches zero and is not reactivated here, even if hp
					// rises again.
					if(amount <= 0 && ui_car_hps[i].active){
						ui_car_hps[i].gameObject.SetActiveRecursively(false);		
					}
					
					// Slots below buffCount show the icon for buffs[j]; unknown buff types and
					// later slots are blanked and disabled, and buffs past the fourth are not
					// shown.
					int buffCount = scripts[i].buffCount;
					for(int j = 0;j < 4 ; j++){
						if(j < buffCount){
							CarFightData.buff currBuff = (CarFightData.buff)scripts[i].buffs[j];
							if(currBuff == CarFightData.buff.onHuDun){
								savedBuffsSpirites[i][j].enabled = true;
								savedBuffsSpirites[i][j].spriteName = "UI_zhanDou_zhuangTai_huDun";
							}else if(currBuff == CarFightData.buff.onFire){
								savedBuffsSpirites[i][j].enabled = true;
								savedBuffsSpirites[i][j].spriteName = "UI_zhanDou_zhuangTai_ranShao";
							}else if(currBuff == CarFightData.buff.onDizzy){
								savedBuffsSpirites[i][j].enabled = true;
								savedBuffsSpirites[i][j].spriteName = "UI_zhanDou_zhuangTai_xuanYun" ;
							}else if(currBuff == CarFightData.buff.beCatch){
								savedBuffsSpirites[i][j].enabled = true;
								savedBuffsSpirites[i][j].spriteName = "UI_zhanDou_zhuangTai_jinGu";
							}else {
								savedBuffsSpirites[i][j].enabled = false;
								savedBuffsSpirites[i][j].spriteName = string.Empty ;
							}
							// Only car 0's HUD icons are resized to their sprite's pixel size.
							if(i==0){
								savedBuffsSpirites[i][j].MakePixelPerfect();
							}
						}else{
							savedBuffsSpirites[i][j].enabled = false;
							savedBuffsSpirites[i][j].spriteName = string.Empty ;
						}
						
					}
					
				}
			}
	}
	
	/// <summary>
	/// Scales pixel coordinates to an 800×480 layout: on a 1920×1080 screen, (960, 540) becomes
	/// (400, 240), which callers then shift to (0, 0).
	/// </summary>
	public static	void adjustScreenVector3(ref Vector3 pos){
		pos.x = pos.x / Screen.width * 800;
		pos.y = pos.y / Screen.height * 480;
	}
}
