using UnityEngine;

/// <summary>
/// Drives a computer car each physics step: held by a claw it follows the hook, otherwise,
/// unless dizzy or just pushed, it turns toward the player and drives on; its parts work as
/// the player's do.
/// </summary>
public class AIControler : MonoBehaviour
{
	public bool dizzy = false;
	public bool beCatch = false;
	public bool beenPushed = false;
	public Transform catcherPos = null;
	public Vector3 catchOffSet = Vector3.zero;

	/// <summary>
	/// The car's own parts, one per hole, null where the hole is empty.
	/// </summary>
	public CarComponent[] carComponents = new CarComponent[0];

	private float driveSpeed = 15;

	void FixedUpdate ()
	{
		if (BattleControlCenter.myGameState != BattleControlCenter.GameState.onGame) {
			return;
		}
		// The hook is destroyed before the catch runs out; till then the car stays where it was let go.
		if (beCatch && catcherPos != null) {
			transform.position = catcherPos.position + catchOffSet;
			rigidbody.velocity = Vector3.zero;
		} else if (!dizzy && !beenPushed && !beCatch) {
			driveToPlayer ();
		}
		foreach (CarComponent cc in carComponents) {
			if (cc != null) {
				cc.control ();
			}
		}
	}

	void driveToPlayer ()
	{
		Vector3 dir = AssembleCenter.player.transform.position - transform.position;
		dir.y = 0;
		Vector3 forward = transform.forward;
		forward.y = 0;
		float delta = Vector3.Angle (forward, dir);
		if (Vector3.Cross (forward, dir).y < 0) {
			delta = -delta;
		}
		// The same yaw rate as the player's car gets for the same error.
		rigidbody.angularVelocity = Vector3.up * Time.fixedDeltaTime * delta * 2;
		Vector3 velocity = forward.normalized * driveSpeed;
		velocity.y = rigidbody.velocity.y;
		rigidbody.velocity = Vector3.Lerp (rigidbody.velocity, velocity, 0.1f);
	}
}
