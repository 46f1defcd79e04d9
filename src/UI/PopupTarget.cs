/*
 * Shows a hover popup after the pointer has rested on the object for Delay seconds of unscaled
 * time, or on the next LateUpdate after Trigger is called. The pending request is held in _trigger
 * and resolved in LateUpdate, which builds the popup through PopupFactory and gives it the parent
 * Frame's UI layer. Leaving with the pointer, disabling, destroying, or a mouse release closes it;
 * a release does not cancel a pending external request.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace QuateRel.UI
{
	public class PopupTarget : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		private float _showAt;

		private TriggerType? _trigger;

		public float Delay { get; set; } = 0.5f;

		public Popup Popup { get; private set; }

		public Func<Popup> PopupFactory { private get; set; }

		public void OnPointerEnter(PointerEventData eventData)
		{
			_showAt = Time.unscaledTime + Delay;
			_trigger = TriggerType.Internal;
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			_trigger = null;
			ClosePopup();
		}

		public void Trigger()
		{
			_trigger = TriggerType.External;
		}

		protected void LateUpdate()
		{
			if (InputHelper.MouseUp && _trigger != TriggerType.External)
			{
				ClosePopup();
				_trigger = null;
				return;
			}

			if (_trigger == null)
			{
				return;
			}

			if (_trigger == TriggerType.External ||
				Time.unscaledTime >= _showAt)
			{
				if (Popup == null)
				{
					ShowPopup();
				}
				// The request is cleared once handled, so a hover opens at most one popup, which
				// stays until it is closed.
				_trigger = null;
			}
		}

		private void ClosePopup()
		{
			if (Popup != null)
			{
				Popup.Close();
				Popup = null;
			}
		}

		private void OnDestroy()
		{
			ClosePopup();
		}

		private void OnDisable()
		{
			_trigger = null;
			ClosePopup();
		}

		private void ShowPopup()
		{
			Popup = PopupFactory();
			if (Popup != null)
			{
				Frame parentFrame = GetComponentInParent<Frame>();
				if (parentFrame != null)
				{
					Popup.UILayer = parentFrame.UILayer;
				}
				Popup.Show();
			}
		}

		private enum TriggerType
		{
			External,
			Internal
		}
	}
}
