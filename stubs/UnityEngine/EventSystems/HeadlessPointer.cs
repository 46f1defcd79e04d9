// Stand-in for the Unity engine: HeadlessPointer is NOT a Unity type. It lets a host program click a GameObject
// through the EventSystems path (pointer down, pointer up, click), as the input module would for a real mouse.
using UnityEngine.UI;

namespace UnityEngine.EventSystems {
	public static class HeadlessPointer {
		/// <summary>
		/// Sends a press and release of the given button over target: IPointerDownHandler on the first
		/// object from target upwards that handles it, IPointerUpHandler to that object, then
		/// IPointerClickHandler when the pressed object is also the click handler (as Unity does).
		/// While this runs, the current input module reports target under the pointer. A press on a
		/// different object than the selected one clears the selection first (an InputField then ends
		/// editing). Returns whether a click handler received the click.
		/// </summary>
		public static bool Click(GameObject target, PointerEventData.InputButton button = PointerEventData.InputButton.Left) {
			if (target == null || !target.activeInHierarchy) {
				return false;
			}
			EventSystem eventSystem = EventSystem.current;
			PointerInputModule module = eventSystem != null ? eventSystem.currentInputModule as PointerInputModule : null;
			int pointerId = button == PointerEventData.InputButton.Left ? PointerInputModule.kMouseLeftId : PointerInputModule.kMouseRightId;

			PointerEventData data = new PointerEventData(eventSystem);
			data.button = button;
			data.clickCount = 1;
			data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
			data.pointerEnter = target;
			module?.SetPointerData(pointerId, data);
			try {
				GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
				if (eventSystem != null && eventSystem.currentSelectedGameObject != null) {
					Selectable selectable = target.GetComponentInParent<Selectable>();
					if (selectable == null || selectable.gameObject != eventSystem.currentSelectedGameObject) {
						eventSystem.SetSelected(null);
					}
				}

				GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
				if (pressed == null) {
					pressed = clickHandler;
				}
				if (pressed != null) {
					ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
				}
				if (pressed != null && pressed == clickHandler) {
					return ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
				}
				return false;
			} finally {
				data.pointerEnter = null;
				module?.SetPointerData(pointerId, null);
			}
		}
	}
}
