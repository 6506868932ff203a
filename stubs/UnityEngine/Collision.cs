// Stand-in for UnityEngine's Collision and ContactPoint, as the stand-in physics reports a touch.
namespace UnityEngine
{
	public class Collision
	{
		// The other collider; contacts holds one point.
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}
}
