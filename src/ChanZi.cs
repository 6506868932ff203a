/*
 * Shovel part that, on a battle button press on the player car, swings its inner blade down and
 * back through a four-state cycle.
 */
using UnityEngine;

public class ChanZi : CarComponent {
	private int state;
	private bool startWork;
	private float cd=3.0f;
	private float time=3.0f;
	private float euler;
	private GameObject xiaoChanZi;

	private MyCarControler myCarControler;

	public ChanZi(ref GameObject gob){
		Debug.Log("ChanZi ------------------");
		gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
		// The blade child must exist, or .gameObject fails in the constructor.
		xiaoChanZi = gameObject.transform.FindChild("peiJian_chanZi_1_part2").gameObject;
		state = 1;
	}

	public override void control(){


		if(car.name!="player"){
			return;
		}
		if(myCarControler==null){
			myCarControler=car.GetComponent<MyCarControler>();
		}

		// Clears the shared button flag so the press is consumed, but only while no swing is
		// running.
		if (UI_battleButton.buttonIsPressed&&!startWork) {
			UI_battleButton.buttonIsPressed=false;
			if(myCarControler!=null){
				Debug.Log("chanzi");
				startWork=true;
				time=0;
			}
		}
		if (startWork) {
			tanShe ();
		}
	}



	public void tanShe(){
		// This is the quaternion x component, so the -π/6 threshold (about -0.524) is compared
		// against that component.
		float euler = xiaoChanZi.transform.localRotation.x;


		// States 1 and 3 each take one call and only advance. State 2 rotates down at 300 per
		// second of fixed step until past the threshold, and state 4 rotates back at 200 until the
		// x component is above 0.
		if (state == 1) {
			state=2;
		}
		else if (state == 2) {
			xiaoChanZi.transform.Rotate(Vector3.left*Time.fixedDeltaTime*300);
			if(euler < - System.Math.PI/6.0){
				state=3;
			}
		} else if (state == 3) {
			state=4;
		} else if (state == 4) {
			xiaoChanZi.transform.Rotate(Vector3.right*Time.fixedDeltaTime*200);
			if(euler>0){
				state=1;
				startWork=false;
			}
		}
		Debug.Log ("chanzi()----!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
	}
}
