// Stand-in for UnityEngine's Camera (Unity 4 API as the game's scripts call it): a perspective camera over the whole screen, nothing drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float fieldOfView = 60;

		// The enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.all)
				{
					if (!go.activeInHierarchy || go.tag != "MainCamera")
						continue;
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		// Half the view's height and width at one unit of depth.
		static Vector2 halfExtent
		{
			get
			{
				float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				return new Vector2(halfHeight * Screen.width / Screen.height, halfHeight);
			}
		}

		// Pixels from the bottom left corner; z is the depth in world units in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = halfExtent;
			return new Vector3((1 + local.x / (local.z * half.x)) * Screen.width * 0.5f,
				(1 + local.y / (local.z * half.y)) * Screen.height * 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = halfExtent;
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * position.z * half.x,
				(position.y / Screen.height * 2 - 1) * position.z * half.y, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
