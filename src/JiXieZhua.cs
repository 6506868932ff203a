/*
 * Grappling claw that, on a button press on the player car, fires a detached hook outward and
 * pulls it back within one duration. The chain mesh is stretched between claw and hook. While the
 * hook is out, the claw model is hidden.
 */
using UnityEngine;

public class JiXieZhua : CarComponent{
	private bool startWork = false;
	private float cd = 10.0f;
	private float duration = 1.0f;
	private float time = 0.0f;
	private GameObject teXiao;
	private ParticleSystem texiao_ps;
	private Vector3 carZhuaziPos = Vector3.zero;
	private Vector3 targetPos = Vector3.zero;

	private CarFightData carFightData;
	private GameObject tieLian;


	private GameObject model;
	private GameObject zhuazi;
	/// <summary>
	/// Range of the throw, 60 units along the hook's forward axis.
	/// </summary>
	private float distance = 60f;
	private zhuaZiControl zcl;
	private Collider originCollider;

	enum zhuaZiState{
		idle,
		go,
		back,
	}
	/// <summary>
	/// go covers the first half of duration and back covers the second half.
	/// </summary>
	private zhuaZiState zState;



	public JiXieZhua(ref GameObject gob){
		gameObject = gob;
		name = gob.name;
		
		model = gameObject.transform.FindChild("peiJian_jiXieZhua_1").gameObject;
		tieLian = gameObject.transform.FindChild("peiJian_jiXieZhua_1_tieLian").gameObject;
		tieLian.renderer.materials [0].mainTextureOffset = Vector3.zero;
		originCollider = gameObject.collider;
	}

	public override void control(){

		if(car.name!="player"){
			return;
		}

		if(carFightData==null){
			carFightData=car.GetComponent<CarFightData>();
		}

		// Consumes the shared button flag and marks catchPressedDown on the car's fight data.
		if (UI_battleButton.buttonIsPressed && startWork == false) {
			UI_battleButton.buttonIsPressed=false;
			carFightData.catchPressedDown=true;
			startWork = true;
			time = 0;
			zState = zhuaZiState.go;

			//实例化挂钩
			if(zhuazi == null){
				zhuazi = (GameObject)Object.Instantiate(Resources.Load("lingjian/peiJian_jiXieZhua_1_bullet"));
				zhuazi.tag = gameObject.tag;
				// The hook is placed with the claw's local pose under the claw's parent and then
				// detached, so it keeps that world pose and no longer follows the car.
				zhuazi.transform.parent = gameObject.transform.parent;
				zhuazi.transform.localPosition = gameObject.transform.localPosition;
				zhuazi.transform.localEulerAngles = gameObject.transform.localEulerAngles;
				zhuazi.transform.parent = null;
				carZhuaziPos = zhuazi.transform.position;
				targetPos =carZhuaziPos +zhuazi.transform.forward*distance;
				Debug.Log("JiXieZhua ------------------");
				
				
				
				zcl = zhuazi.AddComponent<zhuaZiControl>();
				model.gameObject.active = false;
			}
		}

		if (startWork == true) {
			moveZhuazi();
		}
	}

	void moveZhuazi () {
		Debug.Log ("time :" + time);
		time += Time.fixedDeltaTime;
		
		Vector3 difference = gameObject.transform.position - zhuazi.transform.position;
		// This local is the current claw-to-hook gap, taken before the hook moves this step. It is
		// separate from the 60-unit throw range.
		float distance = difference.magnitude;
		if (zcl.catchSth == true) {
			// On a catch during the outward half, time is mirrored. A catch at 0.2 becomes 0.8,
			// and with duration 1 the return then starts 60% of the way back.
			if(time<duration/2){
				time = duration-time;
			}
			zState=zhuaZiState.back;
		}else{
			if(time<duration/2){
				zState=zhuaZiState.go;
			}else{
				zState=zhuaZiState.back;
			}
		}

		Vector3 maxDistPos = carZhuaziPos + gameObject.transform.forward*5;
		if (zState == zhuaZiState.go) {
			// At time 0 the hook sits 5 units ahead of the start, and at time 0.5 it reaches
			// targetPos.
			zhuazi.transform.position = maxDistPos + time*(targetPos-maxDistPos)/(duration/2);
		}else if (zState==zhuaZiState.back){
			if(zcl.catchSth == true){
				targetPos = zcl.targetPos;
			}
			Vector3 cp = gameObject.transform.position;
			// The return ends at the claw's current position, so the hook follows the moving car.
			// After a catch it starts from the caught point reported by zhuaZiControl.
			zhuazi.transform.position = targetPos + (time-duration/2)*(cp-targetPos)/(duration/2);
		}

		if (zState == zhuaZiState.go||zState==zhuaZiState.back) {
			// The chain's x scale is the gap divided by 0.91, never below 1, and its right axis
			// points from the hook toward the claw.
			tieLian.transform.localScale = new Vector3(Mathf.Max(distance/0.91f,1),1,1);
			Vector3 newForward = difference.normalized;
			tieLian.transform.right = Vector3.Slerp(tieLian.transform.right,newForward,1f);
			newForward.y += 90;
		}
		
		// Once time passes duration, the hook is destroyed, the claw model is shown again, and the
		// next press is accepted.
		if (time>duration) {
			zState=zhuaZiState.idle;
			model.gameObject.active=false;
			time = duration;
			startWork=false;

			Object.Destroy(zhuazi);
			zhuazi=null;
			model.gameObject.active=true;
		}
	}
}
