// A stand-in for the Unity engine, not the engine: the engine's own part, which builds the scenes and
// sends the scripts their messages, for the program that passes on the player's input to drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static string requestedScene;

		public static string sceneName { get; private set; }
		public static IReadOnlyList<GameObject> sceneObjects => objects;

		/// <summary>
		/// The code that builds a scene in place of the editor's scene file.
		/// </summary>
		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void LoadScene(string name)
		{
			objects.Clear();
			scripts.Clear();
			sceneName = name;
			scenes[name]();
		}

		/// <summary>
		/// Start to the scripts not yet started, then FixedUpdate and Update to all; a scene asked for
		/// meanwhile is loaded after.
		/// </summary>
		public static void Step()
		{
			StartScripts();
			scripts.ForEach(script => Send(script, "FixedUpdate"));
			scripts.ForEach(script => Send(script, "Update"));
			if (requestedScene != null)
			{
				string name = requestedScene;
				requestedScene = null;
				LoadScene(name);
			}
		}

		/// <summary>
		/// Sends a mouse message such as OnMouseDown to the object's scripts.
		/// </summary>
		public static void SendMouse(GameObject target, string message)
		{
			StartScripts();
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>())
			{
				Send(script, message);
			}
		}

		public static void Click(UI.Button button)
		{
			StartScripts();
			button.onClick.Invoke();
		}

		private static void StartScripts()
		{
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.started)
				{
					script.started = true;
					Send(script, "Start");
				}
			}
		}

		/// <summary>
		/// Finds the message by name, private methods too, as the engine does.
		/// </summary>
		private static void Send(MonoBehaviour script, string message)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(script, null);
		}
	}
}
