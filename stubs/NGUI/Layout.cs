// Stand-in for NGUI's UIGrid and UITable: Reposition lays the children out in cells, rows and columns.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal static class NGUILayout
{
	/// <summary>The children to lay out: active ones only when hideInactive, by name when sorted.</summary>
	public static List<Transform> Children(Transform t, bool hideInactive, bool sorted)
	{
		List<Transform> list = t.Cast<Transform>().Where(c => !hideInactive || c.gameObject.activeSelf).ToList();
		return sorted ? list.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList() : list;
	}
}

/// <summary>Fixed-size cells, left to right (Horizontal) or top to bottom (Vertical), wrapping after maxPerLine.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool sorted, hideInactive = true;

	void Start() { Reposition(); }

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in NGUILayout.Children(transform, hideInactive, sorted))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

/// <summary>Rows of columns (columns 0: all in one row) sized by the children's widgets (a widget's size is its scale),
/// stacked down (or up) with padding around each cell.</summary>
public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }
	public int columns;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted, hideInactive = true;

	void Start() { Reposition(); }

	/// <summary>The child's widgets' extent in this table's space, relative to the child's position.</summary>
	Bounds Extent(Transform child)
	{
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		Vector3 ts = transform.lossyScale;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			Vector3 s = w.transform.lossyScale;
			Vector3 size = new Vector3(ts.x == 0 ? 0 : Mathf.Abs(s.x / ts.x), ts.y == 0 ? 0 : Mathf.Abs(s.y / ts.y), 0);
			Bounds wb = new Bounds(transform.InverseTransformPoint(w.transform.position) - child.localPosition, size);
			if (any) b.Encapsulate(wb); else { b = wb; any = true; }
		}
		return b;
	}

	public void Reposition()
	{
		List<Transform> list = NGUILayout.Children(transform, hideInactive, sorted);
		if (list.Count == 0) return;
		Bounds[] ext = list.Select(Extent).ToArray();
		int cols = columns > 0 ? columns : list.Count, rows = (list.Count + cols - 1) / cols;
		float[] width = new float[cols], height = new float[rows];
		for (int i = 0; i < list.Count; i++)
		{
			width[i % cols] = Mathf.Max(width[i % cols], ext[i].size.x);
			height[i / cols] = Mathf.Max(height[i / cols], ext[i].size.y);
		}
		for (int i = 0; i < list.Count; i++)
		{
			int c = i % cols, r = i / cols;
			float x = padding.x, y = padding.y;
			for (int k = 0; k < c; k++) x += width[k] + 2 * padding.x;
			for (int k = 0; k < r; k++) y += height[k] + 2 * padding.y;
			Transform t = list[i];
			float py = direction == Direction.Down ? -y - ext[i].max.y : y - ext[i].min.y;
			t.localPosition = new Vector3(x - ext[i].min.x, py, t.localPosition.z);
		}
	}
}
