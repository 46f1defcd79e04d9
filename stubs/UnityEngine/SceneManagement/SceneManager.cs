// Stand-in for the Unity engine: SceneManager and Scene, over a list of scenes the host fills (HeadlessHost.AddScene).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode {
		Single = 0,
		Additive = 1
	}

	// One loaded (or registered) scene.
	sealed class SceneData {
		public string name;
		public int buildIndex;
		public bool isLoaded;
		public int handle;
	}

	public struct Scene : IEquatable<Scene> {
		readonly SceneData m_Data;
		internal Scene(SceneData data) { m_Data = data; }

		public string name { get { return m_Data?.name; } }
		public int buildIndex { get { return m_Data != null ? m_Data.buildIndex : -1; } }
		public bool isLoaded { get { return m_Data != null && m_Data.isLoaded; } }
		public int handle { get { return m_Data != null ? m_Data.handle : 0; } }

		public GameObject[] GetRootGameObjects() {
			SceneData data = m_Data;
			// A Scene with no data gives an empty array here, and unloaded scenes are not refused;
			// Unity throws ArgumentException for an invalid or unloaded scene.
			if (data == null) return new GameObject[0];
			return GameObject.AllLive().Where(g => ReferenceEquals(g.transform.parent, null) && g.m_Scene == data).ToArray();
		}
		public void GetRootGameObjects(List<GameObject> rootGameObjects) {
			rootGameObjects.Clear();
			rootGameObjects.AddRange(GetRootGameObjects());
		}

		public static bool operator ==(Scene lhs, Scene rhs) { return ReferenceEquals(lhs.m_Data, rhs.m_Data); }
		public static bool operator !=(Scene lhs, Scene rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Scene s && Equals(s); }
		public bool Equals(Scene other) { return this == other; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager {
		sealed class Entry {
			public string name;
			public Action create;
		}

		static readonly List<Entry> s_BuildScenes = new List<Entry>();
		static readonly List<SceneData> s_Loaded = new List<SceneData>();
		static readonly List<KeyValuePair<int, LoadSceneMode>> s_Pending = new List<KeyValuePair<int, LoadSceneMode>>();
		static int s_NextHandle;
		static SceneData s_Active;
		static SceneData s_DontDestroy;

		// The engine types this as UnityAction<Scene, LoadSceneMode>; no game file subscribes, so a plain Action.
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		internal static SceneData ActiveSceneData {
			get {
				if (s_Active == null) {
					// objects made before any scene load live in an untitled scene
					s_Active = new SceneData { name = "", buildIndex = -1, isLoaded = true, handle = ++s_NextHandle };
					s_Loaded.Add(s_Active);
				}
				return s_Active;
			}
		}

		internal static SceneData DontDestroyScene {
			get {
				if (s_DontDestroy == null) s_DontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true, handle = ++s_NextHandle };
				return s_DontDestroy;
			}
		}

		internal static void AddBuildScene(string name, Action create) {
			s_BuildScenes.Add(new Entry { name = name, create = create });
		}

		public static int sceneCountInBuildSettings { get { return s_BuildScenes.Count; } }

		/// <summary>
		/// The path is always built from a fixed Assets/Scenes folder and the registered name, not
		/// from a real asset path.
		/// </summary>
		internal static string GetBuildScenePath(int buildIndex) { return "Assets/Scenes/" + s_BuildScenes[buildIndex].name + ".unity"; }

		public static Scene GetActiveScene() { return new Scene(ActiveSceneData); }

		/// <summary>
		/// Only the part after the last slash is compared, so any folder in a path is ignored. An
		/// unknown name throws here; Unity logs an error instead.
		/// </summary>
		static int IndexOf(string sceneName) {
			string shortName = sceneName;
			int slash = shortName.LastIndexOf('/');
			if (slash >= 0) shortName = shortName.Substring(slash + 1);
			if (shortName.EndsWith(".unity", StringComparison.Ordinal)) shortName = shortName.Substring(0, shortName.Length - 6);
			int index = s_BuildScenes.FindIndex(e => e.name == shortName);
			if (index < 0) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		// Scene loads happen at the end of the frame, as in the engine.
		public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName), LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(IndexOf(sceneName), mode); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) {
			if (sceneBuildIndex < 0 || sceneBuildIndex >= s_BuildScenes.Count)
				throw new ArgumentException("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
			s_Pending.Add(new KeyValuePair<int, LoadSceneMode>(sceneBuildIndex, mode));
		}

		// The scene reads as not loaded while its objects get OnDisable and OnDestroy.
		static void Unload(SceneData data) {
			data.isLoaded = false;
			foreach (GameObject go in new Scene(data).GetRootGameObjects()) go.DestroyNow();
			s_Loaded.Remove(data);
			if (s_Active == data) s_Active = s_Loaded.FirstOrDefault();
		}

		internal static bool HasPendingLoads { get { return s_Pending.Count > 0; } }

		// Performs the scene loads asked for since the last call.
		internal static void ProcessPendingLoads() {
			while (s_Pending.Count > 0) {
				var request = s_Pending[0];
				s_Pending.RemoveAt(0);
				Entry entry = s_BuildScenes[request.Key];
				var data = new SceneData { name = entry.name, buildIndex = request.Key, handle = ++s_NextHandle };
				if (request.Value == LoadSceneMode.Single) {
					foreach (SceneData old in s_Loaded.ToArray()) Unload(old);
					s_Active = null;
				}
				data.isLoaded = true;
				s_Loaded.Add(data);
				bool makeActive = request.Value == LoadSceneMode.Single || s_Active == null;
				SceneData previous = s_Active;
				s_Active = data;
				try {
					entry.create?.Invoke();
				} catch (Exception e) {
					Debug.LogException(e);
				}
				if (!makeActive) s_Active = previous;
				sceneLoaded?.Invoke(new Scene(data), request.Value);
			}
		}
	}
}
