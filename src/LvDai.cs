/*
 * Track part that scrolls each track's texture horizontally in proportion to the car's forward
 * motion at that track.
 */
using UnityEngine;

public class LvDai : CarComponent {
	
	private GameObject lvDai1;
	private GameObject lvDai2;

	public LvDai(ref GameObject gob){
		Debug.Log("LvDai ------------------");
		gameObject = gob;
		name = gob.name;
		// The car is taken from the transform root, as in the wheel parts.
		car=gameObject.transform.root.gameObject;
		lvDai1=gameObject.transform.Find("1/lunTai_lvDai_1_b").gameObject;
		lvDai2=gameObject.transform.Find("2/lunTai_lvDai_1_b").gameObject;

		if (gameObject == null) {
			Debug.Log("LvDai == null");
		}
		if (lvDai1 == null) {
			Debug.Log("LvDai1 == null");		
		}
		if (lvDai2 == null) {
			Debug.Log("LvDai2 == null");		
		}
	}
	
	
	
	public override void control(){
		if (gameObject == null) {
			Debug.Log ("luntai == null");
		}

		float rotatePara = 0.5f;
		float rotatePara2 = 0.5f;
		float time1 = Time.time * rotatePara;
		float time2 = Time.time * rotatePara2;

		float scrollSpeed = 0.05f;

		Vector3 velocity = car.GetComponent<Rigidbody>().velocity;
		float speed = velocity.magnitude;
		// The scroll rate is the point velocity along the car's forward axis divided by 50, as
		// with the wheels.
		float speed1 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(lvDai1.transform.position),car.transform.forward)/50;
		float speed2 = Vector3.Dot(car.GetComponent<Rigidbody>().GetPointVelocity(lvDai2.transform.position),car.transform.forward)/50;

		if (lvDai1 != null) {
			Vector2 offset = lvDai1.renderer.materials [0].mainTextureOffset;
			// The offset moves against the speed, scaled by frame time.
			offset.x -= speed1 * Time.deltaTime;
			// Wraps the offset into roughly 0.004 to 0.07 in steps of 0.066. For example, 0.002
			// becomes 0.068 and 0.08 becomes 0.014, so the texture repeats one 0.066 tile.
			while (offset.x < 0.004f) {
				offset.x += 0.066f;
			}
			while (offset.x > 0.07) {
				offset.x -= 0.066f;
			}
			
			lvDai1.renderer.materials [0].mainTextureOffset = offset;
			
		}
		if(lvDai2!=null){
			Vector2 offset = lvDai2.renderer.materials [0].mainTextureOffset;
			offset.x -= speed2 * Time.deltaTime;
			while (offset.x < 0.004f) {
				offset.x += 0.066f;
			}
			while (offset.x > 0.07) {
				offset.x -= 0.066f;
			}
			lvDai2.renderer.materials [0].mainTextureOffset = offset;
		}

	}
}
