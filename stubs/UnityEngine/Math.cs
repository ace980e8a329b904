// Stand-in for the Unity engine, which can't be had here: its math types. System.Numerics does
// the arithmetic.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float this[int index]
		{
			// In this stub, any index other than 0 or 1 reads or writes z, unlike Unity, which
			// throws IndexOutOfRangeException for an index outside 0 to 2.
			get => index == 0 ? x : index == 1 ? y : z;
			set
			{
				if (index == 0) x = value;
				else if (index == 1) y = value;
				else z = value;
			}
		}

		public float magnitude => N.Length();
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

		public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
		public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
		public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);

		public static float Dot(Vector3 a, Vector3 b) => Numerics.Vector3.Dot(a.N, b.N);

		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => inDirection - inNormal * (2 * Dot(inNormal, inDirection));

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");

		internal Numerics.Vector3 N => new Numerics.Vector3(x, y, z);
		internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		Numerics.Quaternion q;

		Quaternion(Numerics.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

		/// <summary>Rotates z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			const float radians = (float)Math.PI / 180;
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * radians, euler.x * radians, euler.z * radians));
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Numerics.Vector3 from = fromDirection.normalized.N, to = toDirection.normalized.N;
			float dot = Numerics.Vector3.Dot(from, to);
			if (dot < -0.99999f)
			{
				var axis = Numerics.Vector3.Cross(from, Numerics.Vector3.UnitX);
				if (axis.LengthSquared() < 1e-6f)
					axis = Numerics.Vector3.Cross(from, Numerics.Vector3.UnitY);
				return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis), (float)Math.PI));
			}
			var half = Numerics.Vector3.Cross(from, to);
			return new Quaternion(Numerics.Quaternion.Normalize(new Numerics.Quaternion(half, 1 + dot)));
		}

		public static Quaternion Inverse(Quaternion rotation) => new Quaternion(Numerics.Quaternion.Inverse(rotation.q));

		/// <summary>Rotation by b, then by a.</summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

		public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(Numerics.Vector3.Transform(point.N, rotation.q));
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static int Min(int a, int b) => a < b ? a : b;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>From min to max, max excluded.</summary>
		public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 point;
				do
					point = new Vector3(Next(), Next(), Next());
				while (point.magnitude > 1);
				return point;
			}
		}

		static float Next() => (float)generator.NextDouble() * 2 - 1;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public override string ToString() => FormattableString.Invariant($"[{x:0.#},{y:0.#},{width:0.#},{height:0.#}]");
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 normalizedDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			normalizedDirection = direction.normalized;
		}

		public Vector3 direction
		{
			get => normalizedDirection;
			set => normalizedDirection = value.normalized;
		}
	}
}
