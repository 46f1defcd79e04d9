// Stand-in for the Unity engine: TextAsset, text or bytes loaded as an asset.
namespace UnityEngine {
	public class TextAsset : Object {
	}
}
