// Stand-in for the Unity engine: SceneUtility, the asset path of a scene in the build list the host registered.
namespace UnityEngine.SceneManagement {
	public static class SceneUtility {
		public static string GetScenePathByBuildIndex(int buildIndex) {
			return buildIndex >= 0 && buildIndex < SceneManager.sceneCountInBuildSettings ? SceneManager.GetBuildScenePath(buildIndex) : "";
		}
	}
}
