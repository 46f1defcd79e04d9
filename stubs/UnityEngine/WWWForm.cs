// Stand-in for the Unity engine: WWWForm, the body of a form POST (url-encoded fields).
namespace UnityEngine {
	public class WWWForm {
		public byte[] data { get { return new byte[0]; } }
	}
}
