// Stand-in for the Unity engine: EventTrigger and EventTriggerType (UnityEngine.EventSystems), a prefab's calls on the
// pointer events the input module sends (enter, exit, down, up, click).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems {
	public enum EventTriggerType {
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4
	}

	/// <summary>Calls the callback of each entry whose event id is the event it receives, in the order of its entries.</summary>
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> {
		}

		[Serializable]
		public class Entry {
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField]
		private List<Entry> m_Delegates = new List<Entry>();

		private void Execute(EventTriggerType id, BaseEventData eventData) {
			foreach (Entry entry in m_Delegates) {
				if (entry.eventID == id) {
					entry.callback.Invoke(eventData);
				}
			}
		}

		public void OnPointerEnter(PointerEventData eventData) {
			Execute(EventTriggerType.PointerEnter, eventData);
		}

		public void OnPointerExit(PointerEventData eventData) {
			Execute(EventTriggerType.PointerExit, eventData);
		}

		public void OnPointerDown(PointerEventData eventData) {
			Execute(EventTriggerType.PointerDown, eventData);
		}

		public void OnPointerUp(PointerEventData eventData) {
			Execute(EventTriggerType.PointerUp, eventData);
		}

		public void OnPointerClick(PointerEventData eventData) {
			Execute(EventTriggerType.PointerClick, eventData);
		}
	}
}
