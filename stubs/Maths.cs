// Stand-in for Unity's vector and rotation maths, done by System.Numerics. Unity's axes: +Z forward,
// +Y up, +X right; Euler angles in degrees, applied Z, then X, then Y.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Numerics.Vector3 N => new Numerics.Vector3(x, y, z);

		internal static Vector3 From(Numerics.Vector3 v)
		{
			return new Vector3(v.X, v.Y, v.Z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return From(a.N + b.N);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return From(a.N - b.N);
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return From(Numerics.Vector3.Lerp(a.N, b.N, Math.Clamp(t, 0f, 1f)));
		}
	}

	public struct Quaternion
	{
		public float x;

		public float y;

		public float z;

		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		private Numerics.Quaternion N => new Numerics.Quaternion(x, y, z, w);

		private static Quaternion From(Numerics.Quaternion q)
		{
			return new Quaternion(q.X, q.Y, q.Z, q.W);
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion Euler(float x, float y, float z)
		{
			const float radians = MathF.PI / 180f;
			return From(Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return From(Numerics.Quaternion.Inverse(rotation.N));
		}

		/// <summary>The rotation that turns +Z toward forward, keeping +Y up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero forward vector normalizes to NaN here, so the result is NaN; Unity instead
			// returns the identity rotation for a zero vector.
			Numerics.Vector3 f = Numerics.Vector3.Normalize(forward.N);
			Numerics.Vector3 r = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, f));
			Numerics.Vector3 u = Numerics.Vector3.Cross(f, r);
			return From(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(r.X, r.Y, r.Z, 0f, u.X, u.Y, u.Z, 0f, f.X, f.Y, f.Z, 0f, 0f, 0f, 0f, 1f)));
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return From(Numerics.Quaternion.Slerp(a.N, b.N, Math.Clamp(t, 0f, 1f)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return From(a.N * b.N);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return Vector3.From(Numerics.Vector3.Transform(point.N, rotation.N));
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}
	}
}
