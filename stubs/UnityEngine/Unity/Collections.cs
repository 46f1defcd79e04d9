// Stand-in for the Unity engine: Unity.Collections (NativeArray holding its elements in a managed array, the allocator enums,
// and the job field attributes ReadOnly and WriteOnly).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections {
	public enum Allocator {
		Invalid = 0,
		None = 1,
		Temp = 2,
		TempJob = 3,
		Persistent = 4
	}

	public enum NativeArrayOptions {
		UninitializedMemory = 0,
		ClearMemory = 1
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
	public sealed class ReadOnlyAttribute : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class WriteOnlyAttribute : Attribute {
	}

	// A struct over a shared buffer: copies of it (for example inside a job struct) see the same elements.
	public struct NativeArray<T> : IDisposable, IEnumerable<T> where T : struct {
		T[] m_Buffer;

		public NativeArray(int length, Allocator allocator) : this(length, allocator, NativeArrayOptions.ClearMemory) { }
		public NativeArray(int length, Allocator allocator, NativeArrayOptions options) { m_Buffer = new T[length]; }
		public NativeArray(T[] array, Allocator allocator) { m_Buffer = (T[])array.Clone(); }

		public bool IsCreated { get { return m_Buffer != null; } }
		public int Length { get { return m_Buffer.Length; } }

		public T this[int index] {
			get { return m_Buffer[index]; }
			set { m_Buffer[index] = value; }
		}

		public void Dispose() { m_Buffer = null; }

		public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)m_Buffer).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return m_Buffer.GetEnumerator(); }
	}
}
