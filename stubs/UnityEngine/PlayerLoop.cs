// Stand-in for the Unity engine: the internal player loop that sends the MonoBehaviour messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) and performs deferred destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	static class PlayerLoop {
		// Per-type lookup of the message methods, found by name through the class chain.
		sealed class Messages {
			public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
			public int Order;
		}

		static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();
		static readonly List<MonoBehaviour> s_UpdateList = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static bool s_UpdateListDirty;
		static long s_NextSequence;

		static Messages GetMessages(Type type) {
			Messages m;
			if (s_Messages.TryGetValue(type, out m)) return m;
			m = new Messages {
				Awake = Find(type, "Awake"),
				OnEnable = Find(type, "OnEnable"),
				Start = Find(type, "Start"),
				Update = Find(type, "Update"),
				LateUpdate = Find(type, "LateUpdate"),
				OnDisable = Find(type, "OnDisable"),
				OnDestroy = Find(type, "OnDestroy"),
			};
			var order = type.GetCustomAttribute<DefaultExecutionOrder>(true);
			m.Order = order != null ? order.order : 0;
			s_Messages[type] = m;
			return m;
		}

		static MethodInfo Find(Type type, string name) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi != null) return mi;
			}
			return null;
		}

		static void Send(MonoBehaviour mb, MethodInfo method) {
			if (method == null) return;
			try {
				object result = method.Invoke(mb, null);
				// Any message that returns IEnumerator is started as a coroutine here, including
				// Awake and OnEnable, while the GameObject is active in the hierarchy; in Unity,
				// Awake and OnEnable cannot act as coroutines.
				if (result is IEnumerator routine && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy)
					CoroutineScheduler.Start(mb, routine);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e, mb);
			}
		}

		static Action MakeAction(MonoBehaviour mb, MethodInfo method) {
			if (method.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, method);
			return () => method.Invoke(mb, null);
		}

		static void Call(MonoBehaviour mb, Action action) {
			try {
				action();
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e, mb);
			} catch (Exception e) {
				Debug.LogException(e, mb);
			}
		}

		// Lifecycle events ----------------------------------------------------------------------------

		internal static void ComponentRegistered(MonoBehaviour mb) {
			mb.m_Sequence = ++s_NextSequence;
		}

		internal static void ComponentAdded(MonoBehaviour mb) {
			mb.m_Sequence = ++s_NextSequence;
			if (mb.m_GameObject.activeInHierarchy) Activate(mb);
		}

		// Awake (once) then OnEnable when enabled; the object is active in the hierarchy.
		static void Activate(MonoBehaviour mb) {
			Messages m = GetMessages(mb.GetType());
			if (!mb.m_Awoken) {
				mb.m_Awoken = true;
				Send(mb, m.Awake);
				if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
			}
			if (mb.m_Enabled) Enable(mb);
		}

		static void Enable(MonoBehaviour mb) {
			if (mb.m_EnabledCalled) return;
			Messages m = GetMessages(mb.GetType());
			mb.m_EnabledCalled = true;
			if (!mb.m_Started && !mb.m_StartQueued) {
				mb.m_StartQueued = true;
				s_StartQueue.Add(mb);
			}
			if (!mb.m_InUpdateList && (m.Update != null || m.LateUpdate != null)) {
				mb.m_InUpdateList = true;
				if (mb.m_Update == null && m.Update != null) mb.m_Update = MakeAction(mb, m.Update);
				if (mb.m_LateUpdate == null && m.LateUpdate != null) mb.m_LateUpdate = MakeAction(mb, m.LateUpdate);
				s_UpdateList.Add(mb);
				s_UpdateListDirty = true;
			}
			Send(mb, m.OnEnable);
		}

		static void Disable(MonoBehaviour mb) {
			if (!mb.m_EnabledCalled) return;
			mb.m_EnabledCalled = false;
			Send(mb, GetMessages(mb.GetType()).OnDisable);
		}

		internal static void EnabledChanged(MonoBehaviour mb) {
			if (mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy || mb.m_Destroyed) return;
			if (mb.m_Enabled) Activate(mb);
			else Disable(mb);
		}

		// An object became active or inactive in the hierarchy: walk it and the children that follow it.
		internal static void HierarchyActiveChanged(GameObject go, bool active) {
			if (active) {
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) Activate(mb);
			} else {
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_Destroyed) {
						Disable(mb);
						CoroutineScheduler.StopAll(mb);
					}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.activeSelf) HierarchyActiveChanged(child.gameObject, active);
		}

		internal static void BehaviourDestroyed(MonoBehaviour mb) {
			if (mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy) Disable(mb);
			CoroutineScheduler.StopAll(mb);
			if (mb.m_Awoken) Send(mb, GetMessages(mb.GetType()).OnDestroy);
		}

		internal static void QueueDestroy(Object obj, float delay) {
			if (obj.m_DestroyQueued && delay <= 0f) return;
			obj.m_DestroyQueued = true;
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		// Frame phases ----------------------------------------------------------------------------------

		internal static void RunStarts() {
			while (s_StartQueue.Count > 0) {
				MonoBehaviour[] batch = s_StartQueue.OrderBy(b => GetMessages(b.GetType()).Order).ThenBy(b => b.m_Sequence).ToArray();
				s_StartQueue.Clear();
				foreach (MonoBehaviour mb in batch) {
					mb.m_StartQueued = false;
					if (mb.m_Started || mb.m_Destroyed) continue;
					if (!mb.m_EnabledCalled) continue; // queued again when it is next enabled
					mb.m_Started = true;
					Send(mb, GetMessages(mb.GetType()).Start);
				}
			}
		}

		static MonoBehaviour[] UpdateSnapshot() {
			if (s_UpdateListDirty || s_UpdateList.Any(b => !b.m_EnabledCalled)) {
				s_UpdateList.RemoveAll(b => {
					if (b.m_EnabledCalled) return false;
					b.m_InUpdateList = false;
					return true;
				});
				var sorted = s_UpdateList.OrderBy(b => GetMessages(b.GetType()).Order).ThenBy(b => b.m_Sequence).ToList();
				s_UpdateList.Clear();
				s_UpdateList.AddRange(sorted);
				s_UpdateListDirty = false;
			}
			return s_UpdateList.ToArray();
		}

		internal static void RunUpdates() {
			foreach (MonoBehaviour mb in UpdateSnapshot())
				if (mb.m_EnabledCalled && mb.m_Started && mb.m_Update != null) Call(mb, mb.m_Update);
		}

		internal static void RunLateUpdates() {
			foreach (MonoBehaviour mb in UpdateSnapshot())
				if (mb.m_EnabledCalled && mb.m_Started && mb.m_LateUpdate != null) Call(mb, mb.m_LateUpdate);
		}

		internal static void RunDestroys() {
			if (s_DestroyQueue.Count == 0) return;
			float now = Time.time;
			var due = s_DestroyQueue.Where(p => p.Value <= now).ToList();
			s_DestroyQueue.RemoveAll(p => p.Value <= now);
			foreach (var pair in due)
				if (!pair.Key.m_Destroyed) pair.Key.DestroyNow();
		}
	}
}
