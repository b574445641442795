// Stand-in for the engine's Time, Input, Screen, Application, Debug, attributes and scene loading
// (not the engine itself): only what the game's scripts call; the host sets the inputs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Always equal to deltaTime here (Runtime.Frame sets both), unlike Unity, which smooths it
		/// over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get; internal set; }
	}

	public enum MouseButton { LeftMouse = 0, RightMouse = 1, MiddleMouse = 2 }

	public static class Input
	{
		internal static readonly bool[] held = new bool[3], down = new bool[3];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition => Host.MousePosition;
		public static bool GetMouseButton(int button) => held[button];
		public static bool GetMouseButtonDown(int button) => down[button];
		/// <summary>
		/// An axis not set by the host this frame reads 0 here; Unity throws for an axis name
		/// missing from its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

		internal static void EndFrame()
		{
			Array.Clear(down);
			axes.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Host.PersistentDataPath);
				return Host.PersistentDataPath;
			}
		}

		public static string streamingAssetsPath => Host.StreamingAssetsPath;
		/// <summary>
		/// Only sets a flag; Unity's player quits.
		/// </summary>
		public static void Quit() => Host.QuitRequested = true;
	}

	public static class Debug
	{
		public static bool isDebugBuild => Host.IsDebugBuild;
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) => m_Type1 = requiredComponent2;
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
			: this(requiredComponent, requiredComponent2) => m_Type2 = requiredComponent3;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Runtime.LoadScene(sceneName);
	}
}
