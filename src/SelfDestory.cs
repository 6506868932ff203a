using UnityEngine;

/// <summary>
/// Destroys its object a lifetime after it starts: bullets that hit nothing and finished effects.
/// </summary>
public class SelfDestory : MonoBehaviour
{
	private float selfDestoryTime = 3.0f;

	public void setSelfDestoryTime (float time)
	{
		selfDestoryTime = time;
	}

	void Start ()
	{
		Destroy(gameObject, selfDestoryTime);
	}
}
