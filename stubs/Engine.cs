// Stand-in for the Unity engine's player loop, scene loading and object copying. Not part of
// Unity's API: the host (example/) drives it through this class. Plain, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		/// <summary>Scene builders by name; a builder makes the scene's objects and sets their fields.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static TextWriter Out = Console.Out;
		public static string Scene;
		public static bool Quit;
		public static int FrameCount;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool building;
		internal static string pendingLoad;
		internal static double time, realtime, accumulator;
		internal static float timeScale = 1, deltaTime;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string lastLine;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		/// <summary>Forgets every object and all engine state, for a fresh run.</summary>
		public static void Reset()
		{
			objects.Clear(); pendingDestroy.Clear(); routines.Clear();
			time = realtime = accumulator = 0; timeScale = 1; deltaTime = 0;
			Scene = pendingLoad = lastLine = null; Quit = false; FrameCount = 0;
			Input.values.Clear(); Input.down.Clear(); GUI.Clear(); iTween.tweens.Clear();
			AudioListener.volume = 1; AudioListener.pause = false; Random.InitState(1);
			PlayerPrefs.values = null; Physics.touching.Clear();
		}

		public static void Print(string line)
		{
			if ((line.StartsWith("[log]") || line.StartsWith("[error]")) && line == lastLine) return;
			lastLine = line;
			Out.WriteLine(line);
		}

		/// <summary>Marks an object (and its children) as a prefab: outside the scene, never
		/// found or updated, only instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (var t in go.transform.Walk()) t.gameObject.inScene = false;
			return go;
		}

		/// <summary>Loads a scene at once (the host's start and `load` command).</summary>
		public static void Load(string scene)
		{
			Application.LoadLevel(scene);
			LoadPending();
		}

		static void LoadPending()
		{
			if (pendingLoad == null) return;
			var name = pendingLoad;
			pendingLoad = null;
			foreach (var go in objects.Where(o => o.inScene && o.transform.parentField == null && !o.keep).ToList()) Kill(go);
			routines.RemoveAll(r => !r.owner);
			iTween.tweens.RemoveAll(t => !t.target);
			int first = objects.Count;
			building = true;
			try { Scenes[name](); }
			finally { building = false; }
			Scene = name;
			Print("[scene] " + name);
			foreach (var go in objects.Skip(first).Where(o => o.inScene).ToList()) foreach (var c in go.components.ToList()) Awake(c);
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0 && !Quit; i--) Frame();
		}

		/// <summary>The live components of a type in the scene.</summary>
		public static IEnumerable<T> Find<T>() where T : Component => objects.Where(o => o.inScene && !o.destroyed).SelectMany(o => o.components).OfType<T>().Where(c => !c.destroyed).ToList();

		static IEnumerable<MonoBehaviour> Scripts() => objects.Where(o => o.inScene && !o.destroyed).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		static bool Live(MonoBehaviour b) => !b.destroyed && !b.gameObject.destroyed && b.gameObject.inScene && b.enabled;

		static void StartIfNeeded(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			Send(b, "Start");
			Send(b, "Main");
		}

		/// <summary>One frame: fixed steps with physics, Update, coroutines, tweens, OnGUI, then
		/// pending destroys and a pending scene load.</summary>
		public static void Frame()
		{
			FrameCount++;
			realtime += Step;
			double dt = Step * (double)timeScale;
			time += dt;
			accumulator += dt;
			while (accumulator >= Step - 1e-9)
			{
				accumulator -= Step;
				deltaTime = Step;
				foreach (var b in Scripts()) if (Live(b)) { StartIfNeeded(b); if (Live(b)) Send(b, "FixedUpdate"); }
				Physics.Simulate();
			}
			deltaTime = (float)dt;
			foreach (var b in Scripts()) if (Live(b)) { StartIfNeeded(b); if (Live(b)) Send(b, "Update"); }
			foreach (var r in routines.ToList())
				if (r.frame < FrameCount && r.resumeAt <= time + 1e-12 && r.owner && r.owner.gameObject) Resume(r);
			routines.RemoveAll(r => r.body == null || !r.owner);
			iTween.Advance((float)dt, Step);
			AudioSource.Advance();
			GUI.Clear();
			foreach (var b in Scripts()) if (Live(b)) Send(b, "OnGUI");
			foreach (var o in pendingDestroy.ToList()) Kill(o);
			pendingDestroy.Clear();
			LoadPending();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
			return new Coroutine();
		}

		static void Resume(Routine r)
		{
			r.frame = FrameCount;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Error(r.owner, "Coroutine", e); more = false; }
			if (!more) { r.body = null; return; }
			// Only WaitForSeconds delays resumption. Any other yielded value, such as a nested
			// coroutine or WaitForEndOfFrame, resumes on the next frame after Update, whereas
			// Unity waits for the nested coroutine to finish or for the end of the frame.
			r.resumeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		/// <summary>
		/// This sends no OnDisable or OnDestroy message to the destroyed scripts, which Unity does
		/// before removing them.
		/// </summary>
		internal static void Kill(Object o)
		{
			if (o is GameObject go)
			{
				foreach (var t in go.transform.Walk().ToList())
				{
					t.gameObject.destroyed = true;
					foreach (var c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parentField?.children.Remove(go.transform);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		static MethodInfo Message(Type type, string name, int args)
		{
			if (messages.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return messages[(type, name)] = m;
		}

		/// <summary>Calls a message by name, whatever its access; an exception is printed like
		/// Unity's console and the game goes on.</summary>
		internal static void Send(Component c, string name, params object[] args)
		{
			var m = Message(c.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				var result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Error(c, name, e.InnerException); }
		}

		static void Error(Component c, string name, Exception e) => Print("[error] " + c.GetType().Name + "." + name + ": " + e.Message);

		internal static void Awake(Component c) => Send(c, "Awake");

		internal static void AwakeAll(GameObject go)
		{
			foreach (var t in go.transform.Walk().ToList()) foreach (var c in t.gameObject.components.ToList()) Awake(c);
		}

		/// <summary>Copies an object with its children and components; references that lead
		/// inside the original point at the copy's own parts.</summary>
		internal static GameObject Copy(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			if (parent != null) { go.transform.parentField = parent; parent.children.Add(go.transform); }
			foreach (var child in source.transform.children.Where(t => !t.destroyed)) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || !(f.IsPublic || t.Assembly == typeof(Engine).Assembly)) continue;
					var type = f.FieldType;
					// List<T> fields and custom serializable classes are left out, though Unity's
					// Instantiate clones both; such a field in the copy keeps the value its
					// constructor or initializer gave.
					bool serial = type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsArray || type.Namespace == "UnityEngine";
					if (serial) f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (value is System.Array a)
			{
				var b = (System.Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			return value;
		}
	}
}
