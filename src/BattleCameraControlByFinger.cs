/*
 * Places the battle camera around the player every LateUpdate, either orbiting at a fixed world
 * height or trailing behind the player's facing. Start snaps the camera behind the player,
 * measures the orbit radius into the static distance and parents the camera to the player.
 * LateUpdate skips frames while the battle is won, lost or paused, spends the first active frame
 * only raising BattleControlCenter.isGameStarted, and otherwise picks its mode from the static
 * followMethod flag. The orbit angle camera_r and distance are static, so any class can steer the
 * orbit.
 */
using UnityEngine;

public class BattleCameraControlByFinger : MonoBehaviour {
	private float init_distance = 10f;
	public static Vector2 first = Vector2.zero;
	public static Vector2 second = Vector2.zero;
	public static float horizontalSpeed = 0.8f;
	public static float verticalSpeed = 0f;
	public static bool rotatingCamera = false;
	public static Vector3 offSet = Vector3.zero;
	/// <summary>
	/// Orbit angle in radians for LateUpdate's Sin and Cos; at 0 the camera sits on the player's
	/// minus-z side.
	/// </summary>
	public static float camera_r = 0;
	public static float cameraTeXiaoTime = 0;
	
	/// <summary>
	/// When true, LateUpdate trails the player's facing instead of using the camera_r orbit.
	/// </summary>
	public static bool followMethod = false;
	
	void Start(){
		camera_r = 0;cameraTeXiaoTime = 0;
		cameraTeXiaoTime = 0;
		y_rotation = 0;
		upDown_rotation = 0;
		posY = 6;
		Debug.Log("distance: "+distance_1);
		init_rotation = transform.rotation.eulerAngles;
		rotation = init_rotation;
		player = AssembleCenter.player;
		enemy = AssembleCenter.enemy;
		rigidBody = gameObject.GetComponent<Rigidbody>();
		mainCamera = gameObject;
		
		Vector3 pos;
		pos = new Vector3();
		// The y component is forced to 10, so for a level player the camera starts 8.3 units
		// behind and 10 above.
		Vector3 xdf = -player.transform.forward*8.3f;
		xdf.y = 10;
		pos = player.transform.position + xdf;
		transform.position = pos;
			
		offSet = player.transform.position - mainCamera.transform.position;
		distance = offSet.magnitude;
		// For a level player the offset length is sqrt(8.3² + 10²) ≈ 13.0, so the orbit radius
		// becomes about 12.0.
		distance -= 1;
		vertical_axis = -Vector3.right;
	
	
		
		mainCamera.transform.parent = AssembleCenter.player.transform;
		second = Vector3.zero;
		first = Vector3.zero;
	}
	
	public static float y_rotation;
	public static float upDown_rotation;
	private bool isBlocked;
	private Vector3 v = Vector3.zero;
	private float posY ;

	private bool moving = true;
	void LateUpdate () {
		if(BattleControlCenter.myGameState == BattleControlCenter.GameState.win || BattleControlCenter.myGameState == BattleControlCenter.GameState.lose){
			return;
		}
		if(BattleControlCenter.isPaused ){
			return;
		}
		// The first unpaused frame only sets the shared started flag, which GroundEffect reads to
		// stop its animation; the camera moves from the next frame.
		if(!BattleControlCenter.isGameStarted){
			BattleControlCenter.isGameStarted = true;
			return ;
		}
		if(followMethod){
			cameraFollowCar();
			return;
		}
		// Point on a circle of radius distance around the player: camera_r = 0 gives x = player.x
		// and z = player.z - distance.
		float x = player.transform.position.x + distance * Mathf.Sin(camera_r);
		float z = player.transform.position.z - distance *Mathf.Cos(camera_r);
		
		
		// Slerp with t = 1 returns the target, so the camera snaps there each frame; the height is
		// world 10.9, not relative to the player.
		mainCamera.transform.position = Vector3.Slerp(mainCamera.transform.position,new Vector3(x,10.9f,z),1);
	
		first = second;
		Vector3 dirtt = player.transform.position - mainCamera.transform.position ;
		// Aiming 5 units above the player tilts the view upward; with t = 1 the forward is set to
		// this direction at once.
		Vector3 dirt2 = new Vector3(dirtt.x,dirtt.y+5,dirtt.z);
		mainCamera.transform.forward = Vector3.Slerp(mainCamera.transform.forward,dirt2.normalized,1);
	
	}
	Vector3 cameraShouldBePos;
	private void cameraFollowCar(){
		/*
		 * p1 跟随主角移动.
		 */
		Vector3 xdf = -player.transform.forward*8.3f*1.5f;
		// Trails 1.5 times the start offset, 12.45 units behind the player's facing, at the
		// player's height plus 10.
		xdf.y = 10;
		cameraShouldBePos = player.transform.position + xdf;
		mainCamera.transform.position = Vector3.Slerp(mainCamera.transform.position,cameraShouldBePos,1);
		
		/*
		 * p2 看向主角.
		 */
		Vector3 dir = player.transform.position - mainCamera.transform.position ;
		// Same upward aim as the orbit mode, so switching followMethod keeps the view angle
		// consistent.
		Vector3 dir2 = new Vector3(dir.x,dir.y+5,dir.z);
		mainCamera.transform.forward = Vector3.Slerp(mainCamera.transform.forward,dir2.normalized,1);
	}
	
	
	
	private void moveUp(){
	}
	
	private void moveDown(){
	}
	
	private void countFlag(){
		isOnupDownMoving = false;
	}
	
	private bool beStopMoveUpDown(){
		if(checkBackRayLong() && !checkBackRayShort()){
			return true;
		}
		return false;
	}
	
	
	//长的那只射线碰撞到障碍物,短的那只没有碰到障碍物.
	private bool checkBackRayLong(){
		float length = 3;
		Ray ray = new Ray(transform.position,-v*length);
		Debug.DrawLine(ray.origin,ray.origin -v*length,Color.red);
		return Physics.Raycast(ray ,length);
	}
	
	private bool checkBackRayShort(){
		float length = 2;
		Ray ray = new Ray(transform.position,-v*length);
		Debug.DrawLine(ray.origin,ray.origin -v*length,Color.blue);
		return Physics.Raycast(ray ,length);
	}
	
	
	
	private static GameObject player;
	private GameObject enemy;
	private Vector3 init_rotation;
	private Vector3 rotation;
	private float distance_1;
	private float distance_2 ;
	private Vector3 direction;
	private Vector3 init_direction;
	
	
	
	private bool isOnupDownMoving = false;
	private float startUpDownRoation = 0;
	
	
	
	private static Rigidbody rigidBody;
	private static Vector3 vertical_axis;
	private static GameObject mainCamera;
	/// <summary>
	/// Orbit radius set in Start and read every orbit frame; being static, it can be changed from
	/// outside.
	/// </summary>
	public static float distance = 0;
	private Vector3 dir;
}
