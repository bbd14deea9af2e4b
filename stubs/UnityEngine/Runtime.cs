// A stand-in for the Unity engine, not the engine: time, input, the log, saved preferences and the
// inspector's attributes.
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	/// <summary>
	/// The engine runs 50 steps a second.
	/// </summary>
	public static class Time
	{
		private static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float deltaTime => 0.02f;

		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
	}

	public static class Input
	{
		/// <summary>
		/// Set by the program that passes on the player's input.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static void SetFloat(string key, float value) => floats[key] = value;

		public static float GetFloat(string key) => floats.TryGetValue(key, out float value) ? value : 0;
	}

	public class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SerializeFieldAttribute : System.Attribute
	{
	}

	public class RequireComponentAttribute : System.Attribute
	{
		public RequireComponentAttribute(System.Type type)
		{
		}
	}
}
