// Stand-in for the Unity engine: ScrollRect, which positions its content inside the viewport by normalized position
// and moves it by its velocity each frame, within its bounds (no dragging, inertia or elastic movement).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour {
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> {
		}

		[SerializeField] private RectTransform m_Content;
		[SerializeField] private RectTransform m_Viewport;
		[SerializeField] private bool m_Horizontal = true;
		[SerializeField] private bool m_Vertical = true;
		[SerializeField] private float m_ScrollSensitivity = 1f;
		[SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public RectTransform content {
			get { return m_Content; }
			set { m_Content = value; }
		}

		/// <summary>The area the content shows through; the ScrollRect's own rect when none is set.</summary>
		public RectTransform viewport {
			get { return m_Viewport; }
			set { m_Viewport = value; }
		}

		public bool horizontal {
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical {
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public float scrollSensitivity {
			get { return m_ScrollSensitivity; }
			set { m_ScrollSensitivity = value; }
		}

		[field: NonSerialized]
		public Vector2 velocity { get; set; }

		public ScrollRectEvent onValueChanged {
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public Vector2 normalizedPosition {
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set {
				SetNormalizedPosition(value.x, 0);
				SetNormalizedPosition(value.y, 1);
			}
		}

		/// <summary>0 when the content's left edge is at the viewport's, 1 when its right edge is.</summary>
		public float horizontalNormalizedPosition {
			get { return GetNormalizedPosition(0); }
			set { SetNormalizedPosition(value, 0); }
		}

		/// <summary>0 when the content's bottom edge is at the viewport's, 1 when its top edge is.</summary>
		public float verticalNormalizedPosition {
			get { return GetNormalizedPosition(1); }
			set { SetNormalizedPosition(value, 1); }
		}

		private RectTransform viewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;

		private float GetNormalizedPosition(int axis) {
			if (m_Content == null || viewRect == null) {
				return 0f;
			}
			Rect view = viewRect.rect;
			Rect content = GetContentBounds();
			float hidden = content.size[axis] - view.size[axis];
			if (hidden <= 0f) {
				return view.min[axis] > content.min[axis] ? 1f : 0f;
			}
			return (view.min[axis] - content.min[axis]) / hidden;
		}

		/// <summary>Moves the content so the given share of its hidden part lies below (or left of) the viewport.</summary>
		private void SetNormalizedPosition(float value, int axis) {
			if (m_Content == null || viewRect == null) {
				return;
			}
			Rect view = viewRect.rect;
			Rect content = GetContentBounds();
			float hidden = content.size[axis] - view.size[axis];
			float wantedMin = view.min[axis] - value * hidden;
			float delta = wantedMin - content.min[axis];
			if (Mathf.Abs(delta) < 0.0001f) {
				return;
			}
			Vector3 local = m_Content.localPosition;
			local[axis] += delta;
			m_Content.localPosition = local;
			m_OnValueChanged.Invoke(normalizedPosition);
		}

		/// <summary>Moves the content by its velocity on each scrolling axis, no further than its edges.</summary>
		protected virtual void LateUpdate() {
			if (m_Content == null || viewRect == null || velocity == Vector2.zero) {
				return;
			}
			for (int axis = 0; axis < 2; axis++) {
				float hidden = GetContentBounds().size[axis] - viewRect.rect.size[axis];
				if ((axis == 0 ? m_Horizontal : m_Vertical) && hidden > 0f) {
					SetNormalizedPosition(Mathf.Clamp01(GetNormalizedPosition(axis) - velocity[axis] * Time.unscaledDeltaTime / hidden), axis);
				}
			}
		}

		/// <summary>The content's rect in the viewport's local space.</summary>
		private Rect GetContentBounds() {
			Vector3[] corners = new Vector3[4];
			m_Content.GetWorldCorners(corners);
			Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
			Vector2 max = new Vector2(float.MinValue, float.MinValue);
			foreach (Vector3 corner in corners) {
				Vector3 p = viewRect.InverseTransformPoint(corner);
				min = Vector2.Min(min, p);
				max = Vector2.Max(max, p);
			}
			return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
		}
	}
}
