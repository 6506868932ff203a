using UnityEngine;
using System.Collections;

/// <summary>
/// One in every battle scene: sets up the kept player car and one computer car, runs the GO
/// countdown, the match clock, the pause button, and ends the match as won or lost.
/// </summary>
public class BattleControlCenter : MonoBehaviour {

	public enum GameState {
		preGame,
		onGame,
		pasued,
		win,
		lose
	}

	public static GameState myGameState = GameState.preGame;
	/// <summary>
	/// Seconds since the battle began, not counting pauses.
	/// </summary>
	public static float totalTime = 0;
	public static bool isGameStarted = false;
	public static bool isPaused = false;
	/// <summary>
	/// The match clock's seconds left.
	/// </summary>
	public static float gameDaoJiShiTime = 0;
	public static float playerHp = 0;
	public static float playerTotalHp = 0;
	/// <summary>
	/// Every car of the battle, the player first.
	/// </summary>
	public static ArrayList allCars = new ArrayList();
	public static ArrayList ai_gameObjects = new ArrayList();
	/// <summary>
	/// Parent of the pieces of destroyed cars.
	/// </summary>
	public static GameObject pool = null;
	public static int nameCount = 0;
	public static bool wudiMethod = false;
	public static float gameEndTime = 0;

	public Transform pauseButton;
	public DialogPause dialogPause;

	private const float preGameTime = 4;
	private const float matchTime = 120;
	private bool endMusicPlayed = false;

	// The cars are ready in Awake, before the scene's other scripts read allCars in Start.
	void Awake () {
		myGameState = GameState.preGame;
		totalTime = 0;
		isGameStarted = false;
		isPaused = false;
		gameDaoJiShiTime = matchTime;
		gameEndTime = 0;
		allCars = new ArrayList();
		ai_gameObjects = new ArrayList();
		pool = new GameObject();
		pool.name = "pool";
		initPlayer();
		initEnemy();
	}

	void Start () {
		BattleCameraControlByFinger.followMethod = AssembleCenter.cameraType == 1;
		Camera.main.gameObject.AddComponent<PreBattleCamera>();
		UIEventListener.Get(pauseButton.gameObject).onClick = pauseGame;
		pauseButton.gameObject.AddComponent<UI_ButtonPress>();
		// The place's track, as UI_option picks it when music is turned back on.
		AudioType[] tracks = {AudioType.m_arena, AudioType.m_ship, AudioType.m_rome};
		int n = AssembleCenter.quickSceneNum;
		AudioController.instance.play(n > 0 && n < tracks.Length ? tracks[n] : AudioType.m_arena);
	}

	void FixedUpdate () {
		if (myGameState == GameState.pasued) {
			return;
		}
		totalTime += Time.fixedDeltaTime;
		if (myGameState == GameState.preGame && totalTime >= preGameTime) {
			myGameState = GameState.onGame;
			Camera.main.gameObject.GetComponent<PreBattleCamera>().enabled = false;
			// During the guide PreBattleCamera has already put it there.
			if (Camera.main.gameObject.GetComponent<BattleCameraControlByFinger>() == null) {
				Camera.main.gameObject.AddComponent<BattleCameraControlByFinger>();
			}
		} else if (myGameState == GameState.onGame) {
			gameDaoJiShiTime = Mathf.Max(gameDaoJiShiTime - Time.fixedDeltaTime, 0);
			// No computer car left wins; the clock running out loses. The player's own death is
			// set by its CarFightData.
			if (ai_gameObjects.Count == 0 || gameDaoJiShiTime <= 0) {
				myGameState = ai_gameObjects.Count == 0 ? GameState.win : GameState.lose;
				gameEndTime = totalTime;
			}
		}
		if (!endMusicPlayed && (myGameState == GameState.win || myGameState == GameState.lose)) {
			endMusicPlayed = true;
			AudioController.instance.play(myGameState == GameState.win ? AudioType.m_win : AudioType.m_lose);
		}
	}

	void pauseGame (GameObject button) {
		if (myGameState != GameState.onGame) {
			return;
		}
		myGameState = GameState.pasued;
		isPaused = true;
		dialogPause.gameObject.SetActiveRecursively(true);
		dialogPause.diban.gameObject.active = true;
		dialogPause.openScale();
	}

	/// <summary>
	/// Leaves the pause: back to play.
	/// </summary>
	public static void restartGame () {
		myGameState = GameState.onGame;
		isPaused = false;
	}

	/// <summary>
	/// The car built in the garage and kept across the load fights on layer player.
	/// </summary>
	void initPlayer () {
		GameObject player = AssembleCenter.player;
		player.transform.position = MyCarControler.initPos;
		// The garage held the car up without gravity.
		player.rigidbody.useGravity = true;
		AssembleCenter.setItemLayer(ref player, "player");
		CarFightData fightData = player.AddComponent<CarFightData>();
		fightData.setLayer(10);
		fightData.setTotalHp(AssembleCenter.currentCarHp);
		fightData.setHp(AssembleCenter.currentCarHp);
		playerTotalHp = AssembleCenter.currentCarHp;
		playerHp = playerTotalHp;
		player.AddComponent<MyCarControler>();
		addShadow(player);
		allCars.Add(player);
	}

