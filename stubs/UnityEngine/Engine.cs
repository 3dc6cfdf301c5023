// Stand-in for UnityEngine's Time, SystemInfo, Caching, Debug, Screen, Camera, Application and Input, and its small enums.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public static class Time
	{
		/// <summary>Each frame advances the game clock by 1/60 s.</summary>
		public static float deltaTime { get { return 1f / 60f; } }

		public static float time { get; internal set; }

		public static int frameCount { get; internal set; }
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool CleanCache() { return true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("Debug.Log: " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Debug.LogWarning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Debug.LogError: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void Break() { }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;

		public static int height { get; internal set; } = 1280;
	}

	/// <summary>The main camera: orthographic, size 5, centred on the origin.</summary>
	public sealed class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();

		public float orthographicSize { get; set; } = 5f;

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, whatever machine runs it. Unity reports the actual platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>The scene is switched at the end of the frame.</summary>
		public static void LoadLevel(string name) { Player.RequestScene(name); }

		public static void OpenURL(string url) { Console.WriteLine("[app] open URL " + url); }

		public static void Quit() { Console.WriteLine("[app] quit"); }
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition { get { return Player.pointer; } }

		public static bool GetKeyUp(KeyCode key) { return Player.keyUp == key; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && Player.pointerDown && !Player.pointerWasDown; }

		public static bool GetMouseButton(int button) { return button == 0 && Player.pointerDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && !Player.pointerDown && Player.pointerWasDown; }
	}
}
