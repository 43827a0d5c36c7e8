// Stand-in for Unity's runtime services: Time, Input, Screen, Application, Debug, Resources and
// the scene manager. The clock and the input move only when the host runs a frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void ResetClock()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; fingerId = 0; }
	}

	public enum KeyCode { None, Escape, Space, Return, Backspace }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseButton;
		internal static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so any other button reads as up, unlike Unity, which also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }

		internal static void EndFrame() { keysDown.Clear(); }
		internal static void ResetState()
		{
			keysDown.Clear();
			mouseButton = false;
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer, OSXPlayer }

	public static class Application
	{
		static readonly string baseDir = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string dataPath { get; internal set; } = baseDir;
		public static string persistentDataPath { get; internal set; } = baseDir;
		/// <summary>
		/// Fixed values here, unlike Unity, which reports the version from the player settings and
		/// the platform the build actually runs on.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>Addresses asked for by OpenURL, in order (nothing is opened here).</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }

		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only sets the flag and logs; Unity's player ends the application.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

		internal static void ResetState()
		{
			openedURLs.Clear();
			quitRequested = false;
			dataPath = baseDir;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset = EngineHost.LoadAsset(path);
			if (asset) return asset;
			string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
			if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(EngineHost.SceneIndex(sceneName)); }
		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = EngineHost.activeScene, name = EngineHost.SceneName(EngineHost.activeScene) };
		}
	}
}
