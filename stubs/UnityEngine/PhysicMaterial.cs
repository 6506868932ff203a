// Stand-in for UnityEngine's PhysicMaterial and PhysicMaterialCombine: kept values only, the stand-in physics has no friction or bounce.
namespace UnityEngine
{
	public enum PhysicMaterialCombine { Average, Maximum }

	public class PhysicMaterial
	{
		public float bounciness, staticFriction, dynamicFriction, staticFriction2, dynamicFriction2;
		public PhysicMaterialCombine bounceCombine, frictionCombine;
		public Vector3 frictionDirection2;
	}
}
