// Stand-in for the Unity engine: HeadlessPointer is NOT a Unity type. It lets a host program click a GameObject
// through the EventSystems path (pointer down, pointer up, click), as the input module does for the mouse.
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
		/// rejects the screen point of its centre. What the click destroyed is gone when it returns.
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
			PointerEventData mouse = module?.GetPointerData(pointerId);
			module?.SetPointerData(pointerId, data);
			try {
				GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
				return Release(Press(eventSystem, target, data), clickHandler, data);
			} finally {
				data.pointerEnter = null;
				module?.SetPointerData(pointerId, mouse);
				// Unity clicks inside a frame, whose end destroys what the click removed; this click comes between
				// frames, so that end comes here, before the next frame's updates look at the world under the mouse.
				PlayerLoop.RunDestroys();
			}
		}

		/// <summary>
		/// A press over target (null: over no UI): the selection is cleared unless target is in the selected
		/// Selectable, then IPointerDownHandler goes to the first object from target upwards that handles it.
		/// Returns the pressed object: that one, else the click handler of target, or null.
		/// </summary>
		internal static GameObject Press(EventSystem eventSystem, GameObject target, PointerEventData data) {
			if (eventSystem.currentSelectedGameObject != null) {
				Selectable selectable = target != null ? target.GetComponentInParent<Selectable>() : null;
				if (selectable == null || selectable.gameObject != eventSystem.currentSelectedGameObject) {
					eventSystem.SetSelected(null);
				}
			}
			if (target == null) {
				return null;
			}
			return ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler)
				?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
		}

		/// <summary>
		/// The release of a press: IPointerUpHandler to the pressed object, then IPointerClickHandler when it is also
		/// the click handler of what the pointer is over. Returns whether a click handler received the click.
		/// </summary>
		internal static bool Release(GameObject pressed, GameObject clickHandler, PointerEventData data) {
			if (pressed == null) {
				return false;
			}
			ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
			return pressed == clickHandler && ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
		}

		/// <summary>
		/// The topmost UI raycast target a pointer at the screen point of target's centre is over (what a user's click
		/// there reaches, as the input module finds it), or null: none there, or target is not under an enabled raycaster.
		/// </summary>
		public static GameObject RaycastAtCenter(GameObject target) {
			GraphicRaycaster raycaster = Raycaster(target.transform);
			return raycaster != null ? GraphicRaycaster.RaycastTop(CenterOnScreen(target.transform, raycaster.eventCamera)) : null;
		}

		/// <summary>
		/// Whether a graphic raycast can reach t: its nearest Canvas has an enabled GraphicRaycaster and Accepts t at
		/// the screen point of t's centre.
		/// </summary>
		private static bool IsReachable(Transform t) {
			GraphicRaycaster raycaster = Raycaster(t);
			return raycaster != null && Accepts(t, CenterOnScreen(t, raycaster.eventCamera), raycaster.eventCamera);
		}

		// The enabled GraphicRaycaster of t's nearest active Canvas, or null.
		private static GraphicRaycaster Raycaster(Transform t) {
			for (Transform current = t; current != null; current = current.parent) {
				Canvas canvas = current.GetComponent<Canvas>();
				if (canvas != null && canvas.isActiveAndEnabled) {
					GraphicRaycaster raycaster = current.GetComponent<GraphicRaycaster>();
					return raycaster != null && raycaster.isActiveAndEnabled ? raycaster : null;
				}
			}
			return null;
		}

		private static Vector2 CenterOnScreen(Transform t, Camera eventCamera) {
			RectTransform rect = t as RectTransform;
			Vector3 center = rect != null ? rect.TransformPoint(rect.rect.center) : t.position;
			return RectTransformUtility.WorldToScreenPoint(eventCamera, center);
		}

		/// <summary>
		/// Whether a raycast at screenPoint gets through to t: no CanvasGroup above it (up to one that ignores its
		/// parents) stops blocking raycasts, and the ICanvasRaycastFilter components at and above it (up to a canvas
		/// that overrides sorting) accept the point.
		/// </summary>
		internal static bool Accepts(Transform t, Vector2 screenPoint, Camera eventCamera) {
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
