// A plain stand-in for the Unity engine, not Unity itself: vectors, colours and the maths that
// the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2 (0, 0); }
		}

		public float sqrMagnitude {
			get { return x * x + y * y; }
		}

		public static Vector2 Lerp (Vector2 a, Vector2 b, float t)
		{
			return new Vector2 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t));
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>
		/// Prints the full floats; Unity rounds each part to a fixed number of decimals.
		/// </summary>
		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	/// <summary>
	/// Holds Euler angles only, without the x, y, z and w parts of Unity's quaternion.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float width, height;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp (t, 0f, 1f);
		}

		// Takes the short way round, so 350 to 10 passes through 0.
		public static float LerpAngle (float a, float b, float t)
		{
			float d = (b - a) % 360;
			d = d > 180 ? d - 360 : d < -180 ? d + 360 : d;
			return a + d * Clamp (t, 0f, 1f);
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}

		public static bool Approximately (float a, float b)
		{
			return Math.Abs (b - a) < Math.Max (1e-6f * Math.Max (Math.Abs (a), Math.Abs (b)), float.Epsilon * 8);
		}

		public static float Round (float f)
		{
			return (float)Math.Round (f);
		}

		public static float Cos (float f)
		{
			return (float)Math.Cos (f);
		}

		public static float Clamp (float value, float min, float max)
		{
			return Math.Min (Math.Max (value, min), max);
		}

		public static int Clamp (int value, int min, int max)
		{
			return Math.Min (Math.Max (value, min), max);
		}
	}

	/// <summary>
	/// A straight line between two keys, clamped at either end.
	/// </summary>
	public class AnimationCurve
	{
		float time0, value0, time1, value1;

		public static AnimationCurve Linear (float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { time0 = timeStart, value0 = valueStart, time1 = timeEnd, value1 = valueEnd };
		}

		public float Evaluate (float time)
		{
			return Mathf.Lerp (value0, value1, (time - time0) / (time1 - time0));
		}
	}
}
