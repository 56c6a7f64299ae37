// Stand-in for the Unity engine's device side: Input (set by the example between frames), Screen,
// Application, PlayerPrefs (a plain text file) and Debug.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		LeftArrow,
		RightArrow
	}

	public enum TouchPhase
	{
		Began,
		Moved
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// The example sets these between frames; the one-frame events (button down and up, key up,
	/// touches) clear after the frame, the pointer position and the tilt are kept.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static int mouseButtonDown = -1;
		public static int mouseButtonUp = -1;
		public static KeyCode keyUp;
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return mouseButtonDown == button; }
		public static bool GetMouseButtonUp(int button) { return mouseButtonUp == button; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }

		internal static void EndFrame()
		{
			mouseButtonDown = -1;
			mouseButtonUp = -1;
			keyUp = KeyCode.None;
			touches.Clear();
		}
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 320;
		public static int height = 480;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, one key=value a line, so saved values last
	/// from one run to the next.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if(values == null)
				{
					values = new Dictionary<string, int>();
					if(File.Exists(FileName))
					{
						foreach(string line in File.ReadAllLines(FileName))
						{
							int eq = line.IndexOf('=');
							if(eq > 0)
							{
								values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
							}
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FileName, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}
}
