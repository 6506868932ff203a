using UnityEngine;

public class Enemy_parameter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject enemy = GameObject.Find("enemy");
		
		Vector3 center =  enemy.rigidbody.centerOfMass;
		// centerOfMass is in local space: this lowers it 3 and moves it 3 along local z, once at
		// start.
		center.y -=3;
		center.z +=3;
		
		print("centerOfMass: " +center);
		enemy.rigidbody.centerOfMass  = center;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
