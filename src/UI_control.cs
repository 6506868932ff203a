using UnityEngine; 

/// <summary>
/// Static helpers for hiding UI by moving it off-screen.
/// </summary>
public class UI_control : MonoBehaviour { 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void hideUI(ref Transform ui_tr){
		Vector3 original = ui_tr.localPosition; 
		// Hides by moving 10000 units up instead of deactivating, so components keep running.
		ui_tr.localPosition = new Vector3(original.x, original.y+10000, original.z);
	}

	/// <summary>
	/// Must pair with hideUI; calling it twice moves the object 20000 units down.
	/// </summary>
	public static void showUIfromHide(ref Transform ui_tr){ 
		Vector3 original = ui_tr.localPosition; 
		ui_tr.localPosition = new Vector3(original.x, original.y-10000, original.z);
	}
}
