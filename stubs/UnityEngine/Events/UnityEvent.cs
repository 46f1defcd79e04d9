// Stand-in for the Unity engine: UnityEvent, UnityEvent<T0> and the UnityAction delegates (UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>What a persistent call passes: the event's own argument, none, or its fixed argument.</summary>
	public enum PersistentListenerMode {
		EventDefined,
		Void,
		Object,
		Int,
		Float,
		String,
		Bool
	}

	/// <summary>A persistent call's fixed argument, one field a mode.</summary>
	[Serializable]
	public class ArgumentCache {
		public Object m_ObjectArgument;
		public int m_IntArgument;
		public float m_FloatArgument;
		public string m_StringArgument;
		public bool m_BoolArgument;
	}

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
		/// object that has it; with a mode other than EventDefined, with no argument (Void) or the fixed
		/// argument of that mode in m_Arguments. Copied with the prefab, its target pointing into the copy.
		/// </summary>
		[Serializable]
		public class PersistentCall {
			public GameObject m_Target;
			public string m_MethodName;
			public PersistentListenerMode m_Mode;
			public ArgumentCache m_Arguments = new ArgumentCache();

			internal void Invoke(Type[] types, params object[] args) {
				switch (m_Mode) {
					case PersistentListenerMode.Void: types = Type.EmptyTypes; args = new object[0]; break;
					case PersistentListenerMode.Object: types = new[] { m_Arguments.m_ObjectArgument.GetType() }; args = new object[] { m_Arguments.m_ObjectArgument }; break;
					case PersistentListenerMode.Int: types = new[] { typeof(int) }; args = new object[] { m_Arguments.m_IntArgument }; break;
					case PersistentListenerMode.Float: types = new[] { typeof(float) }; args = new object[] { m_Arguments.m_FloatArgument }; break;
					case PersistentListenerMode.String: types = new[] { typeof(string) }; args = new object[] { m_Arguments.m_StringArgument }; break;
					case PersistentListenerMode.Bool: types = new[] { typeof(bool) }; args = new object[] { m_Arguments.m_BoolArgument }; break;
				}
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
