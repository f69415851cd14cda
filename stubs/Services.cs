// Stand-in for UnityEngine's static services: time, input, GUI, application, screen and log. The host sets the input of each frame and reads what the GUI drew.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time;
		internal static float unscaledTime;
	}

	public enum KeyCode
	{
		Escape = 27,
		Alpha1 = 49,
		Alpha2 = 50
	}

	public static class Input
	{
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static HashSet<string> buttonsDown = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string[] joystickNames = new string[0];

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			// An axis that was never set gives 0 here, unlike Unity, which throws an
			// ArgumentException for an axis not set up in the Input Manager.
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static string[] GetJoystickNames()
		{
			return joystickNames;
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			UnityPlayer.quit = true;
		}

		public static void LoadLevel(string name)
		{
			UnityPlayer.level = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1024 by 768 here, unlike Unity, where these values follow the
		/// actual window.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
	}

	public static class GUI
	{
		static GUISkin current;

		public static GUISkin skin
		{
			get { return current ?? (current = new GUISkin()); }
			set { current = value; }
		}
	}

	// Records the text drawn in a frame; a button is clicked when the host presses a button of its text.
	public static class GUILayout
	{
		public static List<string> drawn = new List<string>();

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void Label(string text)
		{
			drawn.Add(text);
		}

		public static void Label(string text, GUIStyle style)
		{
			drawn.Add(text);
		}

		public static bool Button(string text)
		{
			drawn.Add("[" + text + "]");
			return Input.GetButtonDown(text);
		}
	}
}
