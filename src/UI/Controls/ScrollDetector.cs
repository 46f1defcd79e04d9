/*
 * Forwards scroll events on this object to Scrolled subscribers, and does nothing when none are
 * attached.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace QuateRel.UI.Controls
{
	public class ScrollDetector : MonoBehaviour, IScrollHandler
	{
		public event Action<PointerEventData> Scrolled;
		void IScrollHandler.OnScroll(PointerEventData eventData)
		{
			Scrolled?.Invoke(eventData);
		}
	}
}
