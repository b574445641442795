// Stand-in for the engine's host side (not the engine itself): the example and the tests play the
// engine's part through these hooks; nothing in the game's scripts calls them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		public static Vector3 MousePosition { get; set; }
		public static bool PointerOverUi { get; set; }
		public static bool QuitRequested { get; set; }
		public static bool IsDebugBuild { get; set; }
		public static string PersistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Warlord");
		public static string StreamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		// Every live root object of the scene and of the DontDestroyOnLoad set, in creation order.
		public static IEnumerable<GameObject> RootObjects
		{
			get
			{
				foreach (GameObject go in Runtime.Objects())
					if (go.transform.parent == null)
						yield return go;
			}
		}

		public static void RegisterScene(string name, Action build) => Runtime.scenes[name] = build;

		public static void LoadScene(string name) => Runtime.LoadScene(name);

		public static void Frame(float deltaTime)
		{
			Runtime.Frame(deltaTime);
			Input.EndFrame();
			InControl.InputManager.EndFrame();
		}

		// down: GetMouseButtonDown is true for the next frame only.
		public static void SetMouseButton(int button, bool held, bool down)
		{
			Input.held[button] = held;
			Input.down[button] = down;
		}

		// Input.GetAxis returns the value for the next frame only.
		public static void SetAxis(string name, float value) => Input.axes[name] = value;

		public static void PointerEnter(GameObject target) => ExecuteEvents.PointerEnter(target);

		public static void PointerExit(GameObject target) => ExecuteEvents.PointerExit(target);
	}
}
