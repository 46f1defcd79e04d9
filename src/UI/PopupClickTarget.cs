/*
 * Base component that opens a popup of type T when clicked. Subclasses choose the popup's position
 * and pivot, and decide which clicks count. A click is ignored while a Button on the same object
 * is not interactable, unless IgnoreButtonInteractableState is set. Setup must supply a setup
 * action first, or Trigger does nothing. The created popup takes the UI layer of the nearest
 * parent Frame, and it is closed when this component is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

namespace QuateRel.UI
{
	[DisallowMultipleComponent]
	public abstract class PopupClickTarget<T> : MonoBehaviour, IPointerClickHandler where T : Popup
	{
		private Button _button;

		private T _popup;

		private Action<T> _setupAction;

		public bool IgnoreButtonInteractableState { get; set; }

		public bool PropagateClickEvent { get; set; }

		public void Awake()
		{
			_button = GetComponent<Button>();
		}

		public void OnDisable()
		{
			_popup?.Close();
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			HandlePointerClick(eventData);

			if (PropagateClickEvent)
			{
				// Re-sends the same click up from the parent so an enclosing click handler also
				// receives it; this needs the object to have a parent transform.
				ExecuteEvents.ExecuteHierarchy(
					transform.parent.gameObject, eventData, ExecuteEvents.pointerClickHandler);
			}
		}

		public void Setup(Action<T> setupAction)
		{
			_setupAction = setupAction;
		}

		public void Trigger()
		{
			Trigger(GetShowPosition());
		}

		public void Trigger(Vector2 position)
		{
			if (_setupAction == null)
			{
				return;
			}

			_popup = UIManager.Current.CreateFrame<T>(position, GetPivot());

			Frame parentFrame = GetComponentInParent<Frame>();
			if (parentFrame != null)
			{
				_popup.UILayer = parentFrame.UILayer;
			}

			_setupAction(_popup);
			_popup.Show();
		}

		private void HandlePointerClick(PointerEventData eventData)
		{
			if (!IgnoreButtonInteractableState &&
				_button != null &&
				!_button.IsInteractable())
			{
				return;
			}

			if (ShouldShow(eventData))
			{
				Trigger(GetShowPosition());
			}
		}

		protected abstract Vector2 GetPivot();

		protected abstract Vector3 GetShowPosition();

		protected abstract bool ShouldShow(PointerEventData eventData);
	}
}
