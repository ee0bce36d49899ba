// The host's part of the Unity engine stand-in: what Unity and the device would do around the
// scripts. Tests, the example and anyone driving the scripts use it to reset the world, run frames,
// see the scene's objects and set the screen and the player's input.
using System;
using System.Collections.Generic;
using System.Linq;


namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Every Debug.Log and print line, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>The touches of the next frame.</summary>
		public static readonly List<Touch> Touches = new List<Touch>();
		public static bool QuitRequested { get; internal set; }
		/// <summary>Every object in the scene, active or not.</summary>
		public static GameObject[] Objects => Scene.objects.Where(g => !g.destroyed).ToArray();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseHeld;
		static string typed = "";

		/// <summary>An empty scene, no saved prefs, the clock at 0, no input, a 480×320 screen.</summary>
		public static void Reset()
		{
			Scene.Clear();
			Resources.Clear();
			PlayerPrefs.DeleteAll();
			Log.Clear(); Touches.Clear(); buttons.Clear(); keys.Clear();
			Input.axes.Clear(); Input.buttons.Clear(); Input.lastButtons.Clear(); Input.keys.Clear(); Input.lastKeys.Clear();
			Input.mouseHeld = Input.lastMouseHeld = mouseHeld = false;
			Input.mousePosition = Vector3.zero;
			Input.frameTouches = new Touch[0];
			typed = Input.inputString = "";
			Time.time = Time.deltaTime = 0;
			Application.loadedLevel = 0;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.platform = RuntimePlatform.LinuxPlayer;
			QuitRequested = false;
			SetScreen(480, 320);
			RenderSettings.fog = false;
			RenderSettings.fogColor = Color.gray;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
		}

		/// <summary>One frame: Start for new scripts, Update, invokes, coroutines, LateUpdate, OnGUI, then the end of the frame.</summary>
		public static void Step(float deltaTime = 1 / 30f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.lastButtons = Input.buttons; Input.buttons = new HashSet<string>(buttons);
			Input.lastKeys = Input.keys; Input.keys = new HashSet<KeyCode>(keys);
			Input.lastMouseHeld = Input.mouseHeld; Input.mouseHeld = mouseHeld;
			Input.inputString = typed; typed = "";
			Input.frameTouches = Touches.ToArray(); Touches.Clear();
			Scene.Step();
		}

		/// <summary>Frames of 1/30 s until that many seconds have passed.</summary>
		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds - 1e-4f; Time.time < end;) Step();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetAxis(string name, float value) => Input.axes[name] = value;
		public static void SetButton(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		/// <summary>The mouse at a screen position (y up from the bottom), held or not, from the next frame.</summary>
		public static void SetMouse(Vector2 position, bool held)
		{
			Input.mousePosition = position;
			mouseHeld = held;
		}
		/// <summary>Text typed during the next frame.</summary>
		public static void Type(string text) => typed += text;
	}
}
