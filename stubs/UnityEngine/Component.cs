// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (lifecycle messages and coroutines).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		/// <summary>
		/// A destroyed component keeps its game object in this stub, so gameObject and transform
		/// still return it after Destroy, where Unity throws MissingReferenceException.
		/// </summary>
		public Transform transform { get { return m_GameObject?.transform; } }

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public bool TryGetComponent<T>(out T component) { return m_GameObject.TryGetComponent(out component); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(List<T> results) { m_GameObject.GetComponentsInChildren(results); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { m_GameObject.GetComponentsInChildren(includeInactive, results); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return m_GameObject.GetComponentInParent(type); }

		internal override void DestroyNow() {
			if (m_Destroyed) return;
			if (this is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + m_GameObject.name + "'.");
				return;
			}
			if (this is MonoBehaviour mb) PlayerLoop.BehaviourDestroyed(mb);
			m_GameObject?.RemoveComponent(this);
			m_Destroyed = true;
		}
	}

	public class Behaviour : Component {
		internal bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb) PlayerLoop.EnabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		// lifecycle state, driven by PlayerLoop
		internal bool m_Awoken;
		internal bool m_EnabledCalled;
		internal bool m_Started;
		internal bool m_StartQueued;
		internal bool m_InUpdateList;
		internal long m_Sequence;
		internal Action m_Update;
		internal Action m_LateUpdate;

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return CoroutineScheduler.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine) { CoroutineScheduler.Stop(this, routine); }
		public void StopCoroutine(IEnumerator routine) { CoroutineScheduler.Stop(this, routine); }
		public void StopAllCoroutines() { CoroutineScheduler.StopAll(this); }
	}
}
