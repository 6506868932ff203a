// Stand-in for UnityEngine's GameObject: components, activation, tags, layers, Find, copying (Unity 4 API as the game's scripts call it).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Only Sphere is defined here; Unity's enum also has Capsule, Cylinder, Cube and Plane.
	/// </summary>
	public enum PrimitiveType { Sphere }

	/// <summary>
	/// Only DontRequireReceiver is defined here; Unity also has RequireReceiver, which logs an
	/// error when no script has the method.
	/// </summary>
	public enum SendMessageOptions { DontRequireReceiver }

	public sealed class GameObject : Object
	{
		// Every live object of the scene; loaded prefabs are templates outside it.
		internal static List<GameObject> all = new List<GameObject>();
		static Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
		static Dictionary<Type, FieldInfo[]> copiedFields = new Dictionary<Type, FieldInfo[]>();

		internal List<Component> components = new List<Component>();
		internal bool inScene, keptOnLoad;
		bool activeSelfValue = true;
		Transform transformValue;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transformValue = new Transform();
			transformValue.gameObject = this;
			components.Add(transformValue);
			if (inScene) all.Add(this);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return inScene && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) activationChanged(value);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transformValue) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		// Sends Awake/OnEnable or OnDisable to the scripts below this object whose active state just changed.
		internal void activationChanged(bool on)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null || script.destroyed) continue;
				if (on) script.wake();
				else
				{
					script.sleep();
					Coroutine.stop(script);
				}
			}
			foreach (Transform child in transformValue)
				if (child.gameObject.activeSelfValue) child.gameObject.activationChanged(on);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in all)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transformValue;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 || (i == 0 && path[0] == "" && t == null)) return go;
			}
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			go.AddComponent<SphereCollider>();
			return go;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) { return AddComponent(findType(className)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Rigidbody).IsAssignableFrom(type) && GetComponent(typeof(Rigidbody)) != null) return null;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) ((MonoBehaviour)c).wake();
			return c;
		}

		// A component class by name, from every loaded assembly (and the ones they reference).
		static Type findType(string className)
		{
			Type found;
			if (componentTypes.TryGetValue(className, out found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (pass == 1)
						foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
							try { Assembly.Load(reference); } catch (Exception) { }
					Type[] types;
					try { types = assembly.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t)) found = t;
				}
			}
			if (found == null) throw new ArgumentException("No component class named " + className);
			return componentTypes[className] = found;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		// Itself and its active children, depth first, as Unity's default (inactive ones left out).
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		void collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components)
				if (c is T) found.Add((T)c);
			foreach (Transform child in transformValue)
				if (child.gameObject.activeSelfValue) child.gameObject.collect(found);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// Calls the method on every script of this object, enabled or not; an inactive object gets nothing.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) ((MonoBehaviour)c).call(methodName, value);
		}

		internal void removeComponent(Component c)
		{
			if (c is Transform || !components.Contains(c)) return;
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null && activeInHierarchy) script.sleep();
			if (script != null && script.awoken) script.call("OnDestroy", null);
			components.Remove(c);
			c.destroyed = true;
		}

		// Destroys this object and everything below it now, with OnDisable and OnDestroy.
		internal void destroyHierarchy()
		{
			if (destroyed) return;
			foreach (Transform child in transformValue) child.gameObject.destroyHierarchy();
			bool wasActive = activeInHierarchy;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null || script.destroyed) continue;
				if (wasActive) script.sleep();
				if (script.awoken) script.call("OnDestroy", null);
			}
			transformValue.detach();
			all.Remove(this);
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
		}

		// Instantiate: copies the hierarchy, each component memberwise, then points the copies' fields
		// (and array elements) that referred into the original hierarchy at the copies; arrays are
		// copied, delegate fields are not (Unity does not keep them). The copy is placed at the root
		// with the original's world pose, named "(Clone)", joins the scene, and its scripts get
		// Awake/OnEnable when active.
		internal static GameObject copyHierarchy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = copyObject(original, null, map);
			root.name = original.name + "(Clone)";
			root.transformValue.localPosition = original.transformValue.position;
			root.transformValue.localRotation = original.transformValue.rotation;
			foreach (Object copy in map.Values)
				if (copy is Component && !(copy is Transform)) remap((Component)copy, map);
			foreach (Object copy in map.Values)
				if (copy is GameObject)
				{
					((GameObject)copy).inScene = true;
					all.Add((GameObject)copy);
				}
			if (root.activeInHierarchy) root.activationChanged(true);
			return root;
		}

		static GameObject copyObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name, false);
			go.tag = original.tag;
			go.layer = original.layer;
			go.activeSelfValue = original.activeSelfValue;
			map[original] = go;
			map[original.transformValue] = go.transformValue;
			go.transformValue.copyPose(original.transformValue, parent);
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour) ((MonoBehaviour)copy).resetMessages();
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transformValue) copyObject(child.gameObject, go.transformValue, map);
			return go;
		}

		static void remap(Component c, Dictionary<Object, Object> map)
		{
			FieldInfo[] fields;
			if (!copiedFields.TryGetValue(c.GetType(), out fields))
			{
				List<FieldInfo> list = new List<FieldInfo>();
				// Private and non-serialized fields are remapped too, whereas Unity's Instantiate
				// carries over only serialized fields and leaves the others at their initial
				// values.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				copiedFields[c.GetType()] = fields = list.ToArray();
			}
			foreach (FieldInfo f in fields)
			{
				object value = f.GetValue(c);
				Object target;
				Array array = value as Array;
				if (value is Delegate) f.SetValue(c, null);
				else if (value is Object && map.TryGetValue((Object)value, out target)) f.SetValue(c, target);
				else if (array != null && array.Rank == 1)
				{
					array = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) is Object && map.TryGetValue((Object)array.GetValue(i), out target)) array.SetValue(target, i);
					f.SetValue(c, array);
				}
			}
		}
	}
}
