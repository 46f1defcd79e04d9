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
		/// Nothing is sent (and false returned) where Unity's pointer could not reach target: when there
		/// is no enabled EventSystem, target is inactive, a CanvasGroup above it does not block raycasts,
		/// its nearest Canvas has no enabled GraphicRaycaster, or an ICanvasRaycastFilter at or above it
		/// rejects the screen point of its centre.
		/// </summary>
		public static bool Click(GameObject target, PointerEventData.InputButton button = PointerEventData.InputButton.Left) {
			EventSystem eventSystem = EventSystem.current;
			if (eventSystem == null || target == null || !target.activeInHierarchy || !IsReachable(target.transform)) {
				return false;
			}
			PointerInputModule module = eventSystem.currentInputModule as PointerInputModule;
			int pointerId = button == PointerEventData.InputButton.Left ? PointerInputModule.kMouseLeftId : PointerInputModule.kMouseRightId;

			PointerEventData data = new PointerEventData(eventSystem);
			data.button = button;
			data.clickCount = 1;
			data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
			data.pointerEnter = target;
			module?.SetPointerData(pointerId, data);
			try {
				GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
				if (eventSystem.currentSelectedGameObject != null) {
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

		/// <summary>
		/// Whether a graphic raycast can reach t: no CanvasGroup above it (up to one that ignores its
		/// parents) stops blocking raycasts, its nearest Canvas has an enabled GraphicRaycaster, and the
		/// ICanvasRaycastFilter components at and above it (up to a canvas that overrides sorting) accept
		/// the screen point of t's centre.
		/// </summary>
		private static bool IsReachable(Transform t) {
			for (Transform current = t; current != null; current = current.parent) {
				bool ignoreParents = false;
				foreach (CanvasGroup group in current.GetComponents<CanvasGroup>()) {
					if (!group.enabled) {
						continue;
					}
					if (!group.blocksRaycasts) {
						return false;
					}
					if (group.ignoreParentGroups) {
						ignoreParents = true;
					}
				}
				if (ignoreParents) {
					break;
				}
			}
			GraphicRaycaster raycaster = null;
			for (Transform current = t; current != null; current = current.parent) {
				Canvas canvas = current.GetComponent<Canvas>();
				if (canvas != null && canvas.isActiveAndEnabled) {
					raycaster = current.GetComponent<GraphicRaycaster>();
					break;
				}
			}
			if (raycaster == null || !raycaster.isActiveAndEnabled) {
				return false;
			}
			Camera eventCamera = raycaster.eventCamera;
			RectTransform rect = t as RectTransform;
			Vector3 center = rect != null ? rect.TransformPoint(rect.rect.center) : t.position;
			Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(eventCamera, center);
			for (Transform current = t; current != null; current = current.parent) {
				foreach (Component component in current.GetComponents<Component>()) {
					ICanvasRaycastFilter filter = component as ICanvasRaycastFilter;
					if (filter == null) {
						continue;
					}
					Behaviour behaviour = component as Behaviour;
					if (behaviour != null && !behaviour.enabled) {
						continue;
					}
					if (!filter.IsRaycastLocationValid(screenPoint, eventCamera)) {
						return false;
					}
				}
				Canvas canvas = current.GetComponent<Canvas>();
				if (canvas != null && canvas.overrideSorting) {
					break;
				}
			}
			return true;
		}
	}
}
