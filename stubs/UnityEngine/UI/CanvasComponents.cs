// Stand-in for the Unity engine: CanvasScaler, GraphicRaycaster and RectMask2D, the canvas-side UI components, as data;
// the enabled GraphicRaycasters find the UI under the mouse for the input module.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	/// <summary>Sets its Canvas's scale factor.</summary>
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour {
		[SerializeField] protected float m_ScaleFactor = 1f;

		public float scaleFactor {
			get { return m_ScaleFactor; }
			set {
				m_ScaleFactor = Mathf.Max(0.01f, value);
				Apply();
			}
		}

		protected override void OnEnable() {
			base.OnEnable();
			Apply();
		}

		private void Apply() {
			Canvas canvas = GetComponent<Canvas>();
			if (canvas != null && IsActive()) {
				canvas.scaleFactor = m_ScaleFactor;
			}
		}
	}

	/// <summary>Finds the graphics of its Canvas under the pointer (RaycastTop, for the input module).</summary>
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : UIBehaviour {
		private static readonly List<GraphicRaycaster> s_Enabled = new List<GraphicRaycaster>();

		protected override void OnEnable() {
			base.OnEnable();
			s_Enabled.Add(this);
		}

		protected override void OnDisable() {
			s_Enabled.Remove(this);
			base.OnDisable();
		}

		/// <summary>
		/// The topmost raycast target under a screen point over all enabled raycasters, or null: an active graphic
		/// of a raycaster's own canvas with raycastTarget set, whose rect holds the point and which the canvas groups
		/// and raycast filters above it let through (HeadlessPointer.Accepts). A higher sorting order is on top, then
		/// what is drawn later (later in the hierarchy).
		/// </summary>
		internal static GameObject RaycastTop(Vector2 screenPoint) {
			Graphic top = null;
			int topOrder = 0;
			foreach (GraphicRaycaster raycaster in s_Enabled.ToArray()) {
				Canvas canvas = raycaster.GetComponent<Canvas>();
				if (canvas == null || !canvas.isActiveAndEnabled) {
					continue;
				}
				Camera eventCamera = raycaster.eventCamera;
				int order = SortingOrder(canvas);
				foreach (Graphic graphic in canvas.GetComponentsInChildren<Graphic>()) {
					if (!graphic.raycastTarget || !graphic.isActiveAndEnabled || graphic.canvas != canvas
						|| !RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, screenPoint, eventCamera)
						|| !HeadlessPointer.Accepts(graphic.transform, screenPoint, eventCamera)) {
						continue;
					}
					if (top == null || order > topOrder || order == topOrder && IsDrawnAfter(graphic.transform, top.transform)) {
						top = graphic;
						topOrder = order;
					}
				}
			}
			return top != null ? top.gameObject : null;
		}

		private static int SortingOrder(Canvas canvas) {
			for (Transform t = canvas.transform; t != null; t = t.parent) {
				Canvas c = t.GetComponent<Canvas>();
				if (c != null && c.overrideSorting) {
					return c.sortingOrder;
				}
			}
			return canvas.rootCanvas.sortingOrder;
		}

		// Whether a comes after b in hierarchy order (a child after its parent, a later sibling after an earlier one).
		private static bool IsDrawnAfter(Transform a, Transform b) {
			List<int> pathA = SiblingPath(a), pathB = SiblingPath(b);
			for (int i = 0; i < pathA.Count && i < pathB.Count; i++) {
				if (pathA[i] != pathB[i]) {
					return pathA[i] > pathB[i];
				}
			}
			return pathA.Count > pathB.Count;
		}

		private static List<int> SiblingPath(Transform t) {
			List<int> path = new List<int>();
			for (; t != null; t = t.parent) {
				path.Insert(0, t.GetSiblingIndex());
			}
			return path;
		}

		/// <summary>No camera for a screen-space overlay canvas, else the canvas's camera (a nested canvas's root's, as in Unity).</summary>
		public Camera eventCamera {
			get {
				Canvas canvas = GetComponent<Canvas>()?.rootCanvas;
				if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay) {
					return null;
				}
				return canvas.worldCamera;
			}
		}
	}

	/// <summary>Clips its children to its rect (kept as data: nothing is drawn).</summary>
	[RequireComponent(typeof(RectTransform))]
	public class RectMask2D : UIBehaviour {
		public Vector4 padding { get; set; }

		public Vector2Int softness { get; set; }

		public RectTransform rectTransform => transform as RectTransform;
	}
}
