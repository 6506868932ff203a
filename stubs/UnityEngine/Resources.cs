// Stand-in for UnityEngine's Resources: loads the output's Resources folder by extension, prefabs from a text form (Unity 4 API as the game's scripts call it).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// One object per path, as Unity gives the same asset back each time.
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// .txt a TextAsset, .prefab a GameObject template (outside the scene until copied by
		// Instantiate), .mat a Material, .wav an AudioClip; named after the file; missing gives null.
		public static Object Load(string path)
		{
			Object found;
			if (loaded.TryGetValue(path, out found)) return found;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
			if (File.Exists(file + ".txt")) found = new TextAsset(File.ReadAllText(file + ".txt"));
			else if (File.Exists(file + ".prefab")) found = readPrefab(name, File.ReadAllLines(file + ".prefab"));
			else if (File.Exists(file + ".mat")) found = new Material();
			else if (File.Exists(file + ".wav")) found = new AudioClip();
			else return null;
			found.name = name;
			return loaded[path] = found;
		}

		public static Object Load(string path, Type type)
		{
			Object found = Load(path);
			return type.IsInstanceOfType(found) ? found : null;
		}

		// A line per object: "PATH" or "PATH: Component, Component". PATH "." is the root; others are
		// slash paths of children below it, parents first. A collider named "BoxCollider trigger" is a
		// trigger; "UISprite NAME" sets the sprite's name. Lines starting with "#" are comments.
		static GameObject readPrefab(string name, string[] lines)
		{
			GameObject root = new GameObject(name, false);
			foreach (string line in lines)
			{
				if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
				int colon = line.IndexOf(':');
				string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				GameObject go = root;
				if (path != ".")
				{
					int slash = path.LastIndexOf('/');
					go = new GameObject(path.Substring(slash + 1), false);
					go.transform.parent = slash < 0 ? root.transform : root.transform.Find(path.Substring(0, slash));
				}
				if (colon >= 0)
					foreach (string component in line.Substring(colon + 1).Split(','))
					{
						string[] words = component.Trim().Split(' ');
						if (words[0].Length == 0) continue;
						Component added = go.AddComponent(words[0]);
						if (words.Length > 1 && words[1] == "trigger") ((Collider)added).isTrigger = true;
						else if (words.Length > 1) ((UISprite)added).spriteName = words[1];
					}
			}
			return root;
		}
	}
}
