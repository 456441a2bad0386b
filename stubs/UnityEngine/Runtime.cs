// Stand-in for Unity's static services: Time (simulated), Application (scenes from the start's registry), Input (fed by
// the device's commands), Screen, Debug (standard output), Resources (registered prefabs, else blank placeholders),
// PlayerPrefs (a file in the data folder), LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float timeScale = 1;
		public static float deltaTime = Engine.FrameTime;
		public static float fixedDeltaTime = 0.02f;
		internal static float levelLoadedAt;
		public static float time { get { return Engine.Now; } }
		public static float timeSinceLevelLoad { get { return Engine.Now - levelLoadedAt; } }
		public static float realtimeSinceStartup { get { return Engine.RealNow; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static int frameCount { get { return Engine.Frame; } }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Russian, Spanish, Unknown }

	public static partial class Application
	{
		/// <summary>
		/// Always Android, whatever the host.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage
		{
			get { return Enum.TryParse(Settings.Language, true, out SystemLanguage l) ? l : SystemLanguage.Unknown; }
		}
		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate;
		public static bool runInBackground;
		public static string persistentDataPath { get { return Path.GetFullPath(Engine.DataFolder); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Only logs the address; nothing opens.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("open url: " + url); }
		/// <summary>
		/// Throws at once, where Unity returns and quits later.
		/// </summary>
		public static void Quit() { Engine.Log("quit"); throw new ExitException(); }
	}

	public static partial class Screen
	{
		public static int width = 960, height = 640;
		public static float dpi = 160;
		public static bool sleepTimeout;
	}

	public static partial class Debug
	{
		public static void Log(object message) { Engine.Log(message?.ToString() ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Log("warning: " + message); }
		public static void LogError(object message) { Engine.Log("error: " + message); }
		public static void LogException(Exception e) { Engine.Log("exception: " + e); }
		/// <summary>
		/// The Draw methods draw nothing; Unity shows the lines in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float t) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
		public static void Break() { }
	}

	public static partial class Resources
	{
		/// <summary>The prefab that the start registered under the path; else a blank placeholder of the kind the path names
		/// (missing art, sound or model).</summary>
		public static Object Load(string path)
		{
			Object o = Engine.Asset(path);
			if (o != null) return o;
			if (path.StartsWith("Sound/")) return new AudioClip { name = path };
			if (path.ToLowerInvariant().Contains("material")) return new Material { name = path };
			return Engine.Prefab(() => new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
		}
		/// <summary>
		/// A found asset of another type also gives a blank of the asked type, built even through a
		/// non-public constructor; Unity gives null for a missing or mismatched asset.
		/// </summary>
		public static Object Load(string path, Type t) { Object o = Engine.Asset(path); return o != null && t.IsInstanceOfType(o) ? o : Blank(path, t); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		static Object Blank(string path, Type t)
		{
			if (t == typeof(GameObject) || t == typeof(Object)) return Load(path);
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = path;
			return o;
		}
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in PlayerPrefs.json in the data folder, written at each change.</summary>
	public static partial class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Engine.DataFolder, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != File)
				{
					loadedFrom = File;
					values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
				}
				return values;
			}
		}
		static string loadedFrom;
		static void Set(string k, string v) { Values[k] = v; Save(); }
		public static void Save() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values)); }
		public static string GetString(string k) { return GetString(k, ""); }
		public static string GetString(string k, string d) { return Values.TryGetValue(k, out string v) ? v : d; }
		public static void SetString(string k, string v) { Set(k, v); }
		public static int GetInt(string k, int d = 0) { return Values.TryGetValue(k, out string v) && int.TryParse(v, out int i) ? i : d; }
		public static void SetInt(string k, int v) { Set(k, v.ToString()); }
		public static float GetFloat(string k, float d = 0) { return Values.TryGetValue(k, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : d; }
		public static void SetFloat(string k, float v) { Set(k, v.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static bool HasKey(string k) { return Values.ContainsKey(k); }
		public static void DeleteKey(string k) { Values.Remove(k); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public partial struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>The built-in layers, then each new name gets the next free layer from 8 on.</summary>
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			// An unknown name is added rather than giving -1 as Unity does.
			if (i < 0) { names.Add(name); i = names.Count - 1; }
			return i;
		}
		public static string LayerToName(int i) { return i < names.Count ? names[i] : ""; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public partial struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}
	public enum KeyCode { None, Escape, Return, Space, Backspace, Mouse0, Mouse1 }

	/// <summary>Fed by the device's commands: a touch and the mouse at a screen point, for one frame down and one up.</summary>
	public static partial class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<int> down = new HashSet<int>(), up = new HashSet<int>(), held = new HashSet<int>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static Touch[] touchesArray { get { return touches.ToArray(); } }
		public static bool GetMouseButtonDown(int b) { return down.Contains(b); }
		public static bool GetMouseButtonUp(int b) { return up.Contains(b); }
		public static bool GetMouseButton(int b) { return held.Contains(b); }
		public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
		/// <summary>
		/// True only in the frame Key was called, unlike Unity, where it stays true while the key
		/// is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return keysDown.Contains(k); }
		/// <summary>
		/// 0 for any name; Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { return 0; }

		static bool finger;
		/// <summary>A finger (and the mouse's left button) goes down at the screen point; the mouse alone unless finger.</summary>
		public static void Press(Vector2 p, bool finger = true)
		{
			mousePosition = p; down.Add(0); held.Add(0); Input.finger = finger;
			touches.Clear(); if (finger) touches.Add(new Touch { position = p, phase = TouchPhase.Began, tapCount = 1 });
		}
		/// <summary>The finger (or the mouse) moves to the point, held; the mouse alone (the finger off the glass) unless finger.</summary>
		public static void Move(Vector2 p, bool finger = true)
		{
			Vector2 d = p - (Vector2)mousePosition; mousePosition = p; held.Add(0); Input.finger &= finger;
			touches.Clear(); if (Input.finger) touches.Add(new Touch { position = p, deltaPosition = d, phase = TouchPhase.Moved, tapCount = 1, deltaTime = Engine.FrameTime });
		}
		/// <summary>The finger (or the mouse button) lifts where it is.</summary>
		public static void Release()
		{
			up.Add(0); held.Remove(0);
			touches.Clear(); if (finger) touches.Add(new Touch { position = mousePosition, phase = TouchPhase.Ended, tapCount = 1 });
		}
		public static void Key(KeyCode k) { keysDown.Add(k); keysUp.Add(k); }
		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); keysUp.Clear(); keysDown.Clear();
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touches.RemoveAt(i);
				else { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touches[i] = t; }
			}
		}
		internal static void Reset() { touches.Clear(); down.Clear(); up.Clear(); held.Clear(); keysUp.Clear(); keysDown.Clear(); }
	}
}
