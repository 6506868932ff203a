// The host's driver of this engine stand-in (not a Unity API): scene builders, the frame loop, keys and screen size.
using System;

namespace UnityEngine
{
	public static class EngineDriver
	{
		// The builder makes the level's objects when Application.LoadLevel(name) (or loadLevelNow) loads it.
		public static void registerScene(string name, Action build) { Application.scenes[name] = build; }

		// Loads now, as a load at the end of a frame does.
		public static void loadLevelNow(string name) { Application.loadNow(name); }

		// Each frame: Start of new scripts, FixedUpdate, the physics step, Update, due coroutines and
		// Invokes, LateUpdate, end-of-frame coroutines, due destroys, key edges cleared, a pending load.
		public static void runFrames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Time.frames++;
				MonoBehaviour.sendToAll("Start");
				MonoBehaviour.sendToAll("FixedUpdate");
				Physics.step();
				MonoBehaviour.sendToAll("Start");
				MonoBehaviour.sendToAll("Update");
				Coroutine.resume(false);
				MonoBehaviour.runInvokes();
				MonoBehaviour.sendToAll("LateUpdate");
				Coroutine.resume(true);
				Object.runDestroys();
				Input.endFrame();
				Application.runPendingLoad();
			}
		}

		public static void setKey(KeyCode key, bool down) { Input.setKey(key, down); }

		public static void setScreen(int width, int height) { Screen.setSize(width, height); }

		// Destroys every object, kept ones too, drops pending invokes, coroutines, destroys, loads and
		// loaded resources, and sets Time back to 0. Registered scenes stay.
		public static void reset()
		{
			foreach (GameObject go in GameObject.all.ToArray()) go.destroyHierarchy();
			Object.pendingDestroys.Clear();
			MonoBehaviour.clearSchedules();
			Application.clearPending();
			Resources.loaded.Clear();
			Time.frames = 0;
		}
	}
}
