using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scenes, passes on the typed input and prints the scene as
/// text, the plain stand-in for a renderer.
/// </summary>
public static class Program
{
	const string Usage = "Commands: click NAME, drag NAME PIXELS, hover NAME, leave NAME, wait SECONDS";
	static readonly Dictionary<GameObject, string[]> start = new Dictionary<GameObject, string[]>();

	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Menu");
		Console.WriteLine(Usage);
		Console.Write(Show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
			Console.Write(Show());
		}
	}

	/// <summary>
	/// Builds a scene and remembers where its objects start.
	/// </summary>
	public static void Built(Action build)
	{
		build();
		start.Clear();
		foreach (GameObject made in Engine.sceneObjects)
		{
			start[made] = Placed(made);
		}
	}

	/// <summary>
	/// How the object stands: rotation, scale, position and a light's alpha.
	/// </summary>
	static string[] Placed(GameObject made)
	{
		Transform place = made.transform;
		return new[]
		{
			"rotation " + Number(place.rotation.eulerAngles.z),
			"scale " + Vector(place.localScale),
			"position " + Vector(place.position),
			"local position " + Vector(place.localPosition),
			"alpha " + Number(made.GetComponent<SpriteRenderer>()?.color.a ?? 1),
		};
	}

	/// <summary>
	/// Runs one typed command; every command but wait is followed by one step.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		float number = 0;
		if (words.Length != (command == "drag" ? 3 : 2)
			|| (command == "drag" || command == "wait") && !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
		{
			Console.WriteLine(Usage);
			return;
		}
		if (command == "wait")
		{
			for (int i = Mathf.RoundToInt(number * 50); i > 0; i--)
			{
				Engine.Step();
			}
			return;
		}
		GameObject target = Engine.sceneObjects.FirstOrDefault(made => made.name == words[1]);
		if (target == null)
		{
			Console.WriteLine("No object is named " + words[1]);
			return;
		}
		Button button = target.GetComponent<Button>();
		switch (command)
		{
			case "click" when button != null:
				Engine.Click(button);
				break;
			case "click":
				Engine.SendMouse(target, "OnMouseDown");
				Engine.SendMouse(target, "OnMouseUp");
				break;
			case "drag":
				Engine.SendMouse(target, "OnMouseDown");
				Input.mousePosition = new Vector3(Input.mousePosition.x + number, Input.mousePosition.y, 0);
				Engine.SendMouse(target, "OnMouseDrag");
				Engine.SendMouse(target, "OnMouseUp");
				break;
			case "hover":
				Engine.SendMouse(target, "OnMouseOver");
				break;
			case "leave":
				Engine.SendMouse(target, "OnMouseExit");
				break;
			default:
				Console.WriteLine(Usage);
				return;
		}
		Engine.Step();
	}

	/// <summary>
	/// The scene's name, then a line for each object that shows something.
	/// </summary>
	public static string Show()
	{
		string shown = "[" + Engine.sceneName + "]\n";
		foreach (GameObject made in Engine.sceneObjects)
		{
			List<string> parts = new List<string>();
			Sprite sprite = made.GetComponent<SpriteRenderer>()?.sprite;
			string text = made.GetComponent<Text>()?.text;
			if (sprite != null)
			{
				parts.Add("sprite " + sprite.name);
			}
			if (text != null)
			{
				parts.Add("text \"" + text + "\"");
			}
			parts.AddRange(Placed(made).Where((part, i) => part != start[made][i]));
			if (parts.Count > 0)
			{
				shown += made.name + ": " + string.Join(", ", parts) + "\n";
			}
		}
		return shown;
	}

	static string Number(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);

	static string Vector(Vector3 value) => "(" + Number(value.x) + ", " + Number(value.y) + ", " + Number(value.z) + ")";
}
