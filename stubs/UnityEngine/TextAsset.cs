// Stand-in for the Unity engine: TextAsset, text or bytes loaded as an asset.
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		readonly byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }

		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public override string ToString() { return text; }
	}
}
