// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// Objects live in StandIn.Engine's scene; messages are found by reflection, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Models Unity's object model over a scene that Engine keeps. Each GameObject registers itself
	/// with Engine when built and holds its Transform as the first entry of its component list.
	/// Lookups and equality treat destroyed objects as missing, so a destroyed Object compares
	/// equal to null. Activity is worked out along the parent chain, and Engine.ActiveChanged is
	/// called only when a SetActive or SetParent call flips that result. Messages go through
	/// Messages, while coroutines, delayed invokes, creation and destruction are handed to Engine.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum HideFlags { None = 0, HideAndDontSave = 13 }

	public partial class Object
	{
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string objName = "";
		public HideFlags hideFlags;
		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if ((object)obj != null) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type t)
		{
			Object[] found = Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g))
				.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
			Array typed = Array.CreateInstance(t, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true, keep, isAsset;
		public int layer;
		public string tag = "Untagged";
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = Engine.BuildingAsset;
			components.Add(new Transform { gameObject = this });
			Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.selfActive) return false; return !isAsset; }
		}
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}
		public void SetActiveRecursively(bool value) { foreach (Transform t in transform.Subtree()) t.gameObject.SetActive(value); }
		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Engine.FindType(type)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && Engine.IsNamed(c.GetType(), type)); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
		{
			return transform.Subtree().Where(x => includeInactive || x.gameObject.activeInHierarchy).SelectMany(x => x.gameObject.GetComponents(t)).ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		/// <summary>
		/// This stub returns the first match on the object itself or any ancestor, whether or not
		/// that object is active. Unity's GetComponentInParent without includeInactive returns only
		/// components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>() { for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default(T); }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions o) { SendMessage(method, null, o); }
		public void SendMessage(string method, object value, SendMessageOptions o)
		{
			if (!Messages.Send(this, method, value) && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}
		public void SendMessageUpwards(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parent) any |= Messages.Send(t.gameObject, method, value);
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + method + " has no receiver on " + name);
		}
		public void SendMessageUpwards(string method, SendMessageOptions o) { SendMessageUpwards(method, null, o); }
		public void BroadcastMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (Transform t in transform.Subtree().ToList()) any |= Messages.Send(t.gameObject, method, value);
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + method + " has no receiver on " + name);
		}
		public void BroadcastMessage(string method, SendMessageOptions o) { BroadcastMessage(method, null, o); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>An active scene object by name, or by a path "a/b" from a root.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] p = name.TrimStart('/').Split('/');
				foreach (GameObject r in Engine.Live().Where(g => g.transform.parent == null && g.name == p[0]))
				{
					Transform t = r.transform.Find(string.Join("/", p.Skip(1)));
					if (p.Length == 1) t = r.transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
		public static GameObject CreatePrimitive(PrimitiveType t)
		{
			GameObject g = new GameObject(t.ToString());
			g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>();
			// This stub gives a SphereCollider to a Sphere and a BoxCollider to every other shape.
			// Unity gives a Capsule and a Cylinder a CapsuleCollider, and a Plane and a Quad a
			// MeshCollider.
			if (t == PrimitiveType.Sphere) g.AddComponent<SphereCollider>(); else g.AddComponent<BoxCollider>();
			return g;
		}
	}
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public partial class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>What the device's `show` prints for this component, or null.</summary>
		public virtual string Describe() { return null; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public Component GetComponent(string t) { return go.GetComponent(t); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component[] GetComponents(Type t) { return go.GetComponents(t); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool inactive) { return go.GetComponentsInChildren<T>(inactive); }
		public Component[] GetComponentsInChildren(Type t, bool inactive = false) { return go.GetComponentsInChildren(t, inactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public bool CompareTag(string t) { return go.tag == t; }
		public void SendMessage(string m) { go.SendMessage(m); }
		public void SendMessage(string m, object v) { go.SendMessage(m, v); }
		public void SendMessage(string m, object v, SendMessageOptions o) { go.SendMessage(m, v, o); }
		public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
		public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(m, v, o); }
		public void SendMessageUpwards(string m, SendMessageOptions o) { go.SendMessageUpwards(m, o); }
		public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(m, v, o); }
		public void BroadcastMessage(string m, SendMessageOptions o) { go.BroadcastMessage(m, o); }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIText guiText { get { return go.guiText; } }
	}

	public partial class Behaviour : Component
	{
		internal bool isEnabled = true, awoken, started;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && go != null && go.activeInHierarchy) Messages.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			IEnumerator e = Messages.Invoke(this, method, value, true) as IEnumerator;
			return e == null ? null : Engine.StartCoroutine(this, e, method);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(string method) { Engine.StopCoroutines(this, c => c.method == method); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.Runs(routine)); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
		public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time, -1); }
		public void InvokeRepeating(string method, float time, float rate) { Engine.AddInvoke(this, method, time, rate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string method) { Engine.CancelInvoke(this, method); }
		public bool IsInvoking(string method) { return Engine.IsInvoking(this, method); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed partial class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool keepWorld)
		{
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (keepWorld) { position = pos; rotation = rot; localScale = p == null ? scale : Div(scale, p.lossyScale); }
			if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
		}
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal IEnumerable<Transform> Subtree() { yield return this; foreach (Transform c in children.ToList()) foreach (Transform d in c.Subtree()) yield return d; }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (Transform c in children.ToList()) c.parent = null; }
		/// <summary>A direct child by name, or a path "a/b"; inactive children too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space s) { position += s == Space.Self ? rotation * v : v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z, Space s) { Translate(new Vector3(x, y, z), s); }
		public void Rotate(Vector3 e) { Rotate(e, Space.Self); }
		public void Rotate(Vector3 e, Space s) { if (s == Space.Self) localRotation = localRotation * Quaternion.Euler(e); else rotation = Quaternion.Euler(e) * rotation; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z, Space s) { Rotate(new Vector3(x, y, z), s); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform t) { LookAt(t.position); }
		public void LookAt(Vector3 p) { if ((p - position).sqrMagnitude > 1e-9f) rotation = Quaternion.LookRotation(p - position); }
		/// <summary>
		/// The up argument is ignored here, so the result is the same as LookAt(p). Unity uses up
		/// as the hint that orients the object's up axis.
		/// </summary>
		public void LookAt(Vector3 p, Vector3 up) { LookAt(p); }
	}

	public sealed partial class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string method;
		internal float waitUntil = -1;
		internal Coroutine waitFor;
		internal bool done;
		internal bool Runs(IEnumerator e) { return stack.Contains(e); }
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type a, Type b) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string s) { } }
}
