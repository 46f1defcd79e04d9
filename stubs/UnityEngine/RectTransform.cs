// Stand-in for the Unity engine: RectTransform, holding anchors, pivot, size and anchored position as data.
using System;

namespace UnityEngine {
	/// <summary>
	/// Only the hasChanged flag is set when these properties change, so no component ever receives
	/// OnRectTransformDimensionsChange, which Unity sends when a rectangle's size changes.
	/// </summary>
	public sealed class RectTransform : Transform {
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		Vector2 m_AnchoredPosition;
		float m_PositionZ;

		public enum Edge {
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3
		}

		public enum Axis {
			Horizontal = 0,
			Vertical = 1
		}

		// Replacing a plain Transform keeps its local position.
		internal override void CopyTransformFrom(Transform other) {
			base.CopyTransformFrom(other);
			if (other is RectTransform) CopyRectFrom(other);
			else SetLocalPosition(other.localPosition);
		}

		internal override void CopyRectFrom(Transform other) {
			if (other is RectTransform rt) {
				m_AnchorMin = rt.m_AnchorMin;
				m_AnchorMax = rt.m_AnchorMax;
				m_Pivot = rt.m_Pivot;
				m_SizeDelta = rt.m_SizeDelta;
				m_AnchoredPosition = rt.m_AnchoredPosition;
				m_PositionZ = rt.m_PositionZ;
			}
		}

		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; Changed(); } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; Changed(); } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; Changed(); } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; Changed(); } }

		// The pivot's position relative to the anchors' reference point; the local position follows from it, so a
		// child stays put against its anchors when its parent's rectangle changes.
		public Vector2 anchoredPosition {
			get { return m_AnchoredPosition; }
			set { m_AnchoredPosition = value; Changed(); }
		}

		internal override Vector3 GetLocalPosition() {
			Vector2 p = m_AnchoredPosition + AnchorReferenceOffset();
			return new Vector3(p.x, p.y, m_PositionZ);
		}

		internal override void SetLocalPosition(Vector3 value) {
			m_AnchoredPosition = new Vector2(value.x, value.y) - AnchorReferenceOffset();
			m_PositionZ = value.z;
		}

		Vector2 ParentSize() {
			return parent is RectTransform p ? p.rect.size : Vector2.zero;
		}

		Vector2 ParentRectMin() {
			return parent is RectTransform p ? p.rect.min : Vector2.zero;
		}

		// Where the anchors' reference point (anchors lerped by pivot) lies in the parent's local space.
		Vector2 AnchorReferenceOffset() {
			if (!(parent is RectTransform)) return Vector2.zero;
			Vector2 size = ParentSize();
			Vector2 anchor = new Vector2(Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
			return ParentRectMin() + Vector2.Scale(anchor, size);
		}

		public Rect rect {
			get {
				Vector2 size = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentSize());
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		public Vector2 offsetMin {
			get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set {
				Vector2 offset = value - (anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot));
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
			}
		}
		public Vector2 offsetMax {
			get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set {
				Vector2 offset = value - (anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot));
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, m_Pivot);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			int i = (int)axis;
			Vector2 sd = m_SizeDelta;
			sd[i] = size - ParentSize()[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
			sizeDelta = sd;
		}

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) {
			int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
			bool end = edge == Edge.Top || edge == Edge.Right;
			float anchorValue = end ? 1f : 0f;
			Vector2 aMin = m_AnchorMin, aMax = m_AnchorMax;
			aMin[axis] = anchorValue;
			aMax[axis] = anchorValue;
			anchorMin = aMin;
			anchorMax = aMax;
			Vector2 sd = m_SizeDelta;
			sd[axis] = size;
			sizeDelta = sd;
			Vector2 ap = anchoredPosition;
			ap[axis] = end ? -inset - size * (1f - m_Pivot[axis]) : inset + size * m_Pivot[axis];
			anchoredPosition = ap;
		}

		/// <summary>
		/// The array length is not checked here, so an array shorter than four throws
		/// IndexOutOfRangeException; Unity logs an error and returns.
		/// </summary>
		public void GetLocalCorners(Vector3[] fourCornersArray) {
			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		public void GetWorldCorners(Vector3[] fourCornersArray) {
			GetLocalCorners(fourCornersArray);
			for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
		}

		void Changed() {
			hasChanged = true;
		}
	}
}
