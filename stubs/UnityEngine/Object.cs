// Stand-in for UnityEngine's Object: names, destroyed-counts-as-null, Instantiate, Destroy, DontDestroyOnLoad (Unity 4 API as the game's scripts call it).
using System.Collections.Generic;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		// Destroy requests done at the end of the frame they fall due in (Time.time).
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		internal Object copy() { return (Object)MemberwiseClone(); }

		// A copy of a GameObject's hierarchy (see GameObject.copyHierarchy).
		public static Object Instantiate(Object original)
		{
			return GameObject.copyHierarchy((GameObject)original);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		// Runs the destroys that are due; called by the frame loop after the end-of-frame coroutines.
		internal static void runDestroys()
		{
			List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= Time.time + 0.0001f);
			pendingDestroys.RemoveAll(p => p.Value <= Time.time + 0.0001f);
			foreach (KeyValuePair<Object, float> p in due) destroyNow(p.Key);
		}

		internal static void destroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject) ((GameObject)obj).destroyHierarchy();
			else if (obj is Component && ((Component)obj).gameObject != null) ((Component)obj).gameObject.removeComponent((Component)obj);
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.keptOnLoad = true;
		}
	}
}
