/*
 * Small-wheel part that spins four wheel meshes, two under child "1" and two under child "2", in
 * step with the car's motion.
 */
using UnityEngine;

public class XiaoLunTai : CarComponent {
	
	private GameObject luntai1;
	private GameObject luntai2;
	private GameObject luntai3;
	private GameObject luntai4;
	private GameObject luntai_kuang;
	private GameObject luntai_kuang2;
	
	
	/// <summary>
	/// Unlike the large wheel, this constructor does not set car, so setCarGameObject or
	/// setMotherCar must run before control.
	/// </summary>
	public XiaoLunTai(ref GameObject gob){
		Debug.Log("XiaoLunTai ------------------");
		gameObject = gob;
		name = gob.name;
		luntai1=gameObject.transform.Find("1/lunTai_xiaoLunTai_1_lunTai_1").gameObject;
		luntai2=gameObject.transform.Find("1/lunTai_xiaoLunTai_1_lunTai_2").gameObject;
		luntai3=gameObject.transform.Find("2/lunTai_xiaoLunTai_1_lunTai_1").gameObject;
		luntai4=gameObject.transform.Find("2/lunTai_xiaoLunTai_1_lunTai_2").gameObject;
	}
	
	
	
	public override void control(){
		Vector3 velocity = car.GetComponent<Rigidbody>().velocity;
		float speed = velocity.magnitude;
		// Each wheel spins by its own point velocity along the car's forward axis divided by 50.
		// During a turn the wheels under "1" and "2" can spin at different rates.
		float speed1 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai1.transform.position),car.transform.forward)/50;
		float speed2 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai2.transform.position),car.transform.forward)/50;
		float speed3 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai3.transform.position),car.transform.forward)/50;
		float speed4 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(luntai4.transform.position),car.transform.forward)/50;
		
		luntai1.transform.RotateAroundLocal (new Vector3(1,0,0), speed1);
		luntai2.transform.RotateAroundLocal (new Vector3(1,0,0), speed2);
		luntai3.transform.RotateAroundLocal (new Vector3(1,0,0), speed3);
		luntai4.transform.RotateAroundLocal (new Vector3(1,0,0), speed4);
	}
}
