using UnityEngine;

/// <summary>
/// Has no visible effect.
/// </summary>
public class MyOwn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Integer Range excludes the upper bound, so this is always 0.
		int i = Random.Range(0,1); 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
