// Stand-in for UnityEngine's Input and KeyCode (Unity 4 API as the game's scripts call it): keys fed by the host, no device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

		// Host hook (EngineDriver.setKey): a change of state is seen as down or up until the end of the next frame.
		internal static void setKey(KeyCode key, bool down)
		{
			if (down && held.Add(key))
				pressed.Add(key);
			else if (!down && held.Remove(key))
				released.Add(key);
		}

		// Engine hook, at the end of each frame: the down and up edges are over.
		internal static void endFrame()
		{
			pressed.Clear();
			released.Clear();
		}
	}
}
