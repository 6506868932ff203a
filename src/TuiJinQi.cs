/*
 * Thruster part that, on a button press on the player car, pushes the car forward in a short burst
 * and then holds it in a slow-down state until a 3-second countdown ends.
 */
using UnityEngine;

public class TuiJinQi : CarComponent {
	private bool startWork;
	private float cd=3.0f;
	private float time=3.0f;

	private MyCarControler myCarControler;

	public TuiJinQi(ref GameObject gob){
		Debug.Log("TuiJinQi ------------------");
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
	}
	
	public override void control () {
		
		if(car.name!="player"){
			return;
		}
		if(myCarControler==null){
			myCarControler=car.GetComponent<MyCarControler>();
		}
		
		if (UI_battleButton.buttonIsPressed&&!startWork) {
			UI_battleButton.buttonIsPressed=false;
			if(myCarControler!=null){
				myCarControler.setCarState (MyCarControler.CarState.rocket);
				Debug.Log("TuiJinQi_control");
				startWork=true;
				// The countdown starts at cd, 3.0, and no new press is accepted until it reaches
				// 0.
				time = cd;
			}
		}

		if (startWork) {
			time-=Time.fixedDeltaTime;
			// The burst lasts while time is at least 2.7, so about the first 0.3 seconds. With a
			// 0.02 step, the first call has time 2.98 and a force of 5e6 × 0.28 = 1.4e6, shrinking
			// toward 0.
			if(time>=2.7f){
				Debug.Log("time:"+time);
				acc(5e+6f*(time-2.7f));
			}else{
				// For the rest of the countdown, the slowDown state is set again on every call.
				myCarControler.setCarState (MyCarControler.CarState.slowDown);
			}
			if(time <= 0){
				startWork=false;
			}
		}
	}

	void acc(float force){

		Vector3 dir = car.transform.forward;
		// Zeroing y keeps the push horizontal. If forward points straight up or down, the
		// normalized vector is zero and no force is added.
		dir.y=0;
		dir=dir.normalized;
		Debug.Log("dir: "+dir);
		Vector3 direction = dir*force;
		car.rigidbody.AddForce (direction);
	}
}
