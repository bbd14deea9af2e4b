// A stand-in for the Unity engine, not the engine: the UI's text and buttons, and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			private readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) => listeners.Add(call);

			internal void Invoke() => listeners.ForEach(call => call());
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene replaces the current one after the step that asked for it.
		/// </summary>
		public static void LoadScene(string sceneName) => Engine.requestedScene = sceneName;
	}
}
