// Stand-in for the Unity engine: ComputeBuffer, a block of structured data for shaders; the data is kept in memory.
using System;

namespace UnityEngine {
	public sealed class ComputeBuffer : IDisposable {
		byte[] m_Data;

		public ComputeBuffer(int count, int stride) {
			this.count = count;
			this.stride = stride;
			m_Data = new byte[count * stride];
		}

		public int count { get; private set; }
		public int stride { get; private set; }
		public bool IsValid() { return m_Data != null; }

		public void SetData(Array data) {
			int bytes = Math.Min(m_Data.Length, System.Runtime.InteropServices.Marshal.SizeOf(data.GetType().GetElementType()) * data.Length);
			Buffer.BlockCopy(data, 0, m_Data, 0, bytes);
		}

		public void Dispose() { m_Data = null; }
		public void Release() { m_Data = null; }
	}
}
