// Stand-in for the Unity engine, not the engine: vectors and rotations, handed on to System.Numerics.
using System;

namespace UnityEngine
{
	/// <summary>
	/// This stub has no fields, unlike Unity's Vector2, which holds x and y.
	/// </summary>
	public struct Vector2 {}

	public struct Vector3
	{
		public	float	x, y, z;

		public	static	readonly	Vector3	zero = new Vector3(0, 0, 0);
		public	static	readonly	Vector3	forward = new Vector3(0, 0, 1);
		public	static	readonly	Vector3	right = new Vector3(1, 0, 0);
		public	static	readonly	Vector3	up = new Vector3(0, 1, 0);
		public	static	readonly	Vector3	left = new Vector3(-1, 0, 0);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(System.Numerics.Vector3 value) : this(value.X, value.Y, value.Z) {}

		internal	System.Numerics.Vector3	numerics { get { return new System.Numerics.Vector3(x, y, z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.numerics + b.numerics);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.numerics * d);
		}
	}

	/// <summary>
	/// Angles are in degrees, as Unity takes them; Euler turns about z, then x, then y.
	/// </summary>
	public struct Quaternion
	{
		internal	System.Numerics.Quaternion	value;

		public	static	readonly	Quaternion	identity = new Quaternion { value = System.Numerics.Quaternion.Identity };

		const	float	Radians = MathF.PI / 180;

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians) };
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			return new Quaternion { value = System.Numerics.Quaternion.CreateFromAxisAngle(axis.numerics, angle * Radians) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion { value = a.value * b.value };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			return new Vector3(System.Numerics.Vector3.Transform(point.numerics, rotation.value));
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}
	}

	public static class Random
	{
		static	System.Random	generator = new System.Random();

		/// <summary>
		/// Never returns max here, because NextDouble stays below 1; Unity's float Range can return
		/// either end.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
