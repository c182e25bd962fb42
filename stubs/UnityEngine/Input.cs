// Stand-in for the Unity engine, written for this game's scripts: not Unity.
// Input, Application and PlayerPrefs. The host sets the pointer, the left button, keys and touches;
// what the scripts ask of the application (a level, a URL, quitting) is kept for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool heldThisFrame, heldLastFrame;
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		// Host side: the pointer, the left button held, a key pressed for the next frame, the touches.
		public static Vector3 mousePosition { get; set; }
		public static bool leftButton { get; set; }
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButton(int button) { return button == 0 && heldThisFrame; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && heldThisFrame && !heldLastFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !heldThisFrame && heldLastFrame; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void NextFrame()
		{
			heldLastFrame = heldThisFrame;
			heldThisFrame = leftButton;
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Reset()
		{
			leftButton = heldThisFrame = heldLastFrame = false;
			pressed.Clear(); down.Clear();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// Host side: the last URL asked for, and whether quitting was asked.
		public static string openedURL { get; private set; }
		public static bool quitAsked { get; private set; }
		// No internet on these machines; the host may say otherwise.
		public static NetworkReachability internetReachability { get; set; }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { openedURL = url; }
		public static void Quit() { quitAsked = true; }

		internal static void Reset()
		{
			loadedLevelName = "";
			openedURL = null;
			quitAsked = false;
			internetReachability = NetworkReachability.NotReachable;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void Save() { }
		internal static void Reset() { ints.Clear(); }
	}
}
