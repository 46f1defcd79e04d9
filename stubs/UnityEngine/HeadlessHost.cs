// Stand-in for the Unity engine: the headless frame loop entry for a host program. Not part of Unity's API;
// it replaces the engine's own player loop: the host registers scenes, loads one and runs frames.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class HeadlessHost {
		// Registers a scene under the next build index; createRootObjects builds its objects when it loads.
		public static void AddScene(string name, Action createRootObjects) {
			SceneManager.AddBuildScene(name, createRootObjects);
		}

		// Sets Application.persistentDataPath; it takes precedence over the QUATEREL_DATA environment variable.
		public static void SetPersistentDataPath(string path) {
			Application.SetPersistentDataPath(path);
		}

		// Sets Application.version, which a Unity player takes from its build settings.
		public static void SetVersion(string version) {
			Application.version = version;
		}

		public static bool QuitRequested { get; private set; }
		public static int ExitCode { get; private set; }

		internal static void RequestQuit(int exitCode) {
			QuitRequested = true;
			ExitCode = exitCode;
		}

		// Holds the key down for the next frame (GetKey and GetKeyDown read true); it is released after that frame.
		public static void HoldKey(KeyCode key) {
			Input.Hold(key);
		}

		// Puts the mouse at a screen position (pixels from the bottom left), as Input.mousePosition reads it.
		public static void SetMousePosition(Vector2 position) {
			Input.SetMousePosition(position);
		}

		// Presses (down true) or releases a mouse button (0 left, 1 right, 2 middle); it reads pressed or released
		// from the next frame on, GetMouseButtonDown and GetMouseButtonUp for that one frame.
		public static void SetMouseButton(int button, bool down) {
			Input.SetMouseButton(button, down);
		}

		// Turns the scroll wheel by delta (positive away from the user); Input.mouseScrollDelta reads it in the next frame.
		public static void Scroll(float delta) {
			Input.Scroll(delta);
		}

		// Runs one frame: advances Time by deltaTime, then Start, Update, coroutines, animations, LateUpdate,
		// end-of-frame coroutines, deferred destroys and scene loads.
		public static void RunFrame(float deltaTime) {
			Application.DeliverPendingLogs();
			if (SceneManager.HasPendingLoads) SceneManager.ProcessPendingLoads();
			Time.Advance(deltaTime);
			Input.BeginFrame();
			PlayerLoop.RunStarts();
			PlayerLoop.RunUpdates();
			CoroutineScheduler.Resume(false);
			Animation.AdvanceAll(Time.deltaTime);
			PlayerLoop.RunStarts();
			PlayerLoop.RunLateUpdates();
			Canvas.SendWillRenderCanvases();
			CoroutineScheduler.Resume(true);
			PlayerLoop.RunDestroys();
			if (SceneManager.HasPendingLoads) SceneManager.ProcessPendingLoads();
		}
	}
}
