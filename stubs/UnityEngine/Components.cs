// Stand-in for Unity's cameras, renderers, materials, meshes, audio, animation, particles, GUI elements and NavMeshAgent.
// They hold their values and draw or play nothing; Camera projects with one simple model (below); Animation sends its clips'
// events as they play; NavMeshAgent moves straight to its destination at its speed.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TransparencySortMode { Default, Perspective, Orthographic }
	/// <summary>The projection model of the stand-in: the camera looks straight down the y axis. A screen point (x, y)
	/// stands over the world point (x, z): world = camera + (screen - centre) * k, with k the world units per pixel,
	/// 2 * orthographicSize / Screen.height for an orthographic camera, else 2 * height * tan(fov / 2) / Screen.height with
	/// height the camera's y (at least 1). A screen point's z is the depth below the camera.</summary>
	public partial class Camera : Behaviour
	{
		public float depth, fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000, aspect = 1.5f;
		public bool orthographic;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode;
		public RenderTexture targetTexture;
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }
		/// <summary>
		/// With no enabled camera tagged MainCamera this falls back to the enabled camera of lowest
		/// depth, unlike Unity, which gives null.
		/// </summary>
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera") ?? allCameras.FirstOrDefault(); } }
		/// <summary>
		/// Gives main at all times, unlike Unity, where current is the camera now rendering and
		/// null outside rendering.
		/// </summary>
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).OrderBy(c => c.depth).ToArray(); } }
		float Scale { get { return (orthographic ? 2 * orthographicSize : 2 * Mathf.Max(1, transform.position.y) * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2)) / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position; float k = Scale;
			return new Vector3(Screen.width / 2f + (w.x - c.x) / k, Screen.height / 2f + (w.z - c.z) / k, c.y - w.y);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position; float k = Scale;
			return new Vector3(c.x + (s.x - Screen.width / 2f) * k, c.y - s.z, c.z + (s.y - Screen.height / 2f) * k);
		}
		public Ray ScreenPointToRay(Vector3 s) { Vector3 p = ScreenToWorldPoint(new Vector3(s.x, s.y, 0)); return new Ray(p, Vector3.down); }
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
		public void Render() { }
	}
	public partial class Texture : Object { public int width = 1, height = 1; public FilterMode filterMode; public TextureWrapMode wrapMode; }
	public partial class Texture2D : Texture { public Texture2D() { } public Texture2D(int w, int h) { width = w; height = h; } }
	public partial class RenderTexture : Texture { }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public partial class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public partial class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Shader shader;
		public int renderQueue;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		/// <summary>
		/// Copies only name, colour, main texture and shader, unlike Unity, which copies every
		/// property, including texture offset and scale, render queue and values set with SetFloat.
		/// </summary>
		public Material(Material m) { name = m.name; color = m.color; mainTexture = m.mainTexture; shader = m.shader; }
		public Material(Shader s) { shader = s; }
		public void SetColor(string p, Color c) { if (p == "_Color") color = c; props[p] = c; }
		public Color GetColor(string p) { return p == "_Color" ? color : props.TryGetValue(p, out object v) ? (Color)v : Color.clear; }
		public void SetFloat(string p, float f) { props[p] = f; }
		public float GetFloat(string p) { return props.TryGetValue(p, out object v) ? (float)v : 0; }
		public void SetTexture(string p, Texture t) { if (p == "_MainTex") mainTexture = t; props[p] = t; }
		/// <summary>
		/// A property other than _MainTex is ignored, unlike Unity, which sets the offset of the
		/// named texture.
		/// </summary>
		public void SetTextureOffset(string p, Vector2 o) { if (p == "_MainTex") mainTextureOffset = o; }
		/// <summary>
		/// Always true, unlike Unity, which gives false when the material's shader lacks the
		/// property.
		/// </summary>
		public bool HasProperty(string p) { return true; }
	}
	public partial class Renderer : Component
	{
		public bool enabled = true, castShadows, receiveShadows;
		public Material[] sharedMaterials = { new Material() };
		public Material sharedMaterial { get { return sharedMaterials.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }
		/// <summary>
		/// Gives the shared material itself, unlike Unity, where material makes and returns a copy
		/// used only by this renderer; changes here reach every renderer sharing it.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		/// <summary>
		/// Unity asks whether any camera sees the renderer; here being enabled and active in the
		/// hierarchy is enough.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// A box of the object's scale around its position, unlike Unity, which bounds the rendered
		/// geometry in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public int sortingOrder;
	}
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public partial class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[0];
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public void SetVertexCount(int n) { Array.Resize(ref positions, n); }
		public void SetPosition(int i, Vector3 p) { positions[i] = p; }
		public void SetColors(Color a, Color b) { startColor = a; endColor = b; }
		public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
	}
	public partial class TrailRenderer : Renderer { public float time, startWidth, endWidth; }
	public partial class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public Color32[] colors32 = new Color32[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds() { if (vertices.Length > 0) { bounds = new Bounds(vertices[0], Vector3.zero); foreach (Vector3 v in vertices) bounds.Encapsulate(new Bounds(v, Vector3.zero)); } }
		/// <summary>
		/// Leaves normals as they are, unlike Unity, which computes them from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
		public void MarkDynamic() { }
	}
	public partial class MeshFilter : Component { public Mesh sharedMesh = new Mesh(); public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } } }
	public partial class Projector : Behaviour { public Material material = new Material(); public bool orthoGraphic { get { return orthographic; } set { orthographic = value; } } public bool orthographic; public float orthographicSize = 10, nearClipPlane = 0.1f, farClipPlane = 100, fieldOfView = 60; public float orthoGraphicSize { get { return orthographicSize; } set { orthographicSize = value; } } }
	public partial class GUIElement : Behaviour { }
	public partial class GUITexture : GUIElement { public Rect pixelInset; public Color color = Color.gray; public Texture texture; }
	public partial class GUIText : GUIElement { public string text = ""; public Color color = Color.white; public override string Describe() { return "text \"" + text + "\""; } }
	/// <summary>Immediate-mode GUI draws nothing here; a button is never pressed.</summary>
	public static partial class GUILayout
	{
		public static void Label(string text) { }
		public static bool Button(string text) { return false; }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
	public partial class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; }

	public partial class AudioClip : Object { public float length = 1; }
	/// <summary>Plays nothing; isPlaying holds for the clip's length of simulated time, or while it loops.</summary>
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time, minDistance = 1, maxDistance = 500;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
		float until = -1;
		public bool isPlaying { get { return until >= 0 && (loop || Engine.Now < until); } }
		public void Play() { until = Engine.Now + (clip != null ? clip.length : 0); }
		public void Play(ulong delay) { Play(); }
		public void Stop() { until = -1; }
		/// <summary>
		/// Ends play as Stop does, unlike Unity, which keeps the playback position to resume from.
		/// </summary>
		public void Pause() { until = -1; }
		public override string Describe() { return "audio " + (clip != null ? clip.name : "none") + (isPlaying ? " playing" : "") + " volume " + volume.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v) { }
		void Awake() { if (playOnAwake && clip != null) Play(); }
	}
	public partial class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer, StopAll }
	public enum QueueMode { CompleteOthers, PlayNow }
	/// <summary>A clip: its length, wrap mode and the events sent while it plays.</summary>
	public partial class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}
	public partial class AnimationState
	{
		public string name;
		public float speed = 1, time, length = 1, weight = 1;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationClip clip;
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}
	public partial class AnimationEvent
	{
		public string functionName = "", stringParameter = "";
		public int intParameter;
		public float floatParameter, time;
		public Object objectReferenceParameter;
		public AnimationState animationState;
	}
	/// <summary>Draws nothing. The playing clip's time runs on in simulated time (times its speed), and as it passes an event of
	/// the clip, the event's function is called, as Unity does, on the scripts of this object (with the AnimationEvent, or its
	/// int, float, string or object parameter, as the method takes). A clip added with AddClip gives its state's length, wrap
	/// mode and events; any other name plays as a clip of 1 s without events.</summary>
	public partial class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		string current;
		public AnimationState this[string name]
		{
			get
			{
				if (states.TryGetValue(name, out AnimationState s)) return s;
				states[name] = s = new AnimationState { name = name, clip = clips.Find(c => c.name == name) };
				if (s.clip != null) { s.length = s.clip.length; s.wrapMode = s.clip.wrapMode; }
				return s;
			}
		}
		public void AddClip(AnimationClip c, string newName) { c.name = newName; clips.RemoveAll(x => x.name == newName); clips.Add(c); states.Remove(newName); }
		bool Loops(AnimationState s)
		{
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			// PingPong counts as a plain loop here, so its clip time and events run forward every
			// cycle, unlike Unity, which plays alternate cycles backward.
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever;
		}
		public bool isPlaying { get { return current != null && IsPlaying(current); } }
		public bool IsPlaying(string name) { return current == name && (Loops(this[name]) || this[name].time < this[name].length); }
		public bool Play() { return current != null && Play(current); }
		/// <summary>
		/// Gives true even for a name with no clip, unlike Unity, which gives false and plays
		/// nothing.
		/// </summary>
		public bool Play(string name) { current = name; this[name].time = 0; this[name].enabled = true; return true; }
		public bool Play(string name, PlayMode m) { return Play(name); }
		/// <summary>
		/// Switches at once with no fade, whatever the fade time, unlike Unity, which blends from
		/// the playing clip.
		/// </summary>
		public void CrossFade(string name) { if (current != name || !IsPlaying(name)) Play(name); }
		public void CrossFade(string name, float fade) { CrossFade(name); }
		public void CrossFade(string name, float fade, PlayMode m) { CrossFade(name); }
		/// <summary>
		/// Starts the clip at once, unlike Unity, which waits for the playing clip to finish.
		/// </summary>
		public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
		public void Blend(string name, float w = 1, float fade = 0.3f) { }
		public void Stop() { current = null; }
		public void Stop(string name) { if (current == name) current = null; }
		public void Sample() { }
		public AnimationClip GetClip(string name) { return this[name].clip ?? new AnimationClip { name = name, length = this[name].length }; }
		public System.Collections.IEnumerator GetEnumerator() { clips.ForEach(c => _ = this[c.name]); return states.Values.ToList().GetEnumerator(); }

		void Update()
		{
			if (current == null) return;
			string name = current;
			AnimationState s = this[name];
			float a = s.time, b = a + Time.deltaTime * Math.Abs(s.speed);
			s.time = b;
			if (s.clip == null || s.length <= 0) return;
			for (int k = (int)(a / s.length); k <= (int)(b / s.length) && (k == 0 || Loops(s)); k++)
				foreach (AnimationEvent e in s.clip.events.ToList())
				{
					float t = k * s.length + e.time;
					if (t < a || t >= b) continue;
					if (current != name || s.time != b || destroyed || !gameObject.activeInHierarchy) return;
					e.animationState = s;
					foreach (Component c in gameObject.GetComponents<Component>())
					{
						System.Reflection.ParameterInfo[] ps = Messages.Find(c.GetType(), e.functionName)?.GetParameters();
						if (ps == null || c.destroyed) continue;
						Type p = ps.Length == 1 ? ps[0].ParameterType : null;
						object v = p == typeof(AnimationEvent) ? e : p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter
							: p == typeof(string) ? (object)e.stringParameter : e.objectReferenceParameter;
						Messages.Invoke(c, e.functionName, v, false);
					}
				}
		}
	}

	public partial class ParticleSystem : Component
	{
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float startLifetime = 5, startSpeed = 5, startSize = 1, duration = 5, emissionRate = 10, playbackSpeed = 1, startDelay, gravityModifier;
		public Color startColor = Color.white;
		public int particleCount;
		float until = -1;
		public bool isPlaying { get { return until >= 0 && (loop || Engine.Now < until); } }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { Play(true); }
		public void Play(bool children) { until = Engine.Now + duration + startLifetime; }
		public void Stop() { until = -1; }
		public void Stop(bool children) { until = -1; }
		/// <summary>
		/// Does nothing, so the system keeps playing, unlike Unity, which freezes it.
		/// </summary>
		public void Pause() { }
		public void Clear() { }
		public void Emit(int n) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool children) { return isPlaying; }
		public void Simulate(float t) { }
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
	public partial class NavMeshPath { public Vector3[] corners = new Vector3[0]; public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid; public void ClearCorners() { corners = new Vector3[0]; } }
	public partial struct NavMeshHit { public Vector3 position, normal; public float distance; public bool hit; public int mask; }
	/// <summary>No mesh: every point is on it and every path is the straight line.</summary>
	public static partial class NavMesh
	{
		public const int AllAreas = -1;
		public static bool SamplePosition(Vector3 p, out NavMeshHit hit, float maxDistance, int mask) { hit = new NavMeshHit { position = p, hit = true, mask = mask }; return true; }
		public static bool CalculatePath(Vector3 a, Vector3 b, int mask, NavMeshPath path) { path.corners = new[] { a, b }; path.status = NavMeshPathStatus.PathComplete; return true; }
		public static bool Raycast(Vector3 a, Vector3 b, out NavMeshHit hit, int mask) { hit = new NavMeshHit { position = b }; return false; }
	}
	/// <summary>Moves its object straight to its destination at its speed, turning to face where it goes.</summary>
	public partial class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120, acceleration = 8, stoppingDistance, radius = 0.5f, height = 2, baseOffset;
		public int avoidancePriority = 50, walkableMask = -1;
		public bool updatePosition = true, updateRotation = true, autoBraking = true, autoRepath = true;
		public ObstacleAvoidanceType obstacleAvoidanceType;
		public Vector3 velocity;
		bool moving, stopped;
		Vector3 target;
		NavMeshPath current;
		public Vector3 destination { get { return moving ? target : transform.position; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 p) { target = p; moving = true; current = null; return true; }
		public bool hasPath { get { return moving; } }
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return true; } }
		public Vector3 pathEndPosition { get { return moving ? target : transform.position; } }
		public float remainingDistance { get { return moving ? Flat(target - transform.position).magnitude : 0; } }
		public NavMeshPath path
		{
			get { if (current == null) { current = new NavMeshPath(); NavMesh.CalculatePath(transform.position, destination, walkableMask, current); } return current; }
			set { SetPath(value); }
		}
		public bool SetPath(NavMeshPath p) { if (p == null || p.corners.Length == 0) return false; SetDestination(p.corners[p.corners.Length - 1]); current = p; return true; }
		public bool CalculatePath(Vector3 p, NavMeshPath path) { return NavMesh.CalculatePath(transform.position, p, walkableMask, path); }
		public void ResetPath() { moving = false; velocity = Vector3.zero; }
		public void Stop() { stopped = true; velocity = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { stopped = false; }
		public bool isStopped { get { return stopped; } set { stopped = value; } }
		public void Warp(Vector3 p) { transform.position = p; }
		public void Move(Vector3 offset) { transform.position += offset; }
		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }
		void Update()
		{
			if (!moving || stopped) { velocity = Vector3.zero; return; }
			Vector3 to = Flat(target - transform.position);
			float d = to.magnitude, step = speed * Time.deltaTime;
			if (d <= Mathf.Max(stoppingDistance, 1e-3f)) { velocity = Vector3.zero; return; }
			// Runs at full speed from the first frame and stops without braking, ignoring
			// acceleration and autoBraking, unlike Unity, which speeds up and slows down by
			// acceleration.
			Vector3 move = to / d * Mathf.Min(step, d);
			velocity = Time.deltaTime > 0 ? move / Time.deltaTime : Vector3.zero;
			if (updatePosition) transform.position += move;
			// Faces the way it moves at once, ignoring angularSpeed, unlike Unity, which turns at
			// most angularSpeed degrees per second.
			if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
		}
	}
	public partial class NavMeshObstacle : Behaviour { public float radius = 0.5f, height = 1; public bool carving; }
}
