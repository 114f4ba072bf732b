// Stand-in for the Unity engine's player loop, and the seams a host uses in the player's place:
// register level builders and prefabs, load a level, run frames. Scripts' messages (Awake, Main,
// Start, FixedUpdate, Update, LateUpdate, OnGUI, ...) are called by reflection, whatever their access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 0.02f;
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		public static readonly List<string> Errors = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		static double fixedTime;
		internal static int? pendingLevel;
		static int frame;

		internal sealed class Invocation
		{
			public readonly MonoBehaviour target; public readonly string method; public double at; public readonly float repeat;
			public Invocation(MonoBehaviour target, string method, double at, float repeat) { this.target = target; this.method = method; this.at = at; this.repeat = repeat; }
		}
		sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }

		/// <summary>Marks an object built by a level builder as a prefab: kept out of the scene, copied by Instantiate.</summary>
		public static T Prefab<T>(T original) where T : Object
		{
			(original as GameObject ?? (original as Component).gameObject).prefab = true;
			version++;
			return original;
		}

		/// <summary>Loads a level at once, as the player does at its start; scripts load levels through Application.LoadLevel.</summary>
		public static void Load(int level)
		{
			foreach (var g in objects.ToList()) Ruin(g);
			objects.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear();
			Time.levelStart = Time.now;
			Application.loadedLevel = level;
			building = true;
			try { Levels[level](); }
			finally { building = false; }
			foreach (var g in objects.ToList()) Wake(g);
		}

		/// <summary>Runs one frame of FrameStep unscaled seconds.</summary>
		public static void Frame()
		{
			frame++;
			// Every frame lasts exactly FrameStep scaled by timeScale, so deltaTime is fixed at
			// 0.02 at normal speed, unlike Unity, where frame time follows real time.
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.now += Time.deltaTime;
			Broadcast(null);
			while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Broadcast("Update");
			foreach (var i in invokes.ToList())
			{
				if (!i.target) { invokes.Remove(i); continue; }
				if (!i.target.gameObject.activeInHierarchy || Time.now < i.at) continue;
				if (i.repeat < 0) invokes.Remove(i);
				else i.at = Math.Max(i.at + i.repeat, Time.now + 1e-6);
				Call(i.target, i.method);
			}
			foreach (var r in routines.ToList())
			{
				if (!r.owner) routines.Remove(r);
				else if (r.owner.gameObject.activeInHierarchy && frame > r.frame && Time.now >= r.until) Step(r);
			}
			Broadcast("LateUpdate");
			GUI.BeginPass();
			Broadcast("OnGUI");
			GUI.EndPass();
			Input.EndFrame();
			foreach (var o in doomed.ToList()) Ruin(o);
			doomed.Clear();
			if (pendingLevel is int level) { pendingLevel = null; Load(level); }
		}

		/// <summary>Runs frames for that many unscaled seconds.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameStep); n > 0; n--) Frame();
		}

		// What lives in the scene changes only when objects or components come, go, move or switch
		// on or off: each such change bumps version, and the lists are kept until then.
		internal static int version;
		static readonly Dictionary<Type, (int version, object list)> live = new Dictionary<Type, (int, object)>();

		/// <summary>The components of that kind on the scene's active objects.</summary>
		public static IReadOnlyList<T> Live<T>() where T : Component
		{
			if (live.TryGetValue(typeof(T), out var known) && known.version == version) return (List<T>)known.list;
			var list = objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();
			live[typeof(T)] = (version, list);
			return list;
		}

		// Scripts that have not started start first, all of them before the frame's first message.
		static void Broadcast(string message)
		{
			foreach (var b in Live<MonoBehaviour>())
			{
				if (!b.enabled || !b || !b.gameObject.activeInHierarchy) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); }
				if (message != null) Call(b, message);
			}
		}

		internal static void Wake(GameObject root)
		{
			if (building || !root.InScene) return;
			foreach (var t in root.transform.Tree().Where(t => t.gameObject.activeInHierarchy))
				foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
				{
					b.awake = true;
					Call(b, "Awake");
					if (Call(b, "Main") is IEnumerator body) StartRoutine(b, body);
				}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

		static void Step(Routine r)
		{
			routines.Remove(r);
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(r.owner, e); return; }
			if (!more) return;
			r.until = Time.now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			r.frame = frame;
			routines.Add(r);
		}

		internal static object Call(MonoBehaviour target, string name, params object[] args)
		{
			var key = (target.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out var method))
			{
				for (var t = target.GetType(); method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return null;
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(target, e.InnerException); return null; }
		}

		// As in the engine, an exception in a script is reported and the frame goes on.
		static void Report(MonoBehaviour target, Exception e)
		{
			string line = target.GetType().Name + ": " + e.GetType().Name + ": " + e.Message;
			Errors.Add(line);
			Console.Error.WriteLine(line);
		}

		internal static Type TypeNamed(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

		static void Ruin(Object o)
		{
			version++;
			if (o is GameObject g)
			{
				foreach (var t in g.transform.Tree().ToList())
				{
					t.gameObject.destroyed = true;
					foreach (var c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				g.transform.parent = null;
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			version++;
			Wake(copy);
			return (Object)map[original];
		}

		// As the engine's serializer does, a script's serialized fields are never null: strings are
		// empty, arrays have no entries and [Serializable] plain classes are made.
		internal static void Fill(object script)
		{
			for (var t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					var type = f.FieldType;
					if (f.GetValue(script) != null || f.IsNotSerialized) continue;
					if (type == typeof(string)) f.SetValue(script, "");
					else if (type.IsArray) f.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
					else if (!typeof(Object).IsAssignableFrom(type) && Attribute.IsDefined(type, typeof(SerializableAttribute))) f.SetValue(script, Activator.CreateInstance(type));
				}
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var twin = (Component)Activator.CreateInstance(c.GetType());
				twin.go = copy;
				copy.components.Add(twin);
				map[c] = twin;
			}
			foreach (var child in source.transform.children)
			{
				var childCopy = CopyTree(child.gameObject, map).transform;
				childCopy.parent = copy.transform;
				childCopy.localPosition = child.localPosition;
				childCopy.localRotation = child.localRotation;
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object) return map.TryGetValue(value, out var mapped) ? mapped : value;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			var type = value.GetType();
			// A plain class not marked Serializable is shared here by original and copy; Unity
			// does not serialize such a field, so a clone never gets the original's object.
			if (type.IsValueType || type == typeof(string) || !Attribute.IsDefined(type, typeof(SerializableAttribute))) return value;
			var plain = Activator.CreateInstance(type);
			CopyFields(value, plain, map);
			return plain;
		}
	}
}