	/// <summary>
	/// Builds "enemy/car/body" from a random body sample with one kind of wheel on the wheel
	/// holes and random weapons on the weapon holes, the parts placed as
	/// AssembleCenter.createCarBySavedInfo places them. Skill parts are left out: they answer
	/// only the player's button.
	/// </summary>
	void initEnemy () {
		GameObject enemy = new GameObject();
		enemy.name = "enemy";
		// Same mass as the player's car, as the pushes and collisions expect.
		enemy.AddComponent<Rigidbody>().mass = 5000;
		GameObject gobCarAudioController = (GameObject)Instantiate(Resources.Load("carAudioController"));
		gobCarAudioController.name = "carAudioController";
		gobCarAudioController.transform.parent = enemy.transform;
		GameObject car = new GameObject();
		car.name = "car";
		car.transform.parent = enemy.transform;
		car.transform.localPosition = new Vector3(0, 2, 0);

		CarBodyInfo bodyInfo = BluePrintControl.carBodyInfoSample[Random.Range(0, 5)];
		int stage = Random.Range(0, 5);
		GameObject body = (GameObject)Instantiate(Resources.Load("lingjian/" + MyGameData.totalCompData[bodyInfo.getBodyTtypeID()][1]));
		AssembleCenter.setColorByStage(ref body, stage);
		body.name = "body";
		body.transform.parent = car.transform;
		body.transform.localPosition = Vector3.zero;
		MeshCollider meshCollider = body.AddComponent<MeshCollider>();
		meshCollider.convex = true;

		int[] wheelTypeIDs = {5, 6, 28};
		int wheelTypeID = wheelTypeIDs[Random.Range(0, wheelTypeIDs.Length)];
		// Hp as upDataBluePrintProperty sums it: the body's and each wheel's.
		float hp = new PlayerItemData(0, bodyInfo.getBodyTtypeID(), stage).itemHP;
		CarComponent[] parts = new CarComponent[bodyInfo.getHoleNum()];
		for (int i = 0; i < parts.Length; i++) {
			int type = bodyInfo.getHoloType(i);
			if (type == 2) {
				continue;
			}
			int typeID = type == 1 ? wheelTypeID : Random.Range(12, 28);
			string path = MyGameData.totalCompData[typeID][1];
			Vector3 pos = bodyInfo.getLocalPos(i);
			GameObject gob = new GameObject();
			gob.name = path;
			gob.transform.parent = car.transform;
			gob.transform.localPosition = pos;
			GameObject part = (GameObject)Instantiate(Resources.Load("lingjian/" + path));
			AssembleCenter.setColorByStage(ref part, stage);
			if (type == 1) {
				GameObject mirror = AssembleCenter.mirrorGameObjectX(ref part);
				part.name = "1";
				mirror.name = "2";
				part.transform.parent = gob.transform;
				mirror.transform.parent = gob.transform;
				part.transform.localPosition = Vector3.zero;
				mirror.transform.localPosition = new Vector3(-pos.x * 2, 0, 0);
				parts[i] = WeaponFactory.produceAIWeapon(enemy, stage, typeID, type, path, ref gob);
				hp += new PlayerItemData(0, typeID, stage).itemHP;
			} else {
				gob.transform.localEulerAngles = bodyInfo.getLocalRotation(i);
				part.name = path;
				part.transform.parent = gob.transform;
				// Item 15 borrows the mount data of item 26, as in createCarBySavedInfo.
				string[] offset = bodyInfo.getHolesStringData()[bodyInfo.getHoloKey(i)][typeID == 15 ? 26 : typeID].Split(',');
				part.transform.localPosition = new Vector3(float.Parse(offset[8]), float.Parse(offset[9]), float.Parse(offset[10]));
				part.transform.localEulerAngles = new Vector3(float.Parse(offset[11]), float.Parse(offset[12]), float.Parse(offset[13]));
				parts[i] = WeaponFactory.produceAIWeapon(enemy, stage, typeID, type, path, ref part);
			}
		}
		AssembleCenter.setItemLayer(ref enemy, "enemy");
		// CarFightData finds the AIControler when it wakes, so that goes on first.
		enemy.AddComponent<AIControler>().carComponents = parts;
		CarFightData fightData = enemy.AddComponent<CarFightData>();
		fightData.setLayer(9);
		fightData.setTotalHp(hp);
		fightData.setHp(hp);
		addShadow(enemy);
		// Built at the origin, so every local pose above holds; then placed facing the player.
		enemy.transform.position = new Vector3(0, 1, 10);
		enemy.transform.eulerAngles = new Vector3(0, 180, 0);
		AssembleCenter.enemy = enemy;
		allCars.Add(enemy);
		ai_gameObjects.Add(enemy);
	}

	void addShadow (GameObject car) {
		GameObject shadow = (GameObject)Instantiate(Resources.Load("yingZi"));
		shadow.name = "shadow";
		shadow.transform.parent = car.transform;
		shadow.transform.localPosition = Vector3.zero;
		shadow.transform.localRotation = new Quaternion(0, 0, 0, 0);
	}
}
