// The start's command interpreter: a line in, the printed answer out, doing what a player's device and the editor would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds no state except the static type cache below: run splits a line into tokens, execute picks
/// the command from the first token, and the helpers find objects and walk dotted chains of fields,
/// properties, list indices and dictionary keys by reflection.
/// </summary>
public class Commands
{
	/// <summary>
	/// Every number is parsed and printed with the invariant culture, so "1.5" means the same on
	/// any machine locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// FlattenHierarchy lets a lookup on a type also find public and non-public static members
	/// declared on its base classes.
	/// </summary>
	const BindingFlags anyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

	/// <summary>Runs one command line and returns what it prints (empty for a blank or # line).</summary>
	public string run(string line)
	{
		List<string> t = tokens(line);
		// A first token beginning with # makes the whole line a comment.
		if (t.Count == 0 || t[0].StartsWith("#"))
		{
			return "";
		}
		try
		{
			return execute(t);
		}
		catch (Exception e)
		{
			// Methods called through MethodInfo.Invoke throw wrapped in TargetInvocationException,
			// so the innermost exception is unwrapped to report the called method's own error.
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			string where = "";
			// Frame 0 of the exception's trace is where it was thrown, giving for example "error:
			// ArgumentException: no object foo (at Commands.find)".
			System.Diagnostics.StackFrame[] frames = new System.Diagnostics.StackTrace(e).GetFrames();
			if (frames != null && frames.Length > 0 && frames[0].GetMethod() != null)
			{
				MethodBase m = frames[0].GetMethod();
				where = " (at " + (m.DeclaringType == null ? "" : m.DeclaringType.Name + ".") + m.Name + ")";
			}
			return "error: " + e.GetType().Name + ": " + e.Message + where;
		}
	}

