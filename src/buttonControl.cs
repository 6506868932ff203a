/*
 * Drives test controls from the keyboard. Key-down and key-up events set or clear one flag per
 * key, so a movement continues while its key is held. W pushes the rigidbody of the object named
 * player, found once in Start, while S, A, D, Q and E move or turn this component's own transform;
 * Space fires a projectile on the press frame.
 */
using UnityEngine;

public class buttonControl : MonoBehaviour {
	
	/// <summary>
	/// Each flag is true from its key's down frame to its up frame; up checks run after down checks
	/// within the same Update.
	/// </summary>
	private bool isWDown = false;
	private bool isSDown = false;
	private bool isADown = false;
	private bool isDDown = false;
	private bool isQDown = false;
	private bool isEDown = false;
	private GameObject tank;
	private float translateSpeed = 10f;
	private float rotationSpeed = 50f;
	
	
	/// <summary>
	/// Translate uses this transform's local axes by default, so these are local directions.
	/// </summary>
	private  Vector3 upVector = new Vector3(0 , 0 ,1);
	private  Vector3 downVector = new Vector3(0, 0, -1);
	private  Vector3 leftVector = new Vector3(-1, 0, 0);
	private  Vector3 rightVector = new Vector3(1, 0, 0);
	
	// Use this for initialization
	void Start () {
		// GameObject.Find returns null when no active object is named player, and W and Space then
		// throw on tank.
		tank = GameObject.Find("player");	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.W))
		{
			Debug.Log("请求触发W键");
			isWDown = true;
		}
		
		if(Input.GetKeyDown(KeyCode.S))
		{
			Debug.Log("请求触发S键");
			isSDown = true;
		}
		
		if(Input.GetKeyDown(KeyCode.A))
		{
			Debug.Log("请求触发A键");
			isADown = true;
		}
		
		if(Input.GetKeyDown(KeyCode.D))
		{
			Debug.Log("请求触发D键");
			isDDown = true;
		}
		
		
		
		
		
		
		//时使用的空格键进行开火
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Debug.Log("请求触发了空格键");
			// Fires once per press, on the down frame only, not repeatedly while Space is held.
			fire();
		}
		
		
		
		
		
		if(Input.GetKeyUp(KeyCode.W))
		{
			Debug.Log("请求抬起了W键");
			isWDown = false;
		}
		
		if(Input.GetKeyUp(KeyCode.S))
		{
			Debug.Log("请求抬起了S键");
			isSDown = false;
		}
		
		if(Input.GetKeyUp(KeyCode.A))
		{
			Debug.Log("请求抬起了A键");
			isADown = false;
		}
		
		if(Input.GetKeyUp(KeyCode.D))
		{
			Debug.Log("请求抬起了D键");
			isDDown = false;
		}
		
		if(Input.GetKeyUp(KeyCode.Space))
		{
			Debug.Log("请求抬起了空格键");
		}
		
		
		
		
		
		
		if(Input.GetKeyDown(KeyCode.Q))
		{
			Debug.Log("请求触发Q键");
			isQDown = true;
		}
		
		if(Input.GetKeyDown(KeyCode.E))
		{
			Debug.Log("请求触发E键");
			isEDown = true;
		}
		
		
		if(Input.GetKeyUp(KeyCode.Q))
		{
			Debug.Log("请求触发Q键");
			isQDown = false;
		}
		
		if(Input.GetKeyUp(KeyCode.E))
		{
			Debug.Log("请求触发E键");
			isEDown = false;
		}
		
		
		if(isWDown)
		{
			// Force is applied from Update, so it is scaled by deltaTime/fixedDeltaTime: with 0.04
			// s frames and a 0.02 s physics step, one call adds 10000 along the tank's forward.
			tank.rigidbody.AddForce(tank.transform.forward * 5000 * Time.deltaTime / Time.fixedDeltaTime);
			
		}
		
		// S, A and D move at translateSpeed, 10 units per second; at 0.02 s per frame that is 0.2
		// units.
		if(isSDown)
			this.transform.Translate(downVector * Time.deltaTime * translateSpeed);
		
		if(isADown)
			this.transform.Translate(leftVector * Time.deltaTime * translateSpeed);
		
		if(isDDown)
			this.transform.Translate(rightVector * Time.deltaTime * translateSpeed);
		
		// Q and E yaw at rotationSpeed, 50 degrees per second, in opposite directions around up.
		if(isQDown)
			this.transform.Rotate(-Vector3.up * Time.deltaTime * rotationSpeed);
		
		if(isEDown)
			this.transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);
		
	}
	
	
	
	
	
	
	
	
	
	//调整方向
	private void adjusetDirection(){
		float z = tank.transform.rigidbody.velocity.z;
		float x = tank.transform.rigidbody.velocity.x;
		
	}
	
	
	
	
	
	
	
	
	
	/*  发射导弹函数
	 * 导弹函数的方向依赖当前坦克转向的方向
	 * 
	 */
	private void fire()
	{
		GameObject rock = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		rock.name = "rock";
		rock.AddComponent<Rigidbody>();
		rock.renderer.material.color =  Color.red;
		rock.transform.localScale = new Vector3(1f , 1f , 1f);
		// The spawn point is 3 units above the tank and 1 unit along world z, not along the tank's
		// facing.
		rock.transform.position = new Vector3(tank.transform.position.x,
												tank.transform.position.y + 3,
												tank.transform.position.z + 1);
		
		// The sphere starts at 50 units per second along the tank's forward and gets an extra push
		// of 500; gravity is turned off so it does not drop.
		rock.transform.rigidbody.velocity = tank.transform.forward  * 50;
		rock.rigidbody.AddForce(tank.transform.forward * 500);
		rock.transform.rigidbody.useGravity = false;
	}
}
