// Stand-in for UnityEngine's Application and AsyncOperation: level loads through scene builders the host registers (Unity 4 API as the game's scripts call it).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// A level load asked for with LoadLevelAsync; done (progress 1) when the level has loaded.
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public static class Application
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;
		static int pendingDelay;
		static AsyncOperation pendingOperation;
		static string dataPath;

		public static string loadedLevelName { get; private set; }

		public static string persistentDataPath
		{
			get { return dataPath ?? Path.Combine(AppContext.BaseDirectory, "persistentData"); }
			set { dataPath = value; }
		}

		// Done at the end of the frame.
		public static void LoadLevel(string name)
		{
			pendingLevel = name;
			pendingDelay = 0;
			pendingOperation = null;
		}

		// Done at the end of the next frame.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			pendingDelay = 1;
			return pendingOperation = new AsyncOperation();
		}

		internal static void runPendingLoad()
		{
			if (pendingLevel == null || pendingDelay-- > 0) return;
			string name = pendingLevel;
			AsyncOperation operation = pendingOperation;
			clearPending();
			loadNow(name);
			if (operation != null) operation.isDone = true;
		}

		internal static void clearPending()
		{
			pendingLevel = null;
			pendingOperation = null;
		}

		// Every object not kept by DontDestroyOnLoad is destroyed, then the level's builder runs.
		internal static void loadNow(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' has no scene builder registered");
				return;
			}
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) go.destroyHierarchy();
			loadedLevelName = name;
			build();
		}
	}
}
