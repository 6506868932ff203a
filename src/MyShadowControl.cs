using UnityEngine;

/// <summary>
/// The blob shadow under a car.
/// </summary>
public class MyShadowControl : MonoBehaviour
{
	public void setHide (bool hide)
	{
		gameObject.SetActiveRecursively(!hide);
	}
}
