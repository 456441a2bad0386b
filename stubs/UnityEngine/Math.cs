// Stand-in for Unity's math types (Vector2/3, Quaternion, Mathf, Color, Rect, Bounds, Ray, Random): real math.
using System;

namespace UnityEngine
{
	public partial struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		/// <summary>
		/// Points count as equal when their squared distance is below 1e-9, about 3.2e-5 apart,
		/// where Unity needs below 1e-10, that is 1e-5 apart; Vector3 below does the same.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-9f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public partial struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; this.z = 0; }
		/// <summary>
		/// An index other than 0 or 1 reads or writes z, unlike Unity, which throws for an index
		/// outside 0 to 2.
		/// </summary>
		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize(this); } }
		public void Normalize() { this = Normalize(this); }
		public void Scale(Vector3 s) { x *= s.x; y *= s.y; z *= s.z; }
		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		/// <summary>
		/// Interpolates on the straight line between the points, unlike Unity, which turns the
		/// direction along an arc and interpolates the length; halfway from (1,0,0) to (0,1,0)
		/// gives (0.5,0.5,0) of length 0.71 here, where Unity gives length 1.
		/// </summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) { return Lerp(a, b, t); }
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) { Vector3 v = b - a; float m = v.magnitude; return m <= d || m < 1e-6f ? b : a + v / m * d; }
		public static Vector3 Project(Vector3 v, Vector3 n) { float s = Dot(n, n); return s < 1e-9f ? zero : n * Dot(v, n) / s; }
		public static float Angle(Vector3 a, Vector3 b) { float d = a.magnitude * b.magnitude; return d < 1e-9f ? 0 : Mathf.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg; }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-9f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public partial struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	/// <summary>Rotations as unit quaternions; euler angles in degrees applied Z, then X, then Y, as Unity does.</summary>
	public partial struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		static Quaternion Axis(Vector3 axis, float deg)
		{
			axis = axis.normalized; float h = deg * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		public static Quaternion AngleAxis(float deg, Vector3 axis) { return Axis(axis, deg); }
		public static Quaternion Euler(float x, float y, float z) { return Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public static Quaternion EulerAngles(float x, float y, float z) { return Euler(x * Mathf.Rad2Deg, y * Mathf.Rad2Deg, z * Mathf.Rad2Deg); }
		public static Quaternion EulerAngles(Vector3 e) { return EulerAngles(e.x, e.y, e.z); }
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, u = this * Vector3.up;
				float ex = -Mathf.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg;
				float ey = Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg;
				Quaternion rest = Inverse(Euler(ex, ey, 0)) * this;
				Vector3 r = rest * Vector3.right;
				float ez = Mathf.Atan2(r.y, r.x) * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(ex, 360), Mathf.Repeat(ey, 360), Mathf.Repeat(ez, 360));
			}
			set { this = Euler(value); }
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		/// <summary>
		/// The up vector is ignored and the roll is always zero, unlike Unity, which turns the
		/// rotation so that its up lies toward the given up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			if (forward.sqrMagnitude < 1e-9f) return identity;
			forward = forward.normalized;
			float yaw = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Asin(Mathf.Clamp(forward.y, -1, 1)) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0);
		}
		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static float Angle(Quaternion a, Quaternion b) { return Mathf.Acos(Math.Min(Math.Abs(Dot(a, b)), 1f)) * 2 * Mathf.Rad2Deg; }
		/// <summary>
		/// A normalized linear blend rather than Unity's spherical one, so the angle does not
		/// change at a steady rate with t; the end points and the midpoint still match Unity's.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float m = (float)Math.Sqrt(Dot(q, q));
			return m < 1e-9f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return Slerp(a, b, t); }
		public static Quaternion RotateTowards(Quaternion a, Quaternion b, float maxDeg)
		{
			float ang = Angle(a, b);
			return ang < 1e-4f ? b : Slerp(a, b, Math.Min(1f, maxDeg / ang));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
	}

	public static partial class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Epsilon = float.Epsilon;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int f) { return Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp(float v, float a, float b) { return v < a ? a : v > b ? b : v; }
		public static int Clamp(int v, int a, int b) { return v < a ? a : v > b ? b : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Repeat(float t, float len) { return t - (float)Math.Floor(t / len) * len; }
		public static float MoveTowards(float a, float b, float d) { return Math.Abs(b - a) <= d ? b : a + Math.Sign(b - a) * d; }
		/// <summary>
		/// An absolute test, unlike Unity's, whose tolerance grows with the larger magnitude;
		/// 100000 and 100000.01 differ by about 0.008 as floats, unequal here but equal in Unity,
		/// whose tolerance there is 0.1.
		/// </summary>
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) < 1e-5f; }
	}

	public partial struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color grey { get { return gray; } }
		public static Color magenta { get { return new Color(1, 0, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
		public static Color operator *(Color c, Color d) { return new Color(c.r * d.r, c.g * d.g, c.b * d.b, c.a * d.a); }
		public static Color operator +(Color c, Color d) { return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a); }
		/// <summary>
		/// Exact per-channel comparison, unlike Unity, which counts colours as equal within a small
		/// tolerance.
		/// </summary>
		public static bool operator ==(Color c, Color d) { return c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a; }
		public static bool operator !=(Color c, Color d) { return !(c == d); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		/// <summary>
		/// Truncates, unlike Unity, which rounds: a channel of 0.5 gives 127 here and 128 in Unity.
		/// </summary>
		public static implicit operator Color32(Color c) { return new Color32((byte)(Mathf.Clamp01(c.r) * 255), (byte)(Mathf.Clamp01(c.g) * 255), (byte)(Mathf.Clamp01(c.b) * 255), (byte)(Mathf.Clamp01(c.a) * 255)); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public partial struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public partial struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }
		public bool Contains(Vector3 p) { return Contains((Vector2)p); }
	}

	public partial struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 size { get { return extents * 2; } set { extents = value / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
		public bool Intersects(Bounds o) { Vector3 a = min, b = max, c = o.min, d = o.max; return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z; }
		public Vector3 ClosestPoint(Vector3 p) { Vector3 a = min, b = max; return new Vector3(Mathf.Clamp(p.x, a.x, b.x), Mathf.Clamp(p.y, a.y, b.y), Mathf.Clamp(p.z, a.z, b.z)); }
		public float SqrDistance(Vector3 p) { return (ClosestPoint(p) - p).sqrMagnitude; }
		public void Encapsulate(Vector3 p) { Encapsulate(new Bounds(p, Vector3.zero)); }
		public void Encapsulate(Bounds o) { Vector3 a = Vector3.Min(min, o.min), b = Vector3.Max(max, o.max); center = (a + b) / 2; extents = (b - a) / 2; }
		/// <summary>Slab test; distance along the (normalized) ray to the entry point, or false.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float t0 = 0, t1 = float.MaxValue; distance = 0;
			Vector3 a = min, b = max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < a[i] || o > b[i]) return false; continue; }
				float n = (a[i] - o) / d, f = (b[i] - o) / d;
				if (n > f) { float s = n; n = f; f = s; }
				t0 = Math.Max(t0, n); t1 = Math.Min(t1, f);
				if (t0 > t1) return false;
			}
			distance = t0; return true;
		}
	}

	public partial struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	/// <summary>Seeded by the setting GAME_SEED (default 1), so runs repeat.</summary>
	public static partial class Random
	{
		static System.Random rng = new System.Random(StandIn.Settings.Seed);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// max itself is never returned, since NextDouble stays below 1, unlike Unity, where the
		/// float range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		/// <summary>
		/// Stays below 1, unlike Unity, where 1 can be returned.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
		public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1); return v; } }
		public static Vector2 insideUnitCircle { get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1); return v; } }
		/// <summary>
		/// Independent uniform euler angles do not spread rotations evenly, unlike Unity's
		/// rotation, which is uniform over all rotations.
		/// </summary>
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
