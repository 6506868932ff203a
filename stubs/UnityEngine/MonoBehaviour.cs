// Stand-in for UnityEngine's MonoBehaviour: messages found by name, coroutines, Invoke (Unity 4 API as the game's scripts call it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine. It waits a frame (null and anything else), until a time (WaitForSeconds) or
	// until the end of the frame; it ends with its script or when the script's object goes inactive.
	public sealed class Coroutine : YieldInstruction
	{
		internal static List<Coroutine> running = new List<Coroutine>();
		MonoBehaviour owner;
		IEnumerator routine;
		object waitingFor;
		int stepFrame;
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			running.Add(this);
			step();
		}

		void step()
		{
			stepFrame = Time.frames;
			bool more = false;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); }
			waitingFor = more ? routine.Current : null;
			resumeTime = Time.time + (waitingFor is WaitForSeconds ? ((WaitForSeconds)waitingFor).seconds : 0);
			if (!more) running.Remove(this);
		}

		internal static void stop(MonoBehaviour owner)
		{
			running.RemoveAll(c => ReferenceEquals(c.owner, owner));
		}

		// Steps each coroutine once whose wait is over: after Update, or at the end of the frame.
		internal static void resume(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.owner == null) running.Remove(c);
				else if (c.waitingFor is WaitForEndOfFrame ? endOfFrame : !endOfFrame && Time.frames > c.stepFrame && Time.time >= c.resumeTime - 0.0001f) c.step();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		// Invoke requests: script, method, due time, frame asked.
		sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
			internal int frame;
		}
		static List<Invocation> invocations = new List<Invocation>();

		internal bool awoken, started;
		bool enableCalled;

		// Awake once, then OnEnable if enabled; when added to an active object or when it becomes active.
		internal void wake()
		{
			if (!awoken)
			{
				awoken = true;
				call("Awake", null);
			}
			if (enabled && !enableCalled && !destroyed && gameObject.activeInHierarchy)
			{
				enableCalled = true;
				call("OnEnable", null);
			}
		}

		internal void sleep()
		{
			if (!enableCalled) return;
			enableCalled = false;
			call("OnDisable", null);
		}

		internal void resetMessages()
		{
			awoken = started = enableCalled = false;
		}

		// Whether this script gets the frame's messages (and Start, once, before the first of them).
		internal bool ticking { get { return !destroyed && enableCalled && gameObject.activeInHierarchy; } }

		// Calls the script's method of that name (any access, no or one parameter) if it has one.
		internal void call(string methodName, object value)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(GetType(), methodName);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters().Length <= 1 && method == null) method = m;
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		// Sends one frame message to every running script of the scene, in creation order.
		internal static void sendToAll(string methodName)
		{
			foreach (GameObject go in GameObject.all.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour script = c as MonoBehaviour;
					if (script == null || !script.ticking) continue;
					if (methodName == "Start")
					{
						if (script.started) continue;
						script.started = true;
					}
					else if (!script.started) continue;
					script.call(methodName, null);
				}
		}

		public void Invoke(string methodName, float time)
		{
			invocations.Add(new Invocation { owner = this, method = methodName, time = Time.time + time, frame = Time.frames });
		}

		internal static void runInvokes()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (i.owner == null) invocations.Remove(i);
				else if (Time.frames > i.frame && Time.time >= i.time - 0.0001f)
				{
					invocations.Remove(i);
					i.owner.call(i.method, null);
				}
			}
		}

		internal static void clearSchedules()
		{
			invocations.Clear();
			Coroutine.running.Clear();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return new Coroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
