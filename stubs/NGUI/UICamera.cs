// Stand-in for NGUI's UICamera: the device's click and drag reach the touched object through it, as NGUI's events.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The layers whose objects this camera sends events to (with its camera's culling mask).</summary>
	public LayerMask eventReceiverMask = -1;

	bool Covers(int layer)
	{
		int mask = eventReceiverMask & (camera != null ? camera.cullingMask : -1);
		return (mask & (1 << layer)) != 0;
	}

	/// <summary>The UICamera that would see the object: one above it in the hierarchy that covers its layer, else the
	/// deepest covering one (enabled first), else any.</summary>
	static UICamera For(GameObject target)
	{
		List<UICamera> cams = new List<UICamera>();
		for (Transform t = target.transform; t != null; t = t.parent) cams.AddRange(t.GetComponents<UICamera>());
		cams.AddRange(FindObjectsOfType<UICamera>().Where(c => !cams.Contains(c))
			.OrderByDescending(c => c.enabled).ThenByDescending(c => c.camera != null ? c.camera.depth : 0));
		return cams.FirstOrDefault(c => c.Covers(target.layer)) ?? cams.FirstOrDefault();
	}

	/// <summary>Why the object cannot take a touch now, or null.</summary>
	static string Refuse(GameObject target, out UICamera cam)
	{
		cam = null;
		if (target == null) return "no such object";
		if (!target.activeInHierarchy) return target.name + " is inactive";
		cam = For(target);
		if (cam == null) return "no UICamera sees " + target.name;
		if (!cam.enabled || !cam.gameObject.activeInHierarchy) return "UICamera " + cam.name + " is disabled: a disabled UICamera takes no input";
		Collider c = target.GetComponent<Collider>();
		if (c == null || !c.enabled) return target.name + " has no enabled collider: NGUI only hits colliders";
		return null;
	}

	/// <summary>A tap on the object: the pointer on it, OnPress(true), one frame runs, OnPress(false), OnClick. Returns why it
	/// could not, or null.</summary>
	public static string SimulateClick(GameObject target)
	{
		string error = Refuse(target, out UICamera cam);
		if (error != null) return error;
		Vector3 p = cam.camera != null ? cam.camera.WorldToScreenPoint(target.transform.position) : Vector3.zero;
		Input.mousePosition = new Vector3(p.x, p.y, 0);
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		StandIn.Engine.Step();
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return null;
	}

	/// <summary>A press on one object dragged onto another: OnPress(true) on from, the pointer moves over to (one frame
	/// runs, so scripts that follow the pointer see it there), OnDrag(delta) on from, OnDrop(from) on to, OnPress(false)
	/// on from. Returns why it could not, or null.</summary>
	public static string SimulateDrag(GameObject from, GameObject to)
	{
		string error = Refuse(from, out UICamera cam);
		if (error != null) return error;
		if (to == null || !to.activeInHierarchy) return "the drop target is missing or inactive";
		Camera view = cam.camera;
		Vector3 a = view != null ? view.WorldToScreenPoint(from.transform.position) : Vector3.zero;
		Vector3 b = view != null ? view.WorldToScreenPoint(to.transform.position) : Vector3.zero;
		from.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Input.mousePosition = new Vector3(b.x, b.y, 0);
		StandIn.Engine.Step();
		from.SendMessage("OnDrag", new Vector2(b.x - a.x, b.y - a.y), SendMessageOptions.DontRequireReceiver);
		to.SendMessage("OnDrop", from, SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		return null;
	}
}
