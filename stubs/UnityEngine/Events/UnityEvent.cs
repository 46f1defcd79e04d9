// Stand-in for the Unity engine: UnityEvent, UnityEvent<T0> and the UnityAction delegates (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Holds the listeners of an event; Invoke calls a snapshot of them in the order they were added.</summary>
	[Serializable]
	public abstract class UnityEventBase {
		private readonly List<Delegate> _listeners = new List<Delegate>();

		protected void AddDelegate(Delegate listener) {
			if (listener != null) {
				_listeners.Add(listener);
			}
		}

		protected void RemoveDelegate(Delegate listener) {
			int index = _listeners.IndexOf(listener);
			if (index >= 0) {
				_listeners.RemoveAt(index);
			}
		}

		protected Delegate[] Snapshot() {
			return _listeners.ToArray();
		}

		public void RemoveAllListeners() {
			_listeners.Clear();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) {
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction call) {
			RemoveDelegate(call);
		}

		public void Invoke() {
			foreach (Delegate listener in Snapshot()) {
				((UnityAction)listener)();
			}
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) {
			AddDelegate(call);
		}

		public void Invoke(T0 arg0) {
			foreach (Delegate listener in Snapshot()) {
				((UnityAction<T0>)listener)(arg0);
			}
		}
	}
}
