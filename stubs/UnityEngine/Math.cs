// Stand-in for UnityEngine (the engine): vectors, Rect, Matrix4x4, Mathf, Random.
using System;
using System.Runtime.CompilerServices;
using static System.FormattableString;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => default;
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => MathF.Sqrt(sqrMagnitude);
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator *(float f, Vector3 a) => a * f;
	public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && v == this;
	public override int GetHashCode() => (x, y, z).GetHashCode();
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	// Degrees; 0 when either vector is zero.
	public static float Angle(Vector3 a, Vector3 b)
	{
		float d = MathF.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
		return d < 1e-15f ? 0 : MathF.Acos(Math.Clamp(Dot(a, b) / d, -1f, 1f)) * 180f / MathF.PI;
	}
	public static Vector3 MoveTowards(Vector3 a, Vector3 b, float maxDelta)
	{
		var v = b - a; float m = v.magnitude;
		return m <= maxDelta || m == 0 ? b : a + v / m * maxDelta;
	}
	public override string ToString() => Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => default;
	public override string ToString() => Invariant($"({x:F2}, {y:F2})");
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public static Rect zero => default;
	public override string ToString() => Invariant($"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})");
}

[InlineArray(16)] struct M16 { float e; }

public struct Matrix4x4
{
	M16 m;
	public float this[int row, int column] { get => m[column * 4 + row]; set => m[column * 4 + row] = value; }
	public static Matrix4x4 Translate(Vector3 v)
	{
		var a = new Matrix4x4();
		a[0, 0] = a[1, 1] = a[2, 2] = a[3, 3] = 1;
		a[0, 3] = v.x; a[1, 3] = v.y; a[2, 3] = v.z;
		return a;
	}
	public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
	{
		var a = new Matrix4x4();
		a[0, 0] = 2 / (right - left); a[1, 1] = 2 / (top - bottom); a[2, 2] = -2 / (zFar - zNear); a[3, 3] = 1;
		a[0, 3] = -(right + left) / (right - left); a[1, 3] = -(top + bottom) / (top - bottom); a[2, 3] = -(zFar + zNear) / (zFar - zNear);
		return a;
	}
	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
	{
		var c = new Matrix4x4();
		for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) for (int k = 0; k < 4; k++) c[i, j] += a[i, k] * b[k, j];
		return c;
	}
}

public static class Mathf
{
	public static float Abs(float f) => Math.Abs(f);
	public static float Pow(float f, float p) => MathF.Pow(f, p);
	public static float Min(float a, float b) => Math.Min(a, b);
	public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Random
{
	/// <summary>
	/// Unseeded and not reseedable here; Unity's Random can be reseeded with InitState.
	/// </summary>
	static System.Random r = new System.Random();
	// Both ends included.
	public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
	// max excluded.
	public static int Range(int min, int max) => min < max ? r.Next(min, max) : min;
}
