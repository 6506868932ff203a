using UnityEngine;

public class LoadControl : MonoBehaviour {
	public enum LoadSceneState {
		idle,
		start2Main,
		main2Game,
		gameBack2Main
	}
	
	
	/// <summary>
	/// Shared across all instances; nothing shown here assigns it.
	/// </summary>
	public static LoadSceneState currentLoadState;
	
	/// <summary>
	/// No state is handled yet, so every call currently has no effect.
	/// </summary>
	public static void LoadScene (LoadSceneState state) {
		if (state == LoadSceneState.start2Main) {

		}

	}

	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {

	}
}
