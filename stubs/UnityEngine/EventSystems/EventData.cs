// Stand-in for the Unity engine: BaseEventData, PointerEventData and RaycastResult (UnityEngine.EventSystems).
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) {
		}
	}

	public class PointerEventData : BaseEventData {
		public enum InputButton {
			Left = 0,
			Right = 1
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
		}

		public InputButton button { get; set; }

		public int clickCount { get; set; }

		public Vector2 delta { get; set; }

		public Vector2 scrollDelta { get; set; }

		public RaycastResult pointerCurrentRaycast { get; set; }

		/// <summary>The object the pointer is over (set by the input module each frame, by the headless pointer while it acts).</summary>
		internal GameObject pointerEnter { get; set; }

		/// <summary>The object that took the press of the button now down, or null.</summary>
		internal GameObject pointerPress { get; set; }
	}

	public struct RaycastResult {
		public GameObject gameObject { get; set; }
	}
}
