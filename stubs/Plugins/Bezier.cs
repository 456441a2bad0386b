// Stand-in for the Bezier curve helper: a cubic curve whose two handles are offsets from its end points.
using UnityEngine;

[System.Serializable]
public class Bezier
{
	public Vector3 p0, h0, h1, p1;

	/// <summary>start, start handle (offset from start), end handle (offset from end), end.</summary>
	public Bezier(Vector3 start, Vector3 startHandle, Vector3 endHandle, Vector3 end)
	{
		p0 = start; h0 = startHandle; h1 = endHandle; p1 = end;
	}

	public Vector3 GetPointAtTime(float t)
	{
		float u = 1f - t;
		return p0 * (u * u * u) + (p0 + h0) * (3f * u * u * t) + (p1 + h1) * (3f * u * t * t) + p1 * (t * t * t);
	}
}
