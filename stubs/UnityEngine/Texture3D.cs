// Stand-in for the Unity engine: Texture3D, a volume of pixels (used as colour lookup tables); only its size is kept.
namespace UnityEngine {
	public sealed class Texture3D : Texture {
		internal Texture3D() { }
	}
}
