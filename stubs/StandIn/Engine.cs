// Stand-in for the Unity player loop: scenes and prefabs registered by the game's start, object life cycle
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	/// <summary>The settings, read from the environment: GAME_DATA (data folder, default ./save), GAME_SEED (random seed,
	/// default 1), GAME_LANGUAGE (the system language, default English).</summary>
	public static class Settings
	{
		public static string DataFolder = Environment.GetEnvironmentVariable("GAME_DATA") ?? "save";
		public static int Seed = int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int s) ? s : 1;
		public static string Language = Environment.GetEnvironmentVariable("GAME_LANGUAGE") ?? "English";
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static TextWriter Output = Console.Out;
		public static string DataFolder { get { Directory.CreateDirectory(Settings.DataFolder); return Settings.DataFolder; } }
		public static int Frame;
		public static float Now, RealNow;
		public static string LoadedScene = "";
		internal static bool BuildingAsset;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> assetMakers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static List<Component> deferred;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static string pendingScene;
		class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		public static void Log(string line) { Output.WriteLine(line); }
		public static void Log(string format, params object[] args) { Output.WriteLine(format, args); }
		public static void Log(object value) { Output.WriteLine(value); }

		/// <summary>Forgets every object, scene and prefab, and restarts time and Random: a new run of the program.</summary>
		public static void Reset()
		{
			objects.Clear(); scenes.Clear(); assetMakers.Clear(); assets.Clear(); coroutines.Clear(); doomed.Clear(); invokes.Clear();
			// Random is reseeded from Settings.Seed on each reset, so runs repeat the same
			// numbers, unlike Unity, which seeds Random differently at each start of the player.
			Frame = 0; Now = RealNow = 0; Time.timeScale = 1; LoadedScene = ""; pendingScene = null; deferred = null;
			Physics.Reset(); Input.Reset(); UnityEngine.Random.InitState(Settings.Seed);
		}
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		/// <summary>A prefab (or other asset) found by Resources.Load(path); built on first use, outside the scene.</summary>
		public static void RegisterPrefab(string path, Func<Object> make) { assetMakers[path] = make; assets.Remove(path); }
		/// <summary>Builds a prefab: objects made inside are assets (never awake, never updated) until instantiated.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			bool was = BuildingAsset; BuildingAsset = true;
			try { return make(); } finally { BuildingAsset = was; }
		}
		public static Object Asset(string path)
		{
			if (assets.TryGetValue(path, out Object o)) return o;
			if (!assetMakers.TryGetValue(path, out Func<Object> make)) return null;
			bool was = BuildingAsset; BuildingAsset = true;
			try { return assets[path] = make(); } finally { BuildingAsset = was; }
		}

		internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
		public static IEnumerable<GameObject> Roots() { return Live().Where(g => g.transform.parent == null); }

		internal static void Added(Component c)
		{
			if (c.go.isAsset) return;
			if (deferred != null) deferred.Add(c);
			else if (c.go.activeInHierarchy) Wake(c);
		}
		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (c.destroyed || b == null || b.awoken) return;
			b.awoken = true;
			Messages.Call(b, "Awake");
			if (b.isEnabled && !b.destroyed && b.go.activeInHierarchy) Messages.Call(b, "OnEnable");
		}
		/// <summary>Runs work with Awake deferred until all of it is built, as Unity does for a scene or a prefab copy.</summary>
		public static void Batch(Action build)
		{
			if (deferred != null) { build(); return; }
			deferred = new List<Component>();
			try { build(); }
			finally
			{
				List<Component> all = deferred; deferred = null;
				foreach (Component c in all) if (!c.destroyed && c.go.activeInHierarchy) Wake(c);
			}
		}
		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (g.isAsset || deferred != null) return;
			foreach (Transform t in g.transform.Subtree().ToList())
			{
				if (t.gameObject.selfActive != true && t != g.transform) continue;
				foreach (Component c in t.gameObject.components.ToList())
				{
					Behaviour b = c as Behaviour;
					if (b == null || c.destroyed) continue;
					if (nowActive) { if (!b.awoken) Wake(b); else if (b.isEnabled) Messages.Call(b, "OnEnable"); }
					else if (b.awoken && b.isEnabled)
					{
						Messages.Call(b, "OnDisable");
						if (b is MonoBehaviour m) StopCoroutines(m, x => true);
					}
				}
			}
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in SafeTypes(a)) if (t.Name == name || t.FullName == name) return t;
			throw new ArgumentException("no component type " + name);
		}
		static Type[] SafeTypes(Assembly a) { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } }
		internal static bool IsNamed(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true; return false; }

		// ---- Instantiate: a deep copy of the object tree, references inside the tree re-pointed ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Any Object that is neither a GameObject nor a Component comes back as the same
			// instance, unlike Unity, which returns a new copy of it.
			if (src == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Batch(() =>
			{
				bool was = BuildingAsset; BuildingAsset = false;
				try
				{
					copy = CopyTree(src, null, map);
					copy.name = src.name + "(Clone)";
					if (pos.HasValue) copy.transform.localPosition = pos.Value;
					if (rot.HasValue) copy.transform.localRotation = rot.Value;
					foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				}
				finally { BuildingAsset = was; }
			});
			return original is Component ? map[original] : copy;
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			g.selfActive = src.selfActive;
			map[src] = g; map[src.transform] = g.transform;
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Skip(1).Where(c => !c.destroyed))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children.ToList()) if (!child.destroyed) CopyTree(child.gameObject, g.transform, map);
			foreach (Component n in g.components.Skip(1)) Added(n);
			return g;
		}
		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool stand = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!stand && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (!stand && !Serializable(f.FieldType)) continue;
					f.SetValue(to, Repoint(f.GetValue(from), map));
				}
		}
		static bool Serializable(Type t)
		{
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>);
			return !typeof(Delegate).IsAssignableFrom(t) && !(t.IsInterface && t != typeof(IList));
		}
		static object Repoint(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Repoint(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) c.Add(Repoint(x, map));
				return c;
			}
			return v;
		}

		// ---- Destroy ----
		internal static void Destroy(Object o, float delay) { if (!doomed.Any(d => ReferenceEquals(d.obj, o))) doomed.Add((o, Now + delay)); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToList()) Unmake(c, active);
				g.destroyed = true;
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c && !(c is Transform))
			{
				Unmake(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Unmake(Component c, bool active)
		{
			if (c is Behaviour b && b.awoken && !c.destroyed)
			{
				if (active && b.isEnabled) Messages.Call(b, "OnDisable");
				Messages.Call(b, "OnDestroy");
			}
			if (c is MonoBehaviour m) { StopCoroutines(m, x => true); CancelInvoke(m, null); }
			c.destroyed = true;
		}

		// ---- Coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string method)
		{
			Coroutine c = new Coroutine { owner = owner, method = method };
			c.stack.Push(e);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}
		static void Advance(Coroutine c)
		{
			while (!c.done && c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext()) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				if (y is WaitForSeconds w) c.waitUntil = Now + w.seconds;
				else if (y is Coroutine other && !other.done) c.waitFor = other;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.owner.destroyed || c.owner.go == null || !c.owner.go.activeInHierarchy) continue;
				if (c.waitUntil >= 0 && Now < c.waitUntil - 1e-5f) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				c.waitUntil = -1; c.waitFor = null;
				Advance(c);
			}
		}
		internal static void AddInvoke(MonoBehaviour m, string method, float t, float rate) { invokes.Add(new Invocation { owner = m, method = method, at = Now + t, rate = rate }); }
		internal static void CancelInvoke(MonoBehaviour m, string method) { invokes.RemoveAll(i => i.owner == (object)m && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour m, string method) { return invokes.Any(i => i.owner == (object)m && (method == null || i.method == method)); }
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => Now >= i.at - 1e-5f).ToList())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (!i.owner.go.activeInHierarchy) continue;
				if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, FrameTime);
				Messages.Invoke(i.owner, i.method, null, false);
			}
		}

		// ---- Scenes and the frame ----
		public static void LoadLevel(string name)
		{
			// An unregistered scene throws here, unlike Unity, which logs an error and does not
			// load anything.
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingScene = name;
		}
		/// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, then the scene is built and woken.</summary>
		public static void LoadNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingScene = null;
			foreach (GameObject g in Roots().Where(g => !g.keep)) DestroyNow(g);
			doomed.RemoveAll(d => d.obj.destroyed);
			LoadedScene = name;
			Time.levelLoadedAt = Now;
			Batch(build);
			Log("-- scene " + name);
		}
		static IEnumerable<Behaviour> Running()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<Behaviour>()
				.Where(b => b.isEnabled && b.awoken && !b.destroyed).ToList();
		}
		/// <summary>One frame: time moves on, Start, Update, coroutines, Invoke, LateUpdate, triggers, destruction, scene load.</summary>
		public static void Step()
		{
			Frame++;
			// Every frame lasts exactly FrameTime, so deltaTime is always FrameTime times
			// timeScale and RealNow grows by FrameTime, unlike Unity, where both follow the real
			// time each frame took.
			Time.deltaTime = FrameTime * Time.timeScale;
			Now += Time.deltaTime; RealNow += FrameTime;
			foreach (Behaviour b in Running()) if (!b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					if (Messages.Invoke(b, "Start", null, false) is IEnumerator e && b is MonoBehaviour m) StartCoroutine(m, e, "Start");
				}
			foreach (Behaviour b in Running()) if (b.started && b.isActiveAndEnabled) Messages.Call(b, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in Running()) if (b.started && b.isActiveAndEnabled) Messages.Call(b, "LateUpdate");
			// Trigger messages are sent after LateUpdate here, unlike Unity, which sends them in
			// the physics step that comes before Update.
			Physics.Triggers();
			foreach (var d in doomed.Where(d => Now >= d.at - 1e-5f).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
			Input.EndFrame();
			if (pendingScene != null) LoadNow(pendingScene);
		}
		/// <summary>The program ends: OnApplicationQuit to every script, then every object is destroyed (OnDestroy).</summary>
		public static void Quit()
		{
			foreach (Behaviour b in Running()) Messages.Call(b, "OnApplicationQuit");
			foreach (GameObject g in Roots()) DestroyNow(g);
		}
		public static void Run(float seconds) { for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < n; i++) Step(); }
	}

	/// <summary>Unity's messages: a method found by name on the component's class or its bases, public or not.</summary>
	public static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		public static MethodInfo Find(Type t, string name)
		{
			if (cache.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(i => i.Name == name && i.GetParameters().Length <= 1).OrderBy(i => i.GetParameters().Length).FirstOrDefault();
			return cache[(t, name)] = m;
		}
		internal static void Call(Component c, string name) { Invoke(c, name, null, true); }
		/// <summary>Calls the method with the value (or with none when it takes none); an IEnumerator is started as a coroutine
		/// unless raw is set. Returns what the method returned.</summary>
		public static object Invoke(Component c, string name, object value, bool raw)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object r;
			try { r = m.Invoke(c, args); }
			catch (TargetInvocationException e) when (!(e.InnerException is ExitException))
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (!raw && name != "Start" && r is IEnumerator e2 && c is MonoBehaviour mb) Engine.StartCoroutine(mb, e2, name);
			return r;
		}
		/// <summary>SendMessage to every script of an active object; true if one had the method.</summary>
		public static bool Send(GameObject g, string name, object value)
		{
			if (!g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.components.ToList())
				if (!(c is Transform) && !c.destroyed && Find(c.GetType(), name) != null) { any = true; Invoke(c, name, value, false); }
			return any;
		}
	}

	/// <summary>Thrown by Application.Quit to end the run loop.</summary>
	public class ExitException : Exception { }
}
