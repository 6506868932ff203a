// Stand-in for UnityEngine's LayerMask: layer names from Unity's built-ins and ProjectSettings/layers.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class LayerMask
	{
		static Dictionary<string, int> names;
		static HashSet<int> ignoredPairs;

		// Reads "8 land" lines (number, space, name) and "ignore 9 9" lines (a pair that never touches).
		static void load()
		{
			if (names != null) return;
			names = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
			ignoredPairs = new HashSet<int>();
			string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "layers.txt");
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Trim().Split(' ');
				if (parts.Length == 3 && parts[0] == "ignore")
				{
					int a = int.Parse(parts[1]), b = int.Parse(parts[2]);
					ignoredPairs.Add(a * 32 + b);
					ignoredPairs.Add(b * 32 + a);
				}
				else if (parts.Length >= 2)
					names[line.Trim().Substring(parts[0].Length + 1)] = int.Parse(parts[0]);
			}
		}

		public static int NameToLayer(string layerName)
		{
			load();
			int layer;
			return names.TryGetValue(layerName, out layer) ? layer : -1;
		}

		/// <summary>
		/// Not part of Unity's LayerMask, whose layer collision settings are read through
		/// Physics.GetIgnoreLayerCollision; here the pairs come only from ignore lines in
		/// layers.txt.
		/// </summary>
		internal static bool ignores(int a, int b)
		{
			load();
			return ignoredPairs.Contains(a * 32 + b);
		}
	}
}
