// Stand-in for the Unity engine: UnityEngine.Assertions. The game's files import the namespace without calling Assert,
// so it holds the class and no members yet.
namespace UnityEngine.Assertions {
	public static class Assert {
	}
}
