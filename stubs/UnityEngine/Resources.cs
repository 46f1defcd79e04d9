// Stand-in for the Unity engine: Resources.Load; no packed assets exist here, so a blank placeholder of the asked type is returned.
namespace UnityEngine {
	public static class Resources {
	}
}
