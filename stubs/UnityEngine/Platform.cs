// A stand-in for the Unity engine: time, input, the device, the screen, settings and stored prefs, set and read by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static bool mouseButtonDown;
		public static bool mouseButtonUp;
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetMouseButton(int button) => button == 0 && mouseButton;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

		public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
	}

	public enum DeviceType { Handheld, Desktop }

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		internal static int level;

		public static int GetQualityLevel() => level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
	}

	public enum SystemLanguage { English, Hugarian, German }

	public static class Application
	{
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>The scene last asked for by name, or null.</summary>
		public static string loadedLevelName;
		/// <summary>The scene last asked for by index, or -1.</summary>
		public static int loadedLevel = -1;
		public static bool quitRequested;

		/// <summary>Records the scene asked for; scenes are not written, so nothing is loaded or unloaded.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			loadedLevel = -1;
		}

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			loadedLevelName = null;
		}

		public static void Quit() => quitRequested = true;
	}

	/// <summary>An in-memory store.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> dicInts = new Dictionary<string, int>();

		public static bool HasKey(string key) => dicInts.ContainsKey(key);

		public static int GetInt(string key, int defaultValue = 0) => dicInts.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => dicInts[key] = value;

		public static void Save() { }

		public static void DeleteAll() => dicInts.Clear();
	}

	/// <summary>A device stand-in that counts its calls to Vibrate.</summary>
	public static class Handheld
	{
		public static int vibrations;

		public static void Vibrate() => vibrations++;
	}
}
