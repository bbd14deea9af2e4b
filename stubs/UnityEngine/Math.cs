// A stand-in for the Unity engine, not the engine: its vectors, colours, maths and random numbers.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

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
	}

	/// <summary>
	/// Holds the Euler angles it was made from.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

		public static float Clamp01(float value) => Clamp(value, 0, 1);

		public static float Max(float a, float b) => a > b ? a : b;

		public static float Abs(float f) => System.Math.Abs(f);

		public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);

		public static float Sin(float f) => (float)System.Math.Sin(f);

		public static int RoundToInt(float f) => (int)System.Math.Round(f);
	}

	public static class Random
	{
		/// <summary>
		/// Seeding gives System.Random's sequence, so a seed yields other numbers than Unity's own
		/// generator would.
		/// </summary>
		private static System.Random generator = new System.Random();

		/// <summary>
		/// Stays below 1 here, whereas Unity's value can also return 1.
		/// </summary>
		public static float value => (float)generator.NextDouble();

		public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

		public static void InitState(int seed) => generator = new System.Random(seed);
	}
}
