// Stand-in for the Unity engine: UnityEngine.Jobs (TransformAccessArray and IJobParallelForTransform); scheduling runs Execute for
// every transform at once.
using System;
using System.Collections.Generic;
using Unity.Jobs;

namespace UnityEngine.Jobs {
	public interface IJobParallelForTransform {
		void Execute(int index, TransformAccess transform);
	}

	public struct TransformAccess {
		readonly Transform m_Transform;
		internal TransformAccess(Transform transform) { m_Transform = transform; }

		public Vector3 localPosition { get { return m_Transform.localPosition; } set { m_Transform.localPosition = value; } }
		public Quaternion localRotation { get { return m_Transform.localRotation; } set { m_Transform.localRotation = value; } }
	}

	public struct TransformAccessArray : IDisposable {
		sealed class State {
			public readonly List<Transform> transforms = new List<Transform>();
			public int capacity;
		}

		State m_State;

		public TransformAccessArray(int capacity) : this(capacity, -1) { }
		public TransformAccessArray(int capacity, int desiredJobCount) {
			m_State = new State { capacity = capacity };
		}

		public int length { get { return m_State.transforms.Count; } }
		// grows by doubling when full
		public int capacity { get { return m_State.capacity; } }

		public void Add(Transform transform) {
			if (m_State.transforms.Count == m_State.capacity) m_State.capacity = Math.Max(1, m_State.capacity * 2);
			m_State.transforms.Add(transform);
		}

		internal Transform Get(int index) { return m_State.transforms[index]; }

		public void Dispose() { m_State = null; }
	}

	public static class IJobParallelForTransformExtensions {
		public static JobHandle Schedule<T>(this T jobData, TransformAccessArray transforms) where T : struct, IJobParallelForTransform {
			for (int i = 0; i < transforms.length; i++) {
				Transform t = transforms.Get(i);
				// Execute runs on the calling thread before Schedule returns, and the handle is a
				// default one, while Unity queues the work for worker threads and returns a handle
				// to wait on.
				if (t != null) jobData.Execute(i, new TransformAccess(t));
			}
			return default(JobHandle);
		}
	}
}
