// Stand-in for the Unity engine: UIBehaviour, the base of the UI components, with its overridable messages.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {
		private static readonly List<UIBehaviour> s_All = new List<UIBehaviour>();

		// What the last canvas update saw, to tell when the rect's size, the parent or the canvas changed.
		[NonSerialized] private bool m_Observed;
		[NonSerialized] private Vector2 m_LastSize;
		[NonSerialized] private Transform m_LastParent;
		[NonSerialized] private Canvas m_LastCanvas;

		protected UIBehaviour() {
			s_All.Add(this);
			CanvasUpdate.Ensure();
		}

		protected virtual void Awake() {
		}

		protected virtual void OnEnable() {
		}

		protected virtual void OnDisable() {
		}

		protected virtual void OnDestroy() {
		}

		/// <summary>True while the component is enabled and its GameObject active in the hierarchy.</summary>
		public virtual bool IsActive() {
			return enabled && gameObject.activeInHierarchy;
		}

		protected virtual void OnRectTransformDimensionsChange() {
		}

		protected virtual void OnTransformParentChanged() {
		}

		protected virtual void OnCanvasHierarchyChanged() {
		}

		/// <summary>
		/// Sends OnRectTransformDimensionsChange, OnTransformParentChanged and OnCanvasHierarchyChanged to
		/// the active UI components whose rect size, parent or nearest canvas changed since the last canvas
		/// update. A component is first observed (and sent nothing) when it is active at an update.
		/// </summary>
		internal static void SendTransformMessages() {
			UIBehaviour[] all = s_All.ToArray();
			foreach (UIBehaviour behaviour in all) {
				if (behaviour == null) {
					s_All.Remove(behaviour);
					continue;
				}
				if (!behaviour.isActiveAndEnabled) {
					behaviour.m_Observed = false;
					continue;
				}
				behaviour.Observe();
			}
		}

		private void Observe() {
			RectTransform rt = transform as RectTransform;
			Vector2 size = rt != null ? rt.rect.size : Vector2.zero;
			Transform parent = transform.parent;
			Canvas canvas = GetComponentInParent<Canvas>();
			if (!m_Observed) {
				m_Observed = true;
				m_LastSize = size;
				m_LastParent = parent;
				m_LastCanvas = canvas;
				return;
			}
			if (!ReferenceEquals(parent, m_LastParent)) {
				m_LastParent = parent;
				OnTransformParentChanged();
			}
			if (!ReferenceEquals(canvas, m_LastCanvas)) {
				m_LastCanvas = canvas;
				OnCanvasHierarchyChanged();
			}
			if (size != m_LastSize) {
				m_LastSize = size;
				OnRectTransformDimensionsChange();
			}
		}
	}
}
