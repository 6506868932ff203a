using UnityEngine;

/// <summary>
/// Holds no state and reacts to no events.
/// </summary>
public class UI_chooseItem : MonoBehaviour {
	/// <summary>
	/// Empty component with no behaviour yet.
	/// </summary>
	public UI_chooseItem() {
	}


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
