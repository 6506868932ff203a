// Stand-in for UnityEngine's Random (Unity 4 API as the game's scripts call it).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random(System.Environment.TickCount);

		// Setting the seed restarts the sequence, so the same seed gives the same draws.
		public static int seed
		{
			set { generator = new System.Random(value); }
		}

		// The top is excluded; an empty range gives min.
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

		// Both ends can come out.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(generator.Next(0, 16777217) / 16777216.0);
		}
	}
}
