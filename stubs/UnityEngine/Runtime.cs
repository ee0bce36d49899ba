// Stand-in for the Unity engine's runtime services: Application, Time, Screen, Input (with Touch),
// PlayerPrefs kept in memory, Debug, RenderSettings and SystemInfo. The host (UnityEngine.Host) sets
// what a device would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Return = 13 }
	[Flags] public enum CollisionFlags { None = 0, Below = 4 }
	public enum ForceMode { Force }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// The stand-in runs on a desktop; a test may set a device's platform.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(int index) => Scene.pendingLevel = index;
		public static void Quit() => Host.QuitRequested = true;
	}

	public sealed class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		// Real time since the program started: unlike time, it moves within a frame, as on a device.
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 320;
		public static ScreenOrientation orientation = ScreenOrientation.Landscape;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public float deltaTime;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static bool mouseHeld, lastMouseHeld;
		internal static Touch[] frameTouches = new Touch[0];

		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; internal set; } = "";
		public static int touchCount => frameTouches.Length;
		public static Touch[] touches => frameTouches.ToArray();
		public static Touch GetTouch(int index) => frameTouches[index];
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !lastButtons.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => !buttons.Contains(buttonName) && lastButtons.Contains(buttonName);
		public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);
		/// <summary>
		/// Only button 0, the primary button, is tracked here; Unity also reports buttons 1 and 2,
		/// and GetMouseButtonUp below is limited the same way.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !lastMouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && lastMouseHeld;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
		/// <summary>
		/// Save does nothing here, so values live only in memory for the run, while Unity writes
		/// them to persistent storage.
		/// </summary>
		public static void Save() { }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			var line = message?.ToString() ?? "Null";
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The model is a fixed string here, while Unity reports the device's actual model.
		/// </summary>
		public static string deviceModel => "UnityEngine stand-in";
	}
}
