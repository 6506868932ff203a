/*
 * Large wheel part that spins its two wheel meshes in step with the car's rigidbody motion.
 */
using UnityEngine;

public class DaLunTai : CarComponent {
	
	private GameObject luntai1;
	private GameObject luntai2;
	private GameObject luntai_kuang;
	private GameObject luntai_kuang2;
	private Vector3 lunTai1LocalPos;
	private Vector3 lunTai2LocalPos;
	private Vector3 lunTai1Pos;
	private Vector3 lunTai2Pos;
	private GameObject body;
	private Rigidbody carRigid;
	
	public DaLunTai(ref GameObject gob){
		gameObject = gob;
		// Takes the car from the root of the transform hierarchy, so car is available without
		// setCarGameObject.
		car=gameObject.transform.root.gameObject;
		lunTai1LocalPos =gameObject.transform.localPosition;
		lunTai2LocalPos = -gameObject.transform.localPosition;
		
		luntai1=gameObject.transform.Find("1/lunTai_daLunTai_1_a").gameObject;
		luntai2=gameObject.transform.Find("2/lunTai_daLunTai_1_a").gameObject;
		
		carRigid = car.rigidbody;
	}
	
	
	
	public override void control(){
		
		Vector3 velocity = car.GetComponent<Rigidbody>().velocity;
		
		float speed = velocity.magnitude;
		
		// Spin per call is the car's point velocity at the wheel projected on the car's forward
		// axis, divided by 50. For example, 10 units forward gives 0.2 and reversing gives a
		// negative spin.
		float speed1 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai1.transform.position),car.transform.forward)/50;
		float speed2 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai2.transform.position),car.transform.forward)/50;
		
		luntai1.transform.RotateAroundLocal (new Vector3(1,0,0), speed1);
		luntai2.transform.RotateAroundLocal (new Vector3(1,0,0), speed2);
	}
}
