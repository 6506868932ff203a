using UnityEngine;

/// <summary>
/// On the claw's hook: CarFightData marks here what the hook caught and where, and JiXieZhua
/// pulls the hook back from targetPos.
/// </summary>
public class zhuaZiControl : MonoBehaviour
{
	public bool catchSth = false;
	public Vector3 targetPos = Vector3.zero;
	public Transform enemy = null;

	void Awake ()
	{
		// Only the player's claw shoots a hook; on its layer the player's own car does not catch it.
		gameObject.layer = LayerMask.NameToLayer ("player");
		gameObject.collider.isTrigger = true;
	}
}
