// Stand-in for the Unity engine: the value types and maths the scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		/// <summary>
		/// This compares exactly. Unity's Vector2 == treats vectors closer than about 1e-5 as
		/// equal, as Vector3 == does here.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public override bool Equals (object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode (); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) { }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		/// <summary>
		/// Equals uses the approximate == here, while Unity's Vector3.Equals compares the
		/// components exactly.
		/// </summary>
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2Int
	{
		public int x, y;
		public Vector2Int (int x, int y) { this.x = x; this.y = y; }
		public override string ToString () { return "(" + x + ", " + y + ")"; }
	}

	/// <summary>Kept as Euler angles: the scripts only copy rotations and read eulerAngles.</summary>
	public struct Quaternion
	{
		Vector3 euler;
		public static Quaternion identity { get { return new Quaternion (); } }
		/// <summary>
		/// The angles are stored unchanged, so Euler(0, 0, -90).eulerAngles reads (0, 0, -90) here.
		/// Unity normalizes them and would give (0, 0, 270).
		/// </summary>
		public static Quaternion Euler (Vector3 e) { return new Quaternion { euler = e }; }
		public static Quaternion Euler (float x, float y, float z) { return Euler (new Vector3 (x, y, z)); }
		public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color black { get { return new Color (0, 0, 0); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return Math.Min (x, x + width); } }
		public float xMax { get { return Math.Max (x, x + width); } }
		public float yMin { get { return Math.Min (y, y + height); } }
		public float yMax { get { return Math.Max (y, y + height); } }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp (int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0, 1); }
		public static float Abs (float v) { return Math.Abs (v); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Sign (float v) { return v >= 0 ? 1 : -1; }
		public static int RoundToInt (float v) { return (int)Math.Round (v, MidpointRounding.ToEven); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
	}
}
