// Stand-in for UnityEngine's Screen (Unity 4 API as the game's scripts call it): the size the host sets, 800x480 unless told otherwise.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;

		// Host hook (EngineDriver.setScreen).
		internal static void setSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
