// Stand-in for the fog-of-war plug-in: revealers uncover circles on the ground (x,z); the fog answers what is seen now or was ever seen.
using System.Collections.Generic;
using UnityEngine;

public class FogOfWar : MonoBehaviour
{
	/// <summary>Side of one explored cell in world units.</summary>
	public float cellSize = 1f;
	readonly HashSet<long> explored = new HashSet<long>();
	internal static FogOfWar current;

	void Awake() { current = this; }

	long Cell(float x, float z) { return ((long)Mathf.FloorToInt(x / cellSize) << 32) ^ (uint)Mathf.FloorToInt(z / cellSize); }

	void Update()
	{
		FogOfWarRevealer.active.RemoveAll(r => r == null);
		foreach (FogOfWarRevealer r in FogOfWarRevealer.active)
		{
			Vector3 p = r.transform.position;
			for (float x = p.x - r.radius; x <= p.x + r.radius; x += cellSize)
				for (float z = p.z - r.radius; z <= p.z + r.radius; z += cellSize)
					if ((x - p.x) * (x - p.x) + (z - p.z) * (z - p.z) <= r.radius * r.radius) explored.Add(Cell(x, z));
		}
	}

	/// <summary>Whether an enabled revealer now sees the point.</summary>
	public bool IsVisible(Vector3 pos)
	{
		foreach (FogOfWarRevealer r in FogOfWarRevealer.active)
		{
			Vector3 d = r.transform.position - pos;
			if (d.x * d.x + d.z * d.z <= r.radius * r.radius) return true;
		}
		return false;
	}

	/// <summary>Whether the point is seen now or was uncovered before (since the last reset).</summary>
	public bool IsVisibeed(Vector3 pos) { return IsVisible(pos) || explored.Contains(Cell(pos.x, pos.z)); }

	/// <summary>Covers the whole map again.</summary>
	public void reset() { explored.Clear(); }
}

public class FogOfWarRevealer : MonoBehaviour
{
	internal static readonly List<FogOfWarRevealer> active = new List<FogOfWarRevealer>();
	public float radius = 5f;

	void OnEnable() { active.Add(this); }
	void OnDisable() { active.Remove(this); }
}

/// <summary>Hides the object's renderers while the fog covers it.</summary>
public class FogOfWarVisbilityChecker : MonoBehaviour
{
	void LateUpdate()
	{
		FogOfWar fog = FogOfWar.current;
		if (fog == null || !fog.gameObject.activeInHierarchy) return;
		bool seen = fog.IsVisible(transform.position);
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = seen;
	}
}
