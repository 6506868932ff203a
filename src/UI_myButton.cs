using UnityEngine;

/// <summary>
/// Base of the battle's buttons: scales the pressed button as UI_ButtonPress does.
/// </summary>
public class UI_myButton : MonoBehaviour {

	public void TypeChooseIconScale(Transform trMove, float duration, Vector3 scale){
		TweenScale.Begin(trMove.gameObject, duration, scale);
	}
}
