// Stand-in for the Unity engine: CanvasScaler, GraphicRaycaster and RectMask2D, the canvas-side UI components, as data.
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

	/// <summary>Finds the graphics of its Canvas under the pointer; nothing is hit here, clicks go through HeadlessPointer.</summary>
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : UIBehaviour {
		/// <summary>No camera for a screen-space overlay canvas, else the canvas's camera.</summary>
		public Camera eventCamera {
			get {
				Canvas canvas = GetComponent<Canvas>();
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
