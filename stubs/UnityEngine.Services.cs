// Stand-in for Unity's services (UnityEngine): time, input set by the host, camera, application,
// random numbers, logging, saves kept in memory, and sound, which has no device here: a clip that
// plays prints "play NAME", so a run shows what would be heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount;
		public static readonly float deltaTime = 0.02f;

		public static float time
		{
			get { return (float)Engine.now; }
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets the pointer, the button and the keys held; presses and releases are seen on the
	/// frame they change.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode> ();
		public static Touch[] touches = new Touch[0];
		private static bool wasHeld, pressed, released;

		internal static void NextFrame ()
		{
			pressed = mouseHeld && !wasHeld;
			released = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return pressed;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return released;
		}

		public static bool GetKey (KeyCode key)
		{
			return keysHeld.Contains (key);
		}
	}

	/// <summary>
	/// The host's pointer is given in world units already.
	/// </summary>
	public class Camera
	{
		public static readonly Camera main = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}

	public static class Application
	{
		public static bool isPlaying = true;

		public static void Quit ()
		{
			isPlaying = false;
		}
	}

	public static class Random
	{
		private static System.Random numbers = new System.Random ();

		public static int Range (int min, int max)
		{
			return numbers.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> saved = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			return saved.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			saved [key] = value;
		}

		public static void DeleteAll ()
		{
			saved.Clear ();
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("play " + clip.name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}
}