	/// <summary>
	/// Missing tokens surface as index or parse exceptions, which run turns into an error line.
	/// </summary>
	string execute(List<string> t)
	{
		int n = t.Count;
		switch (t[0])
		{
		case "frames":
			// With no count one frame runs; the reply carries Time.time to at most three decimals.
			EngineDriver.runFrames(n > 1 ? int.Parse(t[1]) : 1);
			return "ok t=" + format(Time.time);
		case "tap":
			{
				GameObject go = touchable(join(t, 1, n));
				// A frame runs between press and release so that scripts checking the pressed
				// state in their update see it before the click arrives.
				send(go, "OnPress", true);
				EngineDriver.runFrames(1);
				send(go, "OnPress", false);
				send(go, "OnClick", null);
				return "ok";
			}
		case "press":
		case "release":
			send(touchable(join(t, 1, n)), "OnPress", t[0] == "press");
			return "ok";
		case "drag":
			// The last two tokens are the drag delta and the tokens before them the path: "drag
			// store goods0 10 -5" drags "store goods0" by (10, -5).
			send(touchable(join(t, 1, n - 2)), "OnDrag", new Vector2(number(t[n - 2]), number(t[n - 1])));
			return "ok";
		case "finger":
			{
				// Needs four tokens: the phase, then X and Y.
				Vector2 p = new Vector2(number(t[2]), number(t[3]));
				if (t[1] == "down") FingerGestures.fingerDown(p);
				else if (t[1] == "move") FingerGestures.fingerMove(p);
				else if (t[1] == "up") FingerGestures.fingerUp(p);
				else return "error: finger down|move|up X Y";
				return "ok";
			}
		case "joystick":
			{
				GameLogicControl logic = GameLogicControl.getInstance();
				// "off" clears both the flag and the direction; any other first argument is read
				// as X, with the next token as Y.
				logic.isJoyStickPressed = t[1] != "off";
				Vector2 dir = logic.isJoyStickPressed ? new Vector2(number(t[1]), number(t[2])) : Vector2.zero;
				logic.joyStickDir = dir;
				logic.joystickend = dir;
				return "ok";
			}
		case "key":
			// The key name is matched without regard to case; any word other than "down" releases
			// the key.
			EngineDriver.setKey((KeyCode)Enum.Parse(typeof(KeyCode), t[1], true), t[2] == "down");
			return "ok";
		case "screen":
			EngineDriver.setScreen(int.Parse(t[1]), int.Parse(t[2]));
			return "ok " + Screen.width + "x" + Screen.height;
		case "load":
			// An arena fights with the car kept from the garage: without one, the car is had as a
			// player has it, by pressing the garage's test-drive button, and then the arena loads.
			if (Array.IndexOf(Scenes.arenas, t[1]) >= 0 && !carKept())
			{
				EngineDriver.loadLevelNow("scene_main");
				// One frame passes before the test button is pressed, and another after
				// Application.LoadLevel, before the loaded level's name is read.
				EngineDriver.runFrames(1);
				send(touchable("test"), "OnPress", true);
				Application.LoadLevel(t[1]);
				EngineDriver.runFrames(1);
				return "ok " + Application.loadedLevelName + " (car kept from scene_main's test button)";
			}
			EngineDriver.loadLevelNow(t[1]);
			return "ok " + Application.loadedLevelName;
		case "add":
			{
				// The last token names the component type and the tokens before it form the path;
				// a null from AddComponent is reported instead of thrown.
				Component c = find(join(t, 1, n - 1)).AddComponent(t[n - 1]);
				return c == null ? "error: " + t[n - 1] + " not added (the object has one)" : "ok " + c.GetType().Name;
			}
		case "call":
			{
				// call [PATH] Script.member...method args: the chain's last name is the method.
				int k = memberToken(t);
				// When k is 1 there is no path, chain[0] is a type and the walk starts from its
				// statics; otherwise chain[0] is a component of the found object. Example: "call a
				// b Foo.bar.baz 1" gives k = 3, path "a b", reads Foo's bar, then calls baz with
				// "1".
				string[] chain = t[k].Split('.');
				object target = k == 1 ? null : script(find(join(t, 1, k)), chain[0]);
				Type type = k == 1 ? findType(chain[0]) : target.GetType();
				// Only the middle names are read here; each read value's runtime type is used for
				// the next step, and a null part way throws.
				for (int i = 1; i < chain.Length - 1; i++)
				{
					target = read(type, target, chain[i]);
					type = typeOf(target, chain[i + 1]);
				}
				return invoke(type, target, chain[chain.Length - 1], t.GetRange(k + 1, n - k - 1));
			}
		case "get":
			{
				// The part before the first dot names a component, or "GameObject" for the object
				// itself. Example: in scene_main, "get Main Camera Transform.position.x" reads
				// position, then the field x, and prints 7.35. Without a dot, Substring throws and
				// the line answers with an error.
				int dot = t[n - 1].IndexOf('.');
				object value = script(find(join(t, 1, n - 1)), t[n - 1].Substring(0, dot));
				foreach (string member in t[n - 1].Substring(dot + 1).Split('.'))
				{
					value = read(typeOf(value, member), value, member);
				}
				return format(value);
			}
		case "static":
			{
				Type type;
				string last;
				object owner = ownerOf(t[1], out type, out last);
				// Tokens after the expression are joined back with spaces and stored, and the
				// member is then read again, so the reply shows the value as stored: "static
				// BattleControlCenter.wudiMethod true" prints "true".
				if (n > 2)
				{
					write(type, owner, last, join(t, 2, n));
				}
				return format(read(type, owner, last));
			}
		case "dump":
			{
				StringBuilder sb = new StringBuilder();
				if (n > 1)
				{
					dump(sb, find(join(t, 1, n)).transform, 0);
				}
				else
				{
					// With no path, every root object is dumped, inactive ones included when
					// allObjects lists them.
					foreach (GameObject go in allObjects())
					{
						if (go.transform.parent == null) dump(sb, go.transform, 0);
					}
				}
				return sb.ToString().TrimEnd('\n');
			}
		default:
			return "error: unknown command " + t[0];
		}
	}

	// ---- objects ----

	/// <summary>Finds an object by a GameObject.Find path, then among inactive objects by walking down from any object of the first name.</summary>
	public static GameObject find(string path)
	{
		GameObject found = GameObject.Find(path);
		if (found != null)
		{
			return found;
		}
		// A leading or trailing slash is dropped, so "/a/b" and "a/b" walk the same way.
		string[] parts = path.Trim('/').Split('/');
		foreach (GameObject go in allObjects())
		{
			// Any object with the first name can start the walk, not only a root, and a candidate
			// whose walk dead-ends is skipped for the next.
			if (go.name != parts[0]) continue;
			Transform at = go.transform;
			for (int i = 1; i < parts.Length && at != null; i++)
			{
				Transform next = null;
				// Among children with the same name, the first one wins.
				for (int c = 0; c < at.childCount && next == null; c++)
				{
					if (at.GetChild(c).name == parts[i]) next = at.GetChild(c);
				}
				at = next;
			}
			if (at != null) return at.gameObject;
		}
		throw new ArgumentException("no object " + path);
	}

