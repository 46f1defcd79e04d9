// Stand-in for the Unity engine: SceneUtility, the paths of the scenes in the build (those a host registered).
namespace UnityEngine.SceneManagement {
	public static class SceneUtility {
		// "Scenes/<name>.unity" for a registered scene; "" for an index outside the build.
		public static string GetScenePathByBuildIndex(int buildIndex) { return SceneManager.GetBuildScenePath(buildIndex); }
	}
}
