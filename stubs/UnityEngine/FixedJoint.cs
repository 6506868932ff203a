// Stand-in for UnityEngine's FixedJoint: a plain component, joins nothing.
namespace UnityEngine
{
	public class FixedJoint : Component
	{
	}
}
