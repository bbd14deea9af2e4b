// A stand-in for the Unity engine, not the engine: sprites and sounds, with no picture or sound of
// their own.
namespace UnityEngine
{
	/// <summary>
	/// A blank placeholder known by its name.
	/// </summary>
	public class Sprite
	{
		public string name;

		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// Play prints the object's name, as the stand-in's speaker.
	/// </summary>
	public class AudioSource : Component
	{
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			System.Console.WriteLine("sound: " + gameObject.name);
		}

		public void Stop() => isPlaying = false;
	}
}
