// Stand-in for the Unity engine (not the engine itself): vectors, rotations, colours, rectangles,
// Mathf and Random, with the math that src/ calls. Euler angles follow the engine's order: z, then
// x, then y, read back in [0, 360).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) {this.x = x; this.y = y;}
		public override string ToString () {return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) {this.x = x; this.y = y; this.z = z;}
		public Vector3 (float x, float y) : this(x, y, 0) {}

		public static Vector3 zero {get {return new Vector3(0, 0, 0);}}
		public static Vector3 one {get {return new Vector3(1, 1, 1);}}
		public static Vector3 up {get {return new Vector3(0, 1, 0);}}
		public static Vector3 forward {get {return new Vector3(0, 0, 1);}}
		/// <summary>
		/// right, Dot and Cross are internal in this stub, while Unity makes them public.
		/// </summary>
		internal static Vector3 right {get {return new Vector3(1, 0, 0);}}

		public float magnitude {get {return (float)Math.Sqrt(x * x + y * y + z * z);}}
		public Vector3 normalized {get {var m = magnitude; return m > 1e-5f ? this / m : zero;}}

		public static Vector3 operator + (Vector3 a, Vector3 b) {return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);}
		public static Vector3 operator - (Vector3 a, Vector3 b) {return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);}
		public static Vector3 operator - (Vector3 a) {return new Vector3(-a.x, -a.y, -a.z);}
		public static Vector3 operator * (Vector3 a, float d) {return new Vector3(a.x * d, a.y * d, a.z * d);}
		public static Vector3 operator * (float d, Vector3 a) {return a * d;}
		public static Vector3 operator / (Vector3 a, float d) {return new Vector3(a.x / d, a.y / d, a.z / d);}

		public static float Distance (Vector3 a, Vector3 b) {return (a - b).magnitude;}
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {return a + (b - a) * Mathf.Clamp01(t);}
		public static Vector3 Scale (Vector3 a, Vector3 b) {return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);}
		internal static float Dot (Vector3 a, Vector3 b) {return a.x * b.x + a.y * b.y + a.z * b.z;}
		internal static Vector3 Cross (Vector3 a, Vector3 b) {return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);}

		public override string ToString () {return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";}
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) {this.x = x; this.y = y; this.z = z; this.w = w;}
		public static implicit operator Vector2 (Vector4 v) {return new Vector2(v.x, v.y);}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {this.x = x; this.y = y; this.z = z; this.w = w;}

		public static Quaternion identity {get {return new Quaternion(0, 0, 0, 1);}}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse (Quaternion q) {return new Quaternion(-q.x, -q.y, -q.z, q.w);}

		static Quaternion Axis (Vector3 axis, float degrees)
		{
			var half = degrees * Mathf.Deg2Rad * 0.5f;
			var s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler (float x, float y, float z) {return Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);}
		public static Quaternion Euler (Vector3 euler) {return Euler(euler.x, euler.y, euler.z);}

		public Vector3 eulerAngles
		{
			get
			{
				var sinX = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
				float ex = (float)Math.Asin(sinX), ey, ez = 0;
				if (Math.Abs(sinX) < 0.99999f)
				{
					ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
				return new Vector3(Angle(ex), Angle(ey), Angle(ez));
			}
		}

		static float Angle (float radians)
		{
			var a = Mathf.Repeat(radians * Mathf.Rad2Deg, 360);
			return a >= 360 ? 0 : a;
		}

		/// <summary>
		/// A zero forward vector leaves r, u and f all zero, so none of the earlier branches is
		/// taken. s2 is then 2 and the result is (0, 0, 1, 0), a half turn about z. Unity instead
		/// logs a warning and returns identity.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(upwards, f);
			if (r.magnitude < 1e-5f) r = Vector3.Cross(Vector3.right, f);
			r = r.normalized;
			var u = Vector3.Cross(f, r);
			var trace = r.x + u.y + f.z;
			if (trace > 0)
			{
				var s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				var s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				var s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			var s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection)
		{
			var a = fromDirection.normalized;
			var b = toDirection.normalized;
			if (b.magnitude == 0) return identity;
			var d = Vector3.Dot(a, b);
			if (d < -0.99999f)
			{
				var axis = Vector3.Cross(Vector3.right, a);
				if (axis.magnitude < 1e-5f) axis = Vector3.Cross(Vector3.up, a);
				return Axis(axis.normalized, 180);
			}
			var c = Vector3.Cross(a, b);
			var q = new Quaternion(c.x, c.y, c.z, 1 + d);
			var m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {this.r = r; this.g = g; this.b = b; this.a = a;}
		public Color (float r, float g, float b) : this(r, g, b, 1) {}

		public static Color white {get {return new Color(1, 1, 1, 1);}}

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) {this.x = x; this.y = y; this.width = width; this.height = height;}
		internal bool Contains (Vector2 point) {return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;}
	}

	public static class Mathf
	{
		/// <summary>
		/// Deg2Rad, Rad2Deg and Repeat are internal in this stub, though Unity makes them public.
		/// </summary>
		internal const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;

		public static float Abs (float f) {return Math.Abs(f);}
		public static float Sin (float f) {return (float)Math.Sin(f);}
		public static float Floor (float f) {return (float)Math.Floor(f);}
		public static float Min (float a, float b) {return Math.Min(a, b);}
		public static float Max (float a, float b) {return Math.Max(a, b);}
		public static float Clamp (float value, float min, float max) {return value < min ? min : value > max ? max : value;}
		public static float Clamp01 (float value) {return Clamp(value, 0, 1);}
		public static float Lerp (float a, float b, float t) {return a + (b - a) * Clamp01(t);}
		public static float InverseLerp (float a, float b, float value) {return a == b ? 0 : Clamp01((value - a) / (b - a));}
		internal static float Repeat (float t, float length) {return t - Floor(t / length) * length;}

		/// <summary>
		/// Takes the short way round.
		/// </summary>
		public static float DeltaAngle (float current, float target)
		{
			var delta = Repeat(target - current, 360);
			return delta > 180 ? delta - 360 : delta;
		}

		public static float LerpAngle (float a, float b, float t) {return a + DeltaAngle(a, b) * Clamp01(t);}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// In this stub the seed can only be set, while Unity's seed property can also be read.
		/// </summary>
		public static int seed {set {generator = new System.Random(value);}}
		public static float value {get {return (float)(generator.Next() / (double)(int.MaxValue - 1));}}

		public static float Range (float min, float max) {return min + (max - min) * value;}
		public static int Range (int min, int max) {return max <= min ? min : generator.Next(min, max);}
	}
}
