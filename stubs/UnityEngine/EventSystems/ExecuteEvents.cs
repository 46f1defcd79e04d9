// Stand-in for the Unity engine: ExecuteEvents, which sends an event to the handlers on a GameObject or its parents.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	public static class ExecuteEvents {
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } =
			(handler, eventData) => handler.OnPointerClick((PointerEventData)eventData);

		internal static EventFunction<IPointerDownHandler> pointerDownHandler { get; } =
			(handler, eventData) => handler.OnPointerDown((PointerEventData)eventData);

		internal static EventFunction<IPointerUpHandler> pointerUpHandler { get; } =
			(handler, eventData) => handler.OnPointerUp((PointerEventData)eventData);

		internal static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } =
			(handler, eventData) => handler.OnPointerEnter((PointerEventData)eventData);

		internal static EventFunction<IPointerExitHandler> pointerExitHandler { get; } =
			(handler, eventData) => handler.OnPointerExit((PointerEventData)eventData);

		/// <summary>
		/// Calls the functor on every component of the target that implements T and is enabled on an
		/// active object. Returns whether any did.
		/// </summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
			where T : IEventSystemHandler {
			List<T> handlers = GetHandlers<T>(target);
			foreach (T handler in handlers) {
				// As in the engine, a handler that throws is logged and the event goes on.
				try {
					functor(handler, eventData);
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		/// <summary>Executes on the first object from root upwards that handles T; returns it, or null.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction)
			where T : IEventSystemHandler {
			for (Transform t = root != null ? root.transform : null; t != null; t = t.parent) {
				if (Execute(t.gameObject, eventData, callbackFunction)) {
					return t.gameObject;
				}
			}
			return null;
		}

		/// <summary>The first object from root upwards that would handle T, or null.</summary>
		public static GameObject GetEventHandler<T>(GameObject root)
			where T : IEventSystemHandler {
			for (Transform t = root != null ? root.transform : null; t != null; t = t.parent) {
				if (GetHandlers<T>(t.gameObject).Count > 0) {
					return t.gameObject;
				}
			}
			return null;
		}

		private static List<T> GetHandlers<T>(GameObject target)
			where T : IEventSystemHandler {
			List<T> handlers = new List<T>();
			if (target == null || !target.activeInHierarchy) {
				return handlers;
			}
			foreach (Component component in target.GetComponents<Component>()) {
				if (!(component is T handler)) {
					continue;
				}
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.enabled) {
					continue;
				}
				handlers.Add(handler);
			}
			return handlers;
		}
	}
}
