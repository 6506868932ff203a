// Stand-in for UnityEngine's Time: one fixed step of 0.02 s per frame (Unity 4 API as the game's scripts call it).
namespace UnityEngine
{
	public static class Time
	{
		// Frames run so far; the driver counts them.
		internal static int frames;

		public static float time { get { return (float)(frames * 0.02); } }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}
}
