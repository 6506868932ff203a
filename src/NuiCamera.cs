using UnityEngine;

/// <summary>
/// Stretches the UI container to match the screen aspect.
/// </summary>
public class NuiCamera : MonoBehaviour {
	Transform trContainer1;
	Transform trContainer2;
	public static Camera camera;
	
	public static float ratio;
	
	void Awake () {
		camera = gameObject.GetComponent<Camera>();
		trContainer1 = GameObject.Find("UI Root/Container").transform;
	}

	// Use this for initialization
	void Start () {
		setRatio ();
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame so a change of resolution or orientation is picked up.
		setRatio ();
	}
	
	/// <summary>
	/// Sets the ratio num simple.
	/// set the ratio of screen style
	/// </summary>
	public static void setRatioNum () {
		// 5:3 is the reference aspect, so a 16:9 screen gives ratio 1.7778/1.6667 ≈ 1.067.
		float widthRatio = 5.0f/3;
		float screenSize = (float)Screen.width / (float)Screen.height;
		ratio = screenSize / widthRatio;
		
	}
	
	public void setRatio () {
		if (trContainer1 != null) {
			float widthRatio = 5.0f/3;
			float screenSize = (float)Screen.width / (float)Screen.height;
			ratio = screenSize / widthRatio;
			
			// Only the x axis is stretched, so height stays fixed and width follows the aspect.
			trContainer1.localScale = new Vector3(ratio, 1, 1);
		}
	}
}