	static List<GameObject> allObjects()
	{
		// Reads a static field named all on GameObject by reflection; when no such field exists
		// the list stays empty, so the inactive search in find and a bare dump see nothing.
		FieldInfo all = typeof(GameObject).GetField("all", anyMember);
		List<GameObject> list = new List<GameObject>();
		if (all != null)
		{
			foreach (GameObject go in (IEnumerable)all.GetValue(null))
			{
				// Entries that compare equal to null under UnityEngine.Object's equality are left
				// out.
				if (go != null) list.Add(go);
			}
		}
		return list;
	}

	static bool carKept()
	{
		FieldInfo kept = typeof(GameObject).GetField("keptOnLoad", anyMember);
		// With no keptOnLoad field, any existing player counts as kept.
		return AssembleCenter.player != null && (kept == null || (bool)kept.GetValue(AssembleCenter.player));
	}

	static GameObject touchable(string path)
	{
		GameObject go = find(path);
		// Unlike find, which also returns inactive objects, input is only sent to objects active
		// in the hierarchy.
		if (!go.activeInHierarchy) throw new ArgumentException(path + " is not active");
		return go;
	}

	static void send(GameObject go, string message, object value)
	{
		if (go != null)
		{
			// An object with no handler for the message is not an error.
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	static object script(GameObject go, string name)
	{
		// "GameObject" stands for the object itself, so chains can start from its own properties.
		if (name == "GameObject") return go;
		Component c = go.GetComponent(findType(name));
		if (c == null) throw new ArgumentException(go.name + " has no " + name);
		return c;
	}

	// ---- reflection ----

	static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

	public static Type findType(string name)
	{
		Type found;
		// Results are cached under the name as given, so a short and a full name each take their
		// own entry; names that fail are not cached and are searched again each time.
		if (types.TryGetValue(name, out found)) return found;
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type[] all;
			try { all = a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { all = e.Types; }
			foreach (Type type in all)
			{
				// A match in the assembly named Game replaces any earlier one; otherwise the first
				// match found stays.
				if (type != null && (type.FullName == name || type.Name == name) && (found == null || type.Assembly.GetName().Name == "Game"))
				{
					found = type;
				}
			}
		}
		if (found == null) throw new ArgumentException("no type " + name);
		types[name] = found;
		return found;
	}

	/// <summary>The first token (after the command) of the form Type.member whose type exists.</summary>
	static int memberToken(List<string> t)
	{
		for (int k = 1; k < t.Count; k++)
		{
			int dot = t[k].IndexOf('.');
			// Tokens beginning with @ are object arguments for convert and are skipped; dot > 0
			// excludes a leading dot. In "call Main Camera Camera.Render", the first two tokens
			// have no dot and k is 3.
			if (dot > 0 && !t[k].StartsWith("@"))
			{
				try { findType(t[k].Substring(0, dot)); return k; }
				catch (ArgumentException) { }
			}
		}
		throw new ArgumentException("no Script.method");
	}

	string invoke(Type type, object target, string name, List<string> args)
	{
		foreach (MethodInfo m in type.GetMethods(anyMember))
		{
			ParameterInfo[] ps = m.GetParameters();
			// Overloads with that name and argument count are tried one by one; instance methods
			// are passed over when there is no target.
			if (m.Name != name || ps.Length != args.Count || m.ContainsGenericParameters || (target == null && !m.IsStatic)) continue;
			object[] values = new object[ps.Length];
			try
			{
				for (int i = 0; i < ps.Length; i++)
				{
					Type p = ps[i].ParameterType;
					// A ref or out parameter is converted to its element type, and the first
					// overload whose arguments all convert is the one called.
					values[i] = convert(args[i], p.IsByRef ? p.GetElementType() : p);
				}
			}
			catch (Exception)
			{
				continue;
			}
			// After the call, values holds what out and ref parameters were set to, appended as
			// name=value.
			object result = m.Invoke(m.IsStatic ? null : target, values);
			string answer = m.ReturnType == typeof(void) ? "ok" : format(result);
			for (int i = 0; i < ps.Length; i++)
			{
				if (ps[i].ParameterType.IsByRef) answer += " " + ps[i].Name + "=" + format(values[i]);
			}
			return answer;
		}
		throw new ArgumentException("no method " + type.Name + "." + name + " taking " + args.Count + " such arguments");
	}

	/// <summary>For Class.member.member...: the owner of the last member (null if static), its type and the last name.</summary>
	static object ownerOf(string expression, out Type type, out string last)
	{
		// The owner starts null, so the first member read must be static. Example:
		// "BattleControlCenter.allCars.0.name" reads the static allCars list, then its item 0 by
		// index, and returns that GameObject with type GameObject and last "name".
		string[] chain = expression.Split('.');
		type = findType(chain[0]);
		object owner = null;
		for (int i = 1; i < chain.Length - 1; i++)
		{
			owner = read(type, owner, chain[i]);
			type = typeOf(owner, chain[i + 1]);
		}
		last = chain[chain.Length - 1];
		return owner;
	}

	static Type typeOf(object value, string next)
	{
		if (value == null) throw new ArgumentException("null before ." + next);
		return value.GetType();
	}

	static object read(Type type, object owner, string member)
	{
		int index;
		// A numeric member indexes a list; a dictionary key is used only when it is present.
		if (int.TryParse(member, out index) && owner is IList)
		{
			return ((IList)owner)[index];
		}
		if (owner is IDictionary && ((IDictionary)owner).Contains(member))
		{
			return ((IDictionary)owner)[member];
		}
		FieldInfo f = type.GetField(member, anyMember);
		PropertyInfo p = type.GetProperty(member, anyMember);
		// When both exist, a field of that name is used before a property; a null owner reads a
		// static member.
		if (f != null) return f.GetValue(owner);
		if (p != null) return p.GetValue(owner, null);
		throw new ArgumentException("no member " + type.Name + "." + member);
	}

	/// <summary>
	/// Unlike read, this writes only fields and properties, converting the text to the member's
	/// declared type.
	/// </summary>
	static void write(Type type, object owner, string member, string text)
	{
		FieldInfo f = type.GetField(member, anyMember);
		PropertyInfo p = type.GetProperty(member, anyMember);
		if (f != null) f.SetValue(owner, convert(text, f.FieldType));
		else if (p != null) p.SetValue(owner, convert(text, p.PropertyType), null);
		else throw new ArgumentException("no member " + type.Name + "." + member);
	}

	static object convert(string s, Type type)
	{
		if (s.StartsWith("@"))
		{
			// @path gives the object, its Transform, or the requested component, which is null
			// when the object has none.
			GameObject go = find(s.Substring(1));
			if (type == typeof(Transform)) return go.transform;
			if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return go;
		}
		if (s.StartsWith("$"))
		{
			Type owner;
			string last;
			// $Class.member... reads a value from a static chain, as the static command does.
			object value = ownerOf(s.Substring(1), out owner, out last);
			return read(owner, value, last);
		}
		if (s.StartsWith("new:"))
		{
			// new:Class:a,b,c makes an object with the constructor that takes that many arguments.
			string[] parts = s.Split(':');
			// "new:Vector3:1,2,3" calls the first constructor with three parameters, converting
			// each value to its parameter type; if none has that count, the string falls through
			// to the conversions below.
			string[] values = parts[2].Split(',');
			foreach (ConstructorInfo c in findType(parts[1]).GetConstructors())
				if (c.GetParameters().Length == values.Length)
					return c.Invoke(c.GetParameters().Select((p, i) => convert(values[i], p.ParameterType)).ToArray());
		}
		// The word null gives null only for reference types; for a value type it is parsed as
		// usual.
		if (s == "null" && !type.IsValueType) return null;
		if (type == typeof(string)) return s;
		if (type == typeof(int)) return int.Parse(s, inv);
		if (type == typeof(float)) return number(s);
		if (type == typeof(double)) return double.Parse(s, inv);
		if (type == typeof(bool)) return bool.Parse(s);
		if (type.IsEnum) return Enum.Parse(type, s, true);
		if (type == typeof(Vector2) || type == typeof(Vector3))
		{
			string[] xyz = s.Split(',');
			// "1,2" gives Vector3(1, 2, 0), and a Vector2 ignores any third value. A vector
			// written with a space after a comma must be quoted, since spaces split tokens.
			Vector3 v = new Vector3(number(xyz[0]), number(xyz[1]), xyz.Length > 2 ? number(xyz[2]) : 0);
			if (type == typeof(Vector2)) return new Vector2(v.x, v.y);
			return v;
		}
		if (type == typeof(object))
		{
			int i;
			float f;
			// For object parameters, an integer is tried first, then a float, then the text
			// itself: "3" gives int 3, "3.5" a float, "abc" a string.
			if (int.TryParse(s, NumberStyles.Integer, inv, out i)) return i;
			if (float.TryParse(s, NumberStyles.Float, inv, out f)) return f;
			return s;
		}
		throw new ArgumentException("can't read " + s + " as " + type.Name);
	}

	static float number(string s)
	{
		return float.Parse(s, NumberStyles.Float, inv);
	}

	// ---- printing ----

	/// <summary>One line for a value: numbers to 3 decimals, vectors as (x, y, z), lists as [a, b], objects by name.</summary>
	public static string format(object v)
	{
		if (v == null) return "null";
		// Strings are handled before IEnumerable, which would otherwise print them character by
		// character.
		if (v is string) return (string)v;
		if (v is float) return ((float)v).ToString("0.###", inv);
		if (v is double) return ((double)v).ToString("0.###", inv);
		if (v is bool) return (bool)v ? "true" : "false";
		if (v is UnityEngine.Object)
		{
			UnityEngine.Object o = (UnityEngine.Object)v;
			// UnityEngine.Object's equality makes a destroyed object print as null.
			return o == null ? "null" : o.name + " (" + v.GetType().Name + ")";
		}
		Type type = v.GetType();
		// Covers value types in UnityEngine with an x field, such as Vector2, Vector3, Vector4 and
		// Quaternion, printing whichever of x, y, z and w exist: "(7.35, 7, 7.35)".
		if (type.IsValueType && type.Namespace == "UnityEngine" && type.GetField("x") != null)
		{
			List<string> parts = new List<string>();
			foreach (string axis in new string[] { "x", "y", "z", "w" })
			{
				FieldInfo f = type.GetField(axis);
				if (f != null) parts.Add(format(f.GetValue(v)));
			}
			return "(" + string.Join(", ", parts) + ")";
		}
		// Dictionaries are checked before IEnumerable, which they also are, so they print as key:
		// value pairs.
		if (v is IDictionary)
		{
			List<string> parts = new List<string>();
			foreach (DictionaryEntry e in (IDictionary)v) parts.Add(format(e.Key) + ": " + format(e.Value));
			return "{" + string.Join(", ", parts) + "}";
		}
		if (v is IEnumerable)
		{
			List<string> parts = new List<string>();
			foreach (object item in (IEnumerable)v)
			{
				// Past 40 items the list ends with "...".
				if (parts.Count == 40) { parts.Add("..."); break; }
				parts.Add(format(item));
			}
			return "[" + string.Join(", ", parts) + "]";
		}
		return v.ToString();
	}

	static void dump(StringBuilder sb, Transform t, int depth)
	{
		sb.Append(' ', depth * 2).Append(t.name);
		// [off] reflects the object's own active flag, not its parents'.
		if (!t.gameObject.activeSelf) sb.Append(" [off]");
		sb.Append(' ').Append(format(t.localPosition));
		foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>())
		{
			if (w is UILabel) sb.Append(" text=\"").Append(((UILabel)w).text).Append('"');
			if (w is UISprite) sb.Append(" sprite=").Append(((UISprite)w).spriteName).Append(" fill=").Append(format(((UISprite)w).fillAmount));
			sb.Append(" alpha=").Append(format(w.alpha)).Append(" depth=").Append(w.depth);
			if (!w.enabled) sb.Append(" disabled");
		}
		sb.Append('\n');
		for (int i = 0; i < t.childCount; i++)
		{
			dump(sb, t.GetChild(i), depth + 1);
		}
	}

	// ---- tokens ----

	static List<string> tokens(string line)
	{
		List<string> t = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char c in line.Trim())
		{
			// Quotes toggle and are dropped: a"b c"d becomes one token "ab cd", and "" makes an
			// empty token. Only spaces split, so tabs stay inside tokens.
			if (c == '"') { quoted = !quoted; if (word == null) word = new StringBuilder(); continue; }
			if (c == ' ' && !quoted)
			{
				if (word != null) { t.Add(word.ToString()); word = null; }
				continue;
			}
			if (word == null) word = new StringBuilder();
			word.Append(c);
		}
		if (word != null) t.Add(word.ToString());
		return t;
	}

	static string join(List<string> t, int from, int to)
	{
		// to <= from means no path tokens were given: "drag 1 2" asks for join(t, 1, 1) and
		// throws.
		if (to <= from) throw new ArgumentException("missing PATH");
		return string.Join(" ", t.GetRange(from, to - from));
	}
}
