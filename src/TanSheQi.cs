/*
 * Catapult part that, on a button press on the player car, flags the car controller and rocks the
 * whole part down and back through a four-state cycle.
 */
using UnityEngine;

public class TanSheQi : CarComponent {
	private int state;
	private bool startWork;
	private float cd=3.0f;
	private float time=3.0f;
	private float euler;

	private MyCarControler myCarControler;

	public TanSheQi(ref GameObject gob){
		Debug.Log("TanSheQi ------------------");
		state = 1;
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
	}
	
	public override void control(){

		if(car.name!="player"){
			return;
		}
		if(myCarControler==null){
			myCarControler=car.GetComponent<MyCarControler>();
		}

		if (UI_battleButton.buttonIsPressed&&!startWork) {
			UI_battleButton.buttonIsPressed=false;
			// The press is consumed even when the car has no MyCarControler, but the launch starts
			// only when one is found.
			if(myCarControler!=null){
				myCarControler.isTanSheQiWork=true;
				Debug.Log("TuiJinQi_control");
				startWork=true;
				time = 0;
			}
		}
		if (startWork) {
			tanShe ();
		}
	}
	
	
	
	public void tanShe(){
		// This is the quaternion x component of the part's own rotation, compared against -π/6
		// (about -0.524).
		float euler = gameObject.transform.localRotation.x;
		// Same four-state cycle as the shovel, but it rotates the part itself, downward at 500 and
		// back at 200 per second of fixed step.
		if (state == 1) {
			state=2;
		}
		else if (state == 2) {
			gameObject.transform.Rotate(Vector3.left*Time.fixedDeltaTime*500);
			if(euler < - System.Math.PI/6.0){
				state=3;
			}
		} else if (state == 3) {
			state=4;
		} else if (state == 4) {
			gameObject.transform.Rotate(Vector3.right*Time.fixedDeltaTime*200);
			if(euler>0){
				state=1;
				startWork=false;
			}
		}
		Debug.Log ("tanShe()----!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
	}
}
