/*
 * Builds and edits the player's car on the assembly screen, keeping all state in static fields
 * that every method reads and writes. Awake finds the scene objects, creates a gravity-free
 * "player" root that carries the car, rebuilds the car saved in the current blueprint slot, and
 * totals its stats. createBodyByInfo sizes the per-hole arrays and places one anchor and one UI
 * marker per hole. Holes are ordered with wheels first, then fittings, then weapons.
 * createMovingItemById spawns a dragged part plus hidden per-hole preview copies, movingItemLogic
 * moves the part with the touch, and each frame setHoloOnScreen projects the holes into an 800x480
 * UI space and snaps the part to a nearby matching hole.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssembleCenter : MonoBehaviour {

	/// <summary>
	/// 如果itemMoving ==true时，则exit button应该设置为false
	/// </summary>
	public static bool itemMoving = false;
	/// <summary>
	/// Row index into MyGameData.totalCompData for the part being dragged; ids below 5 are treated
	/// as car bodies.
	/// </summary>
	public static int movingItemTypeID = 0;
	/// <summary>
	/// Column 2 of that data row parsed as an int; setHoloOnScreen maps 1 to wheel holes, 2 to
	/// fitting holes and any other value to weapon holes.
	/// </summary>
	public static int movingItemType;

	/// <summary>
	/// 0 白、1 蓝、2 黑
	/// 5、6、7、8、9 白
	/// 10、11、12、13、14 蓝
	/// 15、16、17、18、19 黑
	/// </summary>
	public static int movingItemStage;
	public static GameObject movingItem = null;
	public static GameObject ui_camera;
	public static float currentCarHp = 0.0f;
	public static float currentCarAtk = 0.0f;
	public static float currentCarPower = 0.0f;
	public static float currentBodyPower = 0.0f;
	public static int nameCount = 10000;
	/// <summary>
	/// Per-hole preview copies of the dragged part, built hidden in createMovingItemById; checkpos
	/// shows the one at the hole the part snaps to.
	/// </summary>
	public static GameObject[] rePutItem;
	/// <summary>
	/// Per-hole holder of the installed part; starts as an empty placeholder in createBodyByInfo
	/// and is replaced, with the old one destroyed, in createCarBySavedInfo.
	/// </summary>
	public static GameObject[] hasPutItem;
	public static GameObject body = null;
	public static GameObject car = null;
	public static GameObject player = null;
	public static GameObject enemy = null;
	public static GameObject ass_ui;
	public static bool bodySelected = false;
	public static bool itemSelected = false;
	public static bool isItemRePut = false;
	/// <summary>
	/// Set by checkpos to the index of the hole the dragged part last snapped to.
	/// </summary>
	public static int currentHoloNum = 0;
	public static ArrayList filledHolo =new ArrayList();
	public static Vector2 first = Vector2.zero;
	public static Vector2 second = Vector2.zero;
	public static float horizontalSpeed = 0.5f;
	public static float verticalSpeed = 0.5f;
	/// <summary>
	/// One entry per hole, filled with the result of WeaponFactory.producePlayerWeapon for each
	/// installed part.
	/// </summary>
	public static CarComponent[] CarComponents;
	/// <summary>
	/// Axis for camera pitch; newRotateCamera turns it by every yaw so pitch stays relative to the
	/// camera's current heading.
	/// </summary>
	public static Vector3 vertical_axis;
	/// <summary>
	/// Hole count of the current body; every per-hole loop assumes the hole arrays have at least
	/// this many entries.
	/// </summary>
	public static int holoNum = 0;
	public static int holoNum_0 = 0;
	public static int holoNum_1 = 0;
	public static int holoNum_2 = 0;

	public static GameObject[] holo_ob;
	public static GameObject[] holo_ob_0;
	public static GameObject[] holo_ob_1;
	public static GameObject[] holo_ob_2;

	public static GameObject movingItem_holo_ui = null;
	public static CarBodyInfo currentCarBodyInfo = null;
	public static CarBodyInfo movingCarBodyInfo = null;
	public static GameObject[] holo_ui;
	/// <summary>
	/// Per-hole record of whether a part is installed, plus its name, local position and type id.
	/// </summary>
	public static AssembleInfo[] holoInfo;
	public static PlayerItemData movingPlayerItemData;
	/// <summary>
	/// The moving item screen position. 
	///  z = 0;
	/// </summary>
	public static Vector3 movingItemScreenPos;
	public static Vector3 holoLocalPos;
	public static Vector3 holoWorldPos;
	public static Vector3 holoScreenPos;
	/// <summary>
	/// Local positions and Euler rotations of each hole, copied from CarBodyInfo in
	/// createBodyByInfo.
	/// </summary>
	public static Vector3[] holoPos;
	public static Vector3[] holoRotation;
	public static bool movingItemCanBeEat = false;
	public static BluePrint currentBluePrint;
	public static int currentBluePrintNum = 0;
	/// <summary>
	/// Three blueprint slots; currentBluePrintNum selects the one readBluePrint rebuilds.
	/// </summary>
	public static BluePrint[] bluePrint = new BluePrint[3];
	public static Rigidbody playerRigidbody;
	public static int currentTypeID = -1;
	public static int currentPlayerItemID = -1;
	public static int currentPlayerItemType = -1;
	public static bool isFirstInter = true;
	public static int cameraType=0;
	public static bool itemChoosen=false;
	public static bool isMovingNewBody = false;

	static internal int quickSceneNum;
	/*记录车轮位置*/
	public static GameObject[] wheelsOnBody;
	/// <summary>
	/// Holds both halves of every wheel pair built by createCarBySavedInfo.
	/// </summary>
	public static List<GameObject> wheelsSelf;

	/// <summary>
	/// Three one-material arrays indexed by colour tier (stage / 5), built in initMats and applied
	/// by setColorByStage.
	/// </summary>
	public static Material[][] mats;

	/// <summary>
	/// The order matters: init sets car and player and builds mats before readBluePrint
	/// instantiates and tints parts, and readBluePrint sets currentBluePrint before
	/// upDataBluePrintProperty reads it.
	/// </summary>
	void Awake () {
		init ();
		readBluePrint ();
		upDataBluePrintProperty();

	}
	
	void Start () {

	}
	
	/// <summary>
	/// Repositions hole markers and tests for snapping every frame.
	/// </summary>
	void Update () {
		setHoloOnScreen();
	}
	/// <summary>
	/// Inits the attached gos.
	/// </summary>
	private void init()
	{
		// Game data is initialised only once, on the first assembly screen that finds it missing.
		if(!MyGameData.isInit)
		{
			MyGameData.initGame();
		}
		initMats ();

		// Scene objects are looked up by name; the "car" object must exist because later steps use
		// it without a null check.
		ui_camera = GameObject.Find("UI_moving_Camera");
		car = GameObject.Find("car");
		ass_ui = GameObject.Find("Assemble");
		//第一次加载时设置
		vertical_axis = -Vector3.right;
		Quaternion adjust = Quaternion.Euler (0, 225, 0);
		vertical_axis = adjust * vertical_axis;
		bodySelected = false;
		// The car is parented under a new "player" object whose rigidbody has gravity off, so
		// moving the player moves the whole car.
		player =new GameObject();
		playerRigidbody=player.AddComponent<Rigidbody>();
		playerRigidbody.useGravity=false;
		player.name="player";
		car.transform.parent=player.transform;
	}
	/// <summary>
	/// Reads the blue print.
	/// </summary>
	public static void readBluePrint()
	{
		MyPrefsControl.readBluePrint ();

		// createCarBySavedInfo sets holoNum again from the body info; for an empty blueprint it
		// returns early and this value stands.
		holoNum = bluePrint[currentBluePrintNum].getHoleNum();
		createCarBySavedInfo (bluePrint[currentBluePrintNum]);
		currentBluePrint = bluePrint [currentBluePrintNum];
	}
	/// <summary>
	/// Sets the holo on screen.
	/// </summary>
	private void setHoloOnScreen()
	{
		if(bodySelected)
		{
			// While a new body is being dragged, the hole markers are left as they are.
			if(isMovingNewBody)
			{
				return;
			}
			// Hole index range that accepts the dragged part's type; a part may snap only into
			// holes in [startIndex, endIndex).
			int startIndex = 0;
			int endIndex = 0;
			//遍历每一个方块
			for(int i = 0; i<holoNum; i++)
			{
				//找到每个方块的位置
				holoWorldPos = holo_ob[i].transform.position;
				//获取UI坐标
				holoScreenPos = Camera.main.WorldToScreenPoint(holoWorldPos);
				//将UI坐标按比例调整如设计分辨率
				adjustScreenVector3(ref holoScreenPos);
				//改变其中心为屏幕左下角
				holoScreenPos.x -= 400;
				holoScreenPos.y -= 240;
				//改变全息UI的位置
				holo_ui[i].transform.localPosition = holoScreenPos;
				// UnityEngine.Object converts to false once destroyed, so this is true only while
				// a dragged part exists.
				if(movingItem)
				{
					//当零件不为船体类型是 判断哪些零件可以应用在量身体上
					if(movingItemType == 1)
					{
						// Example with 4 wheel holes, 2 fitting holes and holoNum 9: wheels use
						// 0–3, fittings 4–5, everything else 6–8.
						startIndex = 0;
						endIndex = currentCarBodyInfo.getHoleNumOfWheel();
					}
					else if(movingItemType == 2)
					{
						startIndex = currentCarBodyInfo.getHoleNumOfWheel();
						endIndex = currentCarBodyInfo.getHoleNumOfWheel()+currentCarBodyInfo.getHoleNumOfFitting();
					}
					else{
						startIndex = currentCarBodyInfo.getHoleNumOfWheel()+currentCarBodyInfo.getHoleNumOfFitting();
						endIndex = holoNum;
					}
					// Holes outside the range are hidden; holes inside are shown and tested only
					// while itemSelected is set.
					if(i>=startIndex && i<endIndex)
					{
						if(itemSelected)
						{
							holo_ui[i].SetActiveRecursively(true);
							Vector3 currentItem = movingItemScreenPos;
							Vector3 hole = holoScreenPos;
							//计算当前选中的零件 与对应零件的 距离 若大于一定值 说明无法装配
							isItemRePut = checkpos(Vector3.Magnitude(currentItem - hole), 20,i);
							//装配成功
							if(isItemRePut)
							{
								// Stopping at the first hit keeps that hole's preview on, but
								// markers after it are not repositioned this frame.
								break;
							}
						}
					}
					else
					{
						holo_ui[i].SetActiveRecursively(false);
					}

				}
				else
				{
					// With nothing dragged, only empty holes keep a visible marker.
					if(holoInfo[i].isAlreadyPut())
					{
						holo_ui[i].SetActiveRecursively(false);
					}
					else
					{
						holo_ui[i].SetActiveRecursively(true);
					}

				}
			}
		}
	}
	/// <summary>
	/// Checkpos the specified length, ridus and i.
	/// </summary>
	/// <param name="length">Length.</param>
	/// <param name="ridus">Ridus.</param>
	/// <param name="i">The index.</param>
	private bool checkpos(float length, float ridus , int i)
	{
		// Within range, the hole's preview replaces the dragged part and its marker. Otherwise the
		// preview is hidden and the part shown again, so each hole tested in turn toggles these
		// objects.
		if(length < ridus)
		{
			rePutItem[i].SetActiveRecursively(true);
			movingItem.SetActiveRecursively(false);
			movingItem_holo_ui.SetActiveRecursively(false);
			currentHoloNum = i;
			return true;
		}
		else
		{
			rePutItem[i].SetActiveRecursively(false);
			movingItem.SetActiveRecursively(true);
			movingItem_holo_ui.SetActiveRecursively(true);
			return false;
		}
	}
	/// <summary>
	/// Newrotates the camera.
	/// </summary>
	/// <param name="end">触摸结束点.</param>
	/// <param name="start">触摸开始点.</param>
	/// <param name="speed_1">横轴速度.</param>
	/// <param name="speed_2">纵轴速度.</param>
	public static void newRotateCamera(Vector2 end, Vector2 start,float speed_1,float speed_2)
	{
		// A horizontal drag of dx yaws the camera by -dx*speed_1 degrees around a vertical axis
		// through (0,1,0), e.g. dx = 10 at speed 0.5 gives -5 degrees.
		float horizontal = (end.x-start.x);  
	    Vector3 axis = new Vector3(0,1,0);  
	    Quaternion localRotation = Quaternion.Euler(0, -horizontal*speed_1, 0);  
	    vertical_axis = localRotation * vertical_axis;   
	    Camera.main.transform.RotateAround(axis, Vector3.up, -horizontal*speed_1);  
	    float vertical = (end.y-start.y);  
		//因为是以镜头方向为准的
		vertical = -vertical;
		//限制镜头抬得太高
		if(end.y > start.y && Camera.main.transform.eulerAngles.x - vertical*speed_2 > 75)  
		{  
			if(Camera.main.transform.eulerAngles.x - vertical*speed_2 <= 210)
			{
				//修改使得其为75
				vertical = Camera.main.transform.eulerAngles.x - 75;
			}
		}  
		//限制镜头抬得太低
		if(end.y < start.y && (Camera.main.transform.eulerAngles.x - vertical*speed_2 < 15 
		                       || (Camera.main.transform.eulerAngles.x) > 210) )
		{  
			vertical = Camera.main.transform.eulerAngles.x - 15 ;
		}  
		
	    // Pitch is applied about vertical_axis through the same point as the yaw.
	    Camera.main.transform.RotateAround(axis, vertical_axis, vertical * speed_2);  

	}
	
	/// <summary>
	/// Creates the body.
	/// </summary>
	/// <param name="carBodyInfo">Car body info.</param>
	/// <param name="stage0">Stage.</param>
	public static void createBodyByInfo(CarBodyInfo carBodyInfo, int stage0)
	{
		// currentCarBodyInfo is later read by setHoloOnScreen and createMovingItemById for hole
		// ranges and mount data.
		currentCarBodyInfo = carBodyInfo;
		int id = carBodyInfo.getBodyTtypeID ();
		// Column 1 of the data row names the prefab under Resources/lingjian.
		string path = MyGameData.totalCompData [id] [1].ToString ();
		Object obj = Resources.Load("lingjian/" + path, typeof(GameObject));
		body = Instantiate(obj) as GameObject;
		body.active = true;
		//更改颜色
		int stage = stage0;
		setColorByStage (ref body, stage);
		body.name = "body";
		body.transform.parent = car.transform;
		body.gameObject.name = "body";
		// Each new body resets the car to (0,2,0) with no rotation.
		car.transform.position = new Vector3 (0,2,0);
		car.transform.localRotation=Quaternion.Euler (0,0,0);
		body.transform.localPosition = new Vector3(0,0,0);
		//加载孔 hole position
		holoNum = carBodyInfo.getHoleNum();
		holoPos = new Vector3[holoNum];
		holoRotation = new Vector3[holoNum];
		for(int j=0; j<holoNum; j++)
		{
			holoPos[j] = carBodyInfo.getLocalPos(j);
			holoRotation[j] = carBodyInfo.getLocalRotation(j);
		}
		//产生对应的全息方块
		holo_ob = new GameObject[holoNum];
		holo_ui = new GameObject[holoNum];
		rePutItem = new GameObject[holoNum];
		hasPutItem = new GameObject[holoNum];
		holoInfo = new AssembleInfo[holoNum];
		//初始化零件
		CarComponents = new CarComponent[holoNum];
		//records of wheels
		wheelsOnBody = new GameObject[4];
		int j_sum = 0;
		wheelsSelf = new List<GameObject>();


		for(int i=0; i<holoNum; i++)
		{
			holoInfo[i] = new AssembleInfo();
			//set 位置
			holoInfo[i].setPos(holoPos[i]);
			holo_ob[i] = new GameObject();
			// Empty anchors under the car at each hole; setHoloOnScreen projects their world
			// positions every frame.
			holo_ob[i].transform.parent = car.transform;
			holo_ob[i].transform.localPosition = holoPos[i];
			holo_ob[i].name = "holo_ob_" + i;
			Object holo_ui_sp = new Object();

			//set holo ui
			//轮子
			if(i < carBodyInfo.getHoleNumOfWheel())
			{
				holo_ui_sp = Resources.Load("holo");
			}
			//适配器
			else if(i < carBodyInfo.getHoleNumOfWheel() + carBodyInfo.getHoleNumOfFitting())
			{
				holo_ui_sp = Resources.Load("holo2");
			}
			//武器
			else
			{
				holo_ui_sp = Resources.Load("holo1");
			}
			holo_ui[i] = (GameObject)Instantiate(holo_ui_sp);
			// Markers are parented under the Assemble UI and halved in scale only when that object
			// was found.
			if(ass_ui!=null)
			{
				holo_ui[i].transform.parent = ass_ui.transform;
				holo_ui[i].name = "ui_"+i;
				float scale_holo = 0.5f;
				holo_ui[i].transform.localScale = Vector3.one * scale_holo;
			}
			// Every hole gets a placeholder, so later Destroy and SetActiveRecursively calls on
			// any index have an object to act on.
			hasPutItem[i] = new GameObject();
			hasPutItem[i].name = "hasPutItem_"+i;
		}
		// Enables setHoloOnScreen, with no part selected yet.
		itemSelected = false;
		bodySelected = true;
	}

	/// <summary>
	/// 根据id创建新方块
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void createMovingItemById(int id, int stage)
	{
		itemSelected = true;
		movingItemTypeID = id;
		//如果是船体
		if(id<5)
		{
			isMovingNewBody=true;
		}
		else{
			isMovingNewBody=false;
		}
		movingItemType = int.Parse(MyGameData.totalCompData[id][2]);

		string path = MyGameData.totalCompData[id][1].ToString();
		Debug.Log("createMovingItem:"+path);
		string removePath=path;
		Object obj = Resources.Load ("lingjian/"+removePath, typeof(GameObject));
		movingItem = Instantiate(obj) as GameObject;
		//去掉后缀
		movingItem.name = movingItem.name.Substring(0,movingItem.name.Length - 7);
		setColorByStage (ref movingItem, stage);
		movingItem.transform.localPosition = new Vector3(0,0,0);
		movingItem.transform.parent = null;
		movingItem.gameObject.name = path;
		Debug.Log ("lingjian.layer:" + movingItem.layer);
		movingItem.transform.localRotation=Quaternion.Euler(0,135,0);
		// The part goes on the "moving" layer and is parked at y = 1000 until movingItemLogic
		// first places it.
		setItemLayer(ref movingItem, "moving");

		movingItem.transform.position = new Vector3(0,1000,0);

		/* 调整挥锤、圆锯的大小 */
		if(path=="wuQi_zaChui_1")
		{
			movingItem.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		}
		if(path=="wuQi_yuanJu_1")
		{
			movingItem.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		}

		// A "holo" sprite resized to 100x100 at half scale follows the dragged part in the UI.
		movingItem_holo_ui = (GameObject)Instantiate(Resources.Load("holo"));
		movingItem_holo_ui.name = "moving_holo";
		movingItem_holo_ui.transform.parent = ass_ui.transform;
		//利用SetDimensions调整精灵大小
		movingItem_holo_ui.GetComponent<UISprite>().SetDimensions(100, 100);
		movingItem_holo_ui.transform.localScale = Vector3.one * 0.5f;
		// Previews are built only when a body exists and the dragged part is not a body.
		if(bodySelected)
		{
			if(isMovingNewBody)
			{
				return;
			}
			//load rePutItem
			int itemID_ = movingItemTypeID;
			int item_type = int.Parse(MyGameData.totalCompData[itemID_][2]);
			for(int i=0; i<holoNum; i++)
			{
				// A preview is built for every hole, whatever its type; setHoloOnScreen decides
				// which holes can show one.
				if(item_type!=1)
				{
					rePutItem[i] = new GameObject();
					rePutItem[i].name = path;
					Vector3 pos = currentCarBodyInfo.getLocalPos(i);
					Vector3 rotation = currentCarBodyInfo.getLocalRotation (i);
					GameObject tem = (GameObject)Instantiate(movingItem);
					tem.name = tem.name.Substring(0,tem.name.Length - 7);
					rePutItem[i].transform.parent = car.transform;
					rePutItem[i].transform.localPosition =pos;
					rePutItem[i].transform.localEulerAngles = rotation;
					tem.transform.parent = rePutItem[i].transform;
					
					Vector3 temP = Vector3.zero;
					Vector3 temE = Vector3.zero;
					// Weapons take an extra offset from the body's hole data: the row is the hole
					// key, the column the item id, and comma-separated fields 8–10 give position
					// and 11–13 Euler angles.
					if (item_type == 3) {
						int key = currentCarBodyInfo.getHoloKey(i);
						// itemID_ stays 26 for the remaining holes of this loop, so every later
						// lookup uses the same column.
						if(itemID_==15){//破盾器有法器一样的挂载位置
							itemID_=26;
						}
						string strPos = currentCarBodyInfo.getHolesStringData () [key] [itemID_];
						string[] tem2 = strPos.Split (',');										
						temP = new Vector3 (float.Parse (tem2 [8]), float.Parse (tem2 [9]), float.Parse(tem2 [10]));
						temE = new Vector3 (float.Parse (tem2 [11]), float.Parse (tem2 [12]), float.Parse (tem2 [13]));
					}
					tem.transform.localPosition = temP;
					tem.transform.localEulerAngles = temE;
					setItemLayer(ref rePutItem[i], "Default");
				}
				else
				{
					rePutItem[i]=new GameObject();
					rePutItem[i].name = path;
					GameObject a=((GameObject)Instantiate(movingItem));
					GameObject b=mirrorGameObjectX(ref movingItem);
					a.name="1";
					b.name="2";
					a.transform.parent=rePutItem[i].transform;
					b.transform.parent=rePutItem[i].transform;
					rePutItem[i].transform.parent = car.transform;

					rePutItem[i].transform.localPosition =holoPos[i];
					a.transform.localPosition=Vector3.zero;
					b.transform.localPosition=new Vector3(-holoPos[i].x*2,0,0);
					rePutItem[i].transform.localRotation=new Quaternion(0,0,0,0);
					a.transform.localRotation=new Quaternion(0,0,0,0);
					b.transform.localRotation=new Quaternion(0,0,0,0);
					setItemLayer(ref rePutItem[i], "Default");
				}
				// Previews start hidden; checkpos turns on one at a time.
				rePutItem[i].SetActiveRecursively(false);
			}
			// Every installed part is hidden while a new part is being dragged.
			for(int i=0; i<holoNum; i++)
			{
				if(hasPutItem[i]!=null)
				{
					hasPutItem[i].SetActiveRecursively(false);
				}
			}
		}
	}
	/// <summary>
	/// 获取触摸信息，移动显示的零件.
	/// </summary>
	/// <param name="pos">Position.</param>
	public static void movingItemLogic(Vector3 pos)
	{
		// pos is treated as a point in 800x480 design space and shifted so the centre is the
		// origin.
		float xx = pos.x - 400;
		float yy = pos.y - 240;
		// The UI camera's y plus its z times tan(30°), e.g. a camera at (0,5,-10) gives about 5 -
		// 5.77 = -0.77.
		Vector2 Camera_UI = new Vector3 (0, ui_camera.transform.position.y + ui_camera.transform.position.z * Mathf.Tan (Mathf.PI / 6), 0);
		//摄像头大小
		const float fierceCameraHeight = 6;
		const float fierceRealWeight = 800;
		const float fierceRealHeight = 480;
		// Half the design width maps to 6 * 800/480 = 10 world units in x; half the height maps to
		// 6 / cos(30°) ≈ 6.93 units in y.
		float pos_x = Camera_UI.x + xx * fierceCameraHeight * (fierceRealWeight / fierceRealHeight) / (fierceRealWeight / 2);
		float pos_y = Camera_UI.y + yy * fierceCameraHeight / (fierceRealHeight / 2) / Mathf.Cos (Mathf.PI / 6);
		//手机竖屏的时候
		pos_x = pos_x * (Screen.width / (float)Screen.height) / (5/3.0f);
		Vector3 endTemPos = new Vector3 (pos_x, pos_y, 0);
		// Stored for setHoloOnScreen's distance test against the hole markers.
		movingItemScreenPos=new Vector3(xx,yy,0);

		movingItem.transform.position = endTemPos;
		//动态更改挪动
		if(movingItem_holo_ui!=null)
		{
			movingItem_holo_ui.transform.localPosition = movingItemScreenPos;
		}
	}

	/// <summary>
	/// 根据小车战斗信息产生一个小车
	/// </summary>
	/// <param name="bluePrint">Blue print.</param>
	public static void createCarBySavedInfo(BluePrint bluePrint)
	{
		Debug.Log("createCarBySavedInfo--------------------------------------------------------------");
		// An empty blueprint builds nothing and leaves the hole arrays from any earlier body in
		// place.
		if(bluePrint.isEmpty){
			Debug.Log("bluePrint.isEmpty: "+bluePrint.isEmpty );
			return;
		}
		int carTypeID=bluePrint.getBodyTypeID();//小车的种类
		int id =bluePrint. getBodyItemID();//小车仓库的信息
		// The body's colour stage comes from the player's body inventory at the blueprint's body
		// item index.
		PlayerItemData bodyPlayerItemData=MyGameData.playerItemManager.playerBodyInfoList[id];//返回整个小车仓库的信息
		createBodyByInfo(bluePrint.getCarBodyInfo(), bodyPlayerItemData.stage);
		//开始创建音频
		bool hasListener = false;
		//检测是否已经创建过了音频控制器
		foreach(Transform t in player.transform.GetComponentsInChildren<Transform>())
		{
			if(t.name == ("carAudioController"))
			{
				hasListener = true;
			}
		}
		//如果没有加载过则开始加载
		if(!hasListener)
		{
			GameObject gobCarAudioController = (GameObject)Instantiate(Resources.Load("carAudioController"));
			gobCarAudioController.name = "carAudioController";
			gobCarAudioController.transform.parent = player.transform;
		}
		int n = bluePrint.getHoleNum ();

		// Hole j of the blueprint fills hole j of the freshly built body, so both must use the
		// same hole order.
		for(int j=0; j<n; j++)
		{
			//轮子也占一个孔
			int itemIndex = bluePrint.getItemID(j);
			int itemID = bluePrint.getWeaponTypeID(j);
			if(itemID<5){
				//如果是船体 则不参与装配
				//装配的零件为 wheelID fitID weaponID  不包括 carbodyID
				continue;
			}
			string path = MyGameData.totalCompData [itemID] [1];
			int itemType = int.Parse(MyGameData.totalCompData [itemID] [2]);
			string removePath=path;

			PlayerItemData playerItemData;
			// The item type picks which inventory list itemIndex indexes; unknown types fall back
			// to the weapon list.
			switch(itemType)
			{
			case 0:
				playerItemData = MyGameData.playerItemManager.playerBodyInfoList[itemIndex];
				break;
			case 1:
				playerItemData = MyGameData.playerItemManager.playerWheelInfoList[itemIndex];
				break;
			case 2:
				playerItemData = MyGameData.playerItemManager.playerFittingInfoList[itemIndex];
				break;
			case 3:
				playerItemData = MyGameData.playerItemManager.playerWeaponInfoList[itemIndex];
				break;
			default:
				playerItemData = MyGameData.playerItemManager.playerWeaponInfoList[itemIndex];
				break;
			}
			int stage = playerItemData.stage;

			if(itemType!=1){
			GameObject gob_CarComponent=((GameObject)Instantiate(Resources.Load("lingjian/"+path))) ;
				//设置颜色
				setColorByStage(ref gob_CarComponent , stage);
				Vector3 pos = bluePrint.getLocalPos(j);
				Vector3 rotation = bluePrint.getLocalRotation(j);

				GameObject gob = new GameObject ();
				gob.name=path;
				gob.transform.parent = car.transform;
				gob.transform.localPosition=pos;
				gob.transform.localEulerAngles = rotation;

				gob_CarComponent.transform.parent=gob.transform;

				// The hammer is shrunk to 0.8 except on the challenge and test screens, where it
				// stays at 1.0.
				if(path=="wuQi_zaChui_1")
				{
					if(MyGameData.currentScreen != MyScreen.challenge && MyGameData.currentScreen != MyScreen.test)
					{
						gob_CarComponent.transform.localScale =new Vector3(0.8f,0.8f,0.8f);
					}
					else
					{
						gob_CarComponent.transform.localScale =new Vector3(1.0f,1.0f,1.0f);
					}
				}
				if(path=="wuQi_yuanJu_1")
				{
					gob_CarComponent.transform.localScale =new Vector3(1.5f,1.5f,1.5f);
				}

				Vector3 tp = Vector3.zero;
				Vector3 te = Vector3.zero;
				//攻击性武器进行特殊调整其在小车上的位置以及方向
				if(itemType == 3){
					// Same substitution as in createMovingItemById: item 15 reads item 26's mount
					// data, while the part and the holoInfo keep ID 15.
					int mountID = itemID;
					if(itemID==15){//破盾器有法器一样的挂载位置
						mountID=26;
					}
					int key = bluePrint.getCarBodyInfo().getHoloKey(j);
					string strPos = bluePrint.getCarBodyInfo().getHolesStringData()[key][mountID];
					string[] temp = strPos.Split(',');
					tp = new Vector3(float.Parse(temp[8]),float.Parse(temp[9]),float.Parse(temp[10]));
					te = new Vector3(float.Parse(temp[11]),float.Parse(temp[12]),float.Parse(temp[13]));
					}

					gob_CarComponent.transform.localPosition=tp;
					gob_CarComponent.transform.localEulerAngles=te;
					// The placeholder is destroyed and the holder stored instead, so later
					// teardown and hiding reach the installed part.
					Destroy(hasPutItem[j]);
					hasPutItem[j]=gob;
					gob_CarComponent.name=path;
					CarComponents[j] =  WeaponFactory.producePlayerWeapon(player, itemIndex, itemID, itemType, gob_CarComponent.name, ref gob_CarComponent);
			}
			else{
				// Wheel pairs are mirrored as in createMovingItemById; both halves are added to
				// wheelsSelf.
				UnityEngine.Object PathPrefab = Resources.Load("lingjian/" + path, typeof(GameObject));
				GameObject gob = new GameObject ();
				Vector3 pos = bluePrint.getLocalPos(j);
				GameObject tem = (GameObject)Instantiate (PathPrefab);
				setColorByStage (ref tem, stage);
				GameObject tem2=mirrorGameObjectX(ref tem);
				tem.name = "1";
				tem2.name = "2";
				tem.transform.parent=gob.transform;
				tem2.transform.parent=gob.transform;
				gob.transform.parent=car.transform;
				gob.transform.localPosition=pos;
				gob.transform.localEulerAngles = new Vector3 (0, 0, 0);
				tem.transform.localPosition=Vector3.zero;
				tem2.transform.localPosition=new Vector3(-pos.x*2,0,0);
				gob.transform.localRotation=new Quaternion(0,0,0,0);
				tem.transform.localRotation=new Quaternion(0,0,0,0);
				tem2.transform.localRotation=new Quaternion(0,0,0,0);
				wheelsSelf.Add (tem);
				wheelsSelf.Add (tem2);
				gob.name = path;
				Destroy(hasPutItem[j]);
				hasPutItem[j]=gob;
				gob.name=path;
				CarComponents[j] = WeaponFactory.producePlayerWeapon(player, itemIndex, itemID, itemType, gob.name, ref gob);
				}



			//该位置已经装配了其他的零件
			holoInfo[j].setAlreadyPut(true);
			//零件的名字为其gameobject的名字
			holoInfo[j].setName(hasPutItem[j].name);
			holoInfo[j].setPos(hasPutItem[j].transform.localPosition);
			//零件的名字为其id
			holoInfo[j].setID(itemID);

		}
	}
	/// <summary>
	/// Destorys the current car.
	/// </summary>
	public static void destoryCurrentCar()
	{
		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// runs.
		for(int i=0;i<car.transform.childCount;i++){
			GameObject tem=car.transform.GetChild(i).gameObject;
			Destroy(tem);
		}
		// Needs the per-hole arrays sized for the current holoNum.
		for(int i=0; i<holoNum; i++)
		{
			Destroy(holo_ob[i]);
			Destroy(holo_ui[i]);
			Destroy(rePutItem[i]);
			Destroy(hasPutItem[i]);
		}

		for(int i=0; i<4; i++)
		{
			if(wheelsOnBody[i]!=null)
			{
				Destroy(wheelsOnBody[i]);
			}
		}
		// Clearing bodySelected stops setHoloOnScreen until a new body is built.
		holoNum = 0;
		bodySelected = false;
		car.transform.localRotation=new Quaternion(0,0,0,0);
	}
	/// <summary>
	/// 设置游戏物体的layer为 layerName 同时设置它所有的child
	/// </summary>
	/// <param name="gob">Gob.</param>
	/// <param name="name">Layer name.</param>
	public static void setItemLayer(ref GameObject gob, string name)
	{
		int layer = LayerMask.NameToLayer (name);
		gob.layer = layer;
		// GetComponentsInChildren includes gob itself and, by default, only active children, so
		// inactive children keep their layer.
		foreach(Transform childTransform in gob.transform.GetComponentsInChildren<Transform>())
		{
			childTransform.gameObject.layer = layer;
		}
	}
	/// <summary>
	/// 设置游戏物体的是否激活为 b 同时设置它所有的child
	/// </summary>
	/// <param name="gob">Gob.</param>
	/// <param name="b">类型</param>
	public static	void setItemActive(ref GameObject gob,bool b){
		// Sets the flag on gob and on each child that GetComponentsInChildren returns, logging
		// each one.
		gob.active=b;
		foreach(Transform childTransform in gob.transform.GetComponentsInChildren<Transform>())
		{
			Debug.Log("childTransform:"+childTransform);
			childTransform.gameObject.active=b;
		}
	}
	/// <summary>
	/// Adjusts the screen vector3.
	/// </summary>
	/// <param name="pos">Position.</param>
	public static void adjustScreenVector3(ref Vector3 pos)
	{
		// Scales a pixel position into 800x480 design space, e.g. (960,540) on 1920x1080 becomes
		// (400,240).
		pos.x = pos.x /Screen.width* 800;
		pos.y = pos.y / Screen.height * 480;
	}
	/// <summary>
	/// 物体基于X镜像对称
	/// </summary>
	/// <param name="gob">Gob.</param>
	public static GameObject mirrorGameObjectX(ref GameObject gob)
	{
		//克隆一个关于X轴镜像的复制
		Vector3 pos;
		pos.x=gob.transform.position.x;
		pos.y=gob.transform.position.y;
		pos.z=gob.transform.position.z;
		// The clone ends with local scale (-1,1,1), which flips it along X.
		Vector3 mirrorVector = new Vector3 (-1, 1, 1);
		return mirrorGameObject (ref gob, pos, mirrorVector);
	}
	/// <summary>
	/// 自定义镜像函数
	/// </summary>
	/// <returns>The game object.</returns>
	/// <param name="gob">Gob.</param>
	/// <param name="pos">Position.</param>
	/// <param name="type">缩放类型.</param>
	public static GameObject mirrorGameObject(ref GameObject gob, Vector3 pos, Vector3 type)
	{
		GameObject tem =(GameObject) Instantiate (gob);
		tem.transform.localScale= pos;
		tem.transform.localScale=type;
		// The clone gets the original's parent so both sit in the same local space.
		tem.transform.parent=gob.transform.parent;
		return tem;
	}
	/// <summary>
	/// 更新战斗属性数值 当新建小车图纸的时候 以及修理工坊
	/// </summary>
	public static void upDataBluePrintProperty()
	{
		Debug.Log ("upDataBluePrintProperty");
		// Totals are zeroed first, so an empty blueprint leaves every stat at 0; currentBluePrint
		// must already be set.
		currentBodyPower = 0;
		currentCarAtk=0;
		currentCarPower =0;
		currentCarHp = 0;

		if (currentBluePrint.isEmpty) {
			return;
		}
		PlayerItemData tem_BodyData = MyGameData.playerItemManager.playerBodyInfoList [currentBluePrint.getBodyItemID ()];
		int n = currentBluePrint.getHoleNum ();//槽eg  9
		int wheelHoleNum=currentBluePrint.getCarBodyInfo().getHoleNumOfWheel();
		int fittingHoleNum=currentBluePrint.getCarBodyInfo().getHoleNumOfFitting();
		int weaponHoleNum=currentBluePrint.getCarBodyInfo().getHoleNumOfWeapon();

		// The body adds HP to the car total and stores its power in currentBodyPower rather than
		// adding it to currentCarPower.
		currentCarHp += tem_BodyData.itemHP;
		currentBodyPower = tem_BodyData.power;

		// An item id of -1 marks an empty hole. Wheel holes come first, then fittings, then
		// weapons up to the total, e.g. 2 wheel and 3 fitting holes out of 8 give wheels 0–1,
		// fittings 2–4 and weapons 5–7.
		for (int j = 0; j <wheelHoleNum; j++) {
			if(	currentBluePrint.getItemID(j)==-1){
				//No wheel
				continue;
			}

			PlayerItemData temData = MyGameData.playerItemManager.playerWheelInfoList[currentBluePrint.getItemID(j)];
			if (temData != null) {
				currentCarHp += temData.itemHP;
				currentCarPower += temData.power;
			}
		}

		for (int k = wheelHoleNum; k < wheelHoleNum+fittingHoleNum; k++) {
			if(currentBluePrint.getItemID(k)==-1){
				//No fitting
				continue;
			}
			PlayerItemData temData = MyGameData.playerItemManager.playerFittingInfoList[currentBluePrint.getItemID(k)];
			if (temData != null) {
				currentCarHp += temData.itemHP;
				currentCarPower += temData.power;
			}
		}
		for (int l = wheelHoleNum+fittingHoleNum; l < n; l++) {
			if(currentBluePrint.getItemID(l)==-1){
			//No weapon
				continue;
			}
			//这里找的应该是武器的类别

			PlayerItemData temData = MyGameData.playerItemManager.playerWeaponInfoList[currentBluePrint.getItemID(l)];
			if (temData != null) {
				// Weapons add attack and power but no HP.
				currentCarAtk += temData.attack;
				currentCarPower += temData.power;
			}
		}
	}

	public void initMats(){
		mats=new Material[3][];
		mats [0] = new Material[1];
		// Each tier gets a new Material built from the loaded asset, so changes to it do not alter
		// the asset.
		mats [0][0] = new Material(Resources.Load ("che_1_a") as Material);
		mats [1] = new Material[1];
		mats [1][0]= new Material(Resources.Load ("che_1_b") as Material);
		mats [2] = new Material[1];
		mats [2][0] = new Material(Resources.Load ("che_1_c") as Material);
	}
	/// <summary>
	/// Sets the color by stage.
	/// </summary>
	/// <param name="gob">Gob.</param>
	/// <param name="stage">Stage.</param>
	public static void setColorByStage(ref GameObject gob, int stage)
	{
		// Integer division picks the tier: stages 0–4 give 0 (white), 5–9 give 1 (blue), 10–14
		// give 2 (black); any other tier keeps mats[0].
		int type=stage/5;
		string path = string.Empty;
		Material[] mat = mats[0];
		if(type == 0)
		{
			//白色
			mat = mats[0];
		}else if(type == 1)
		{
			//蓝色
			mat = mats[1];
		}else if(type == 2)
		{
			//黑色
			mat = mats[2];
		}
		// On a leaf object the renderer is replaced unless the object is named
		// peiJian_jiXieZhua_1_tieLian; that name check applies only to leaves.
		if(gob.transform.childCount == 0)
		{
			if(gob.renderer!=null)
			{
				if(gob.name=="peiJian_jiXieZhua_1_tieLian"){
					return;}
				gob.renderer.materials=mat;
			}
			return;
		}
		if(gob.renderer!=null)
		{
			gob.renderer.materials=mat;
		}
		// Recurses so every descendant with a renderer is tinted.
		for (int i = 0; i< gob.transform.childCount; i++)
		{
			GameObject childObject =gob.transform.GetChild(i).gameObject;
			setColorByStage(ref childObject, stage);

		}
	}
	/// <summary>
	/// Creats the new item model.
	/// </summary>
	/// <returns>The new item model.</returns>
	public static GameObject creatNewItemModel(int typeID, int stage)
	{
		// Returns an active, tinted instance of the part's prefab with no parent or position set;
		// the caller places and owns it.
		Debug.Log("id:"+typeID);
		string path = MyGameData.totalCompData [typeID] [1].ToString ();
		Debug.Log("path:"+path);
		Object obj = Resources.Load("lingjian/" + path, typeof(GameObject));
		GameObject itemModel = Instantiate(obj) as GameObject;
		itemModel.active = true;
		setColorByStage (ref itemModel, stage);
		return itemModel;
	}

}
