// Stand-in for the Unity engine: the input modules. Each frame the mouse's pointer data takes the UI under
// Input.mousePosition (entering and leaving it as Unity does), and a left or right press and release there go to the UI
// (Process); HeadlessPointer clicks directly.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour {
		/// <summary>Called by the EventSystem once a frame while this is its current module.</summary>
		internal virtual void Process() {
		}
	}

	public abstract class PointerInputModule : BaseInputModule {
		internal const int kMouseLeftId = -1;
		internal const int kMouseRightId = -2;

		[NonSerialized] private readonly Dictionary<int, PointerEventData> _pointerData = new Dictionary<int, PointerEventData>();

		/// <summary>The last event data of a pointer, or null when that pointer has none.</summary>
		protected PointerEventData GetLastPointerEventData(int id) {
			_pointerData.TryGetValue(id, out PointerEventData data);
			return data;
		}

		internal PointerEventData GetPointerData(int id) {
			return GetLastPointerEventData(id);
		}

		internal void SetPointerData(int id, PointerEventData data) {
			if (data == null) {
				_pointerData.Remove(id);
			} else {
				_pointerData[id] = data;
			}
		}

		/// <summary>
		/// The mouse (kMouseLeftId): the topmost UI raycast target under Input.mousePosition is what the pointer is
		/// over; a left (or right) press sends pointer down there, its release pointer up and, over the same click handler, a click.
		/// When that object changes, the objects left (from the old one up to the parent both share) get pointer exit
		/// and those entered (from the new one up to that parent) pointer enter.
		/// </summary>
		internal override void Process() {
			PointerEventData data = GetLastPointerEventData(kMouseLeftId);
			if (data == null) {
				data = new PointerEventData(EventSystem.current);
				SetPointerData(kMouseLeftId, data);
			}
			GameObject over = UI.GraphicRaycaster.RaycastTop(Input.mousePosition);
			data.button = PointerEventData.InputButton.Left;
			data.pointerCurrentRaycast = new RaycastResult { gameObject = over };
			if (data.pointerEnter != over) {
				Transform common = null;
				for (Transform t = over != null ? over.transform : null; t != null && common == null; t = t.parent) {
					if (data.pointerEnter != null && data.pointerEnter.transform.IsChildOf(t)) {
						common = t;
					}
				}
				for (Transform t = data.pointerEnter != null ? data.pointerEnter.transform : null; t != null && t != common; t = t.parent) {
					ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
				}
				data.pointerEnter = over;
				for (Transform t = over != null ? over.transform : null; t != null && t != common; t = t.parent) {
					ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
				}
			}
			data.scrollDelta = Input.mouseScrollDelta;
			ProcessPress(data, 0, over);
			// the right button is a pointer of its own over the same object
			PointerEventData right = GetLastPointerEventData(kMouseRightId);
			if (right == null) {
				right = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
				SetPointerData(kMouseRightId, right);
			}
			right.pointerCurrentRaycast = data.pointerCurrentRaycast;
			ProcessPress(right, 1, over);
		}

		private void ProcessPress(PointerEventData data, int button, GameObject over) {
			if (Input.GetMouseButtonDown(button)) {
				data.clickCount = 1;
				data.pointerPress = HeadlessPointer.Press(GetComponent<EventSystem>(), over, data);
			}
			if (Input.GetMouseButtonUp(button)) {
				HeadlessPointer.Release(data.pointerPress, ExecuteEvents.GetEventHandler<IPointerClickHandler>(over), data);
				data.pointerPress = null;
			}
		}

		internal bool IsPointerOver(int id) {
			PointerEventData data = GetLastPointerEventData(id);
			return data != null && data.pointerEnter != null;
		}
	}

	public class StandaloneInputModule : PointerInputModule {
	}
}
