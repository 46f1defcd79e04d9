// Stand-in for the Unity engine: UnityEvent, UnityEvent<T0> and the UnityAction delegates (UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Holds the listeners of an event; Invoke calls a snapshot of them in the order they were added.
	/// Listeners added at run time are not serialized data, so a copy of the event (made by
	/// Instantiate) starts without them: they are kept outside the event object, where no field copy
	/// reaches them.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase {
		private static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> s_Listeners =
			new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

		private List<Delegate> listeners => s_Listeners.GetValue(this, e => new List<Delegate>());

		protected void AddDelegate(Delegate listener) {
			if (listener != null) {
				listeners.Add(listener);
			}
		}

		protected void RemoveDelegate(Delegate listener) {
			int index = listeners.IndexOf(listener);
			if (index >= 0) {
				listeners.RemoveAt(index);
			}
		}

		protected Delegate[] Snapshot() {
			return listeners.ToArray();
		}

		public void RemoveAllListeners() {
			listeners.Clear();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		/// <summary>
		/// A call set in a prefab (the view's serialized data): the named method, without arguments (or,
		/// on a UnityEvent&lt;T0&gt;, with the event's argument), on the first component of the target
		/// object that has it. Copied with the prefab, its target pointing into the copy.
		/// </summary>
		[Serializable]
		public class PersistentCall {
			public GameObject m_Target;
			public string m_MethodName;

			internal void Invoke(Type[] types, params object[] args) {
				foreach (Component component in m_Target.GetComponents<Component>()) {
					var method = component.GetType().GetMethod(m_MethodName, types);
					if (method != null) {
						method.Invoke(component, args);
						return;
					}
				}
			}
		}

		[SerializeField]
		private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void AddListener(UnityAction call) {
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction call) {
			RemoveDelegate(call);
		}

		public void Invoke() {
			foreach (PersistentCall call in m_PersistentCalls) {
				call.Invoke(Type.EmptyTypes);
			}
			foreach (Delegate listener in Snapshot()) {
				((UnityAction)listener)();
			}
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase {
		[SerializeField]
		private List<UnityEvent.PersistentCall> m_PersistentCalls = new List<UnityEvent.PersistentCall>();

		public void AddListener(UnityAction<T0> call) {
			AddDelegate(call);
		}

		public void Invoke(T0 arg0) {
			foreach (UnityEvent.PersistentCall call in m_PersistentCalls) {
				call.Invoke(new[] { typeof(T0) }, arg0);
			}
			foreach (Delegate listener in Snapshot()) {
				((UnityAction<T0>)listener)(arg0);
			}
		}
	}
}
