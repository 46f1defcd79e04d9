// Stand-in for the Unity engine: GUIUtility's clipboard, kept in this process since there is no system clipboard here.
namespace UnityEngine {
	public static class GUIUtility {
		public static string systemCopyBuffer { get; set; } = "";
	}
}
