// Engine stand-in (not the engine): the vector, rotation and shape types that the game's scripts use,
// written from their callers. Angles are in degrees; rotations compose as in the engine (z, then x, then y).
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 down = new Vector3(0, -1, 0);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion Euler(Vector3 angles) {
			return Axis(1, angles.y) * Axis(0, angles.x) * Axis(2, angles.z);
		}

		static Quaternion Axis(int axis, float degrees) {
			float half = degrees * MathF.PI / 360f;
			Quaternion q = new Quaternion(0, 0, 0, MathF.Cos(half));
			if (axis == 0) q.x = MathF.Sin(half); else if (axis == 1) q.y = MathF.Sin(half); else q.z = MathF.Sin(half);
			return q;
		}

		/// <summary>The angles that Euler turns back into this rotation, each in [0, 360).</summary>
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-m12, -1f, 1f))), Degrees(MathF.Atan2(m02, m22)), Degrees(MathF.Atan2(m10, m11)));
			}
		}

		static float Degrees(float radians) {
			float d = radians * 180f / MathF.PI % 360f;
			return d < 0 ? d + 360f : d == 0 ? 0 : d;
		}

		/// <summary>Unit length; a zero quaternion counts as identity.</summary>
		internal Quaternion Normalized() {
			float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
			return n < 1e-6f ? identity : new Quaternion(x / n, y / n, z / n, w / n);
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		/// <summary>The shortest turn from current to target, in (-180, 180].</summary>
		public static float DeltaAngle(float current, float target) {
			float d = (target - current) % 360f;
			if (d > 180f) d -= 360f;
			if (d <= -180f) d += 360f;
			return d;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size / 2f; } }
		public Vector3 max { get { return center + size / 2f; } }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Holds no channels, unlike Unity's Color with r, g, b and a.
	/// </summary>
	public struct Color {
	}
}
