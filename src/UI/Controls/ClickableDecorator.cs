using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Audio;

namespace QuateRel.UI.Controls
{
	/// <summary>
	/// Marks a UI element as clickable: the pointer cursor shows over it and a left click plays
	/// the click sound and raises OnClick. A Selectable on the same object that is not
	/// interactable turns both off.
	/// </summary>
	[DisallowMultipleComponent]
	public class ClickableDecorator : CursorSetterBase, IPointerClickHandler
	{
		private Selectable _selectable;

		public event Action<PointerEventData> OnClick;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsInteractable())
			{
				return;
			}
			Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);
			OnClick?.Invoke(eventData);
		}

		protected override CursorInfo GetCursor()
		{
			return IsInteractable() ? Cursors.Pointer : Cursors.Default;
		}

		/// <summary>
		/// The Selectable is looked up on use, because callers often add the decorator before the
		/// button it decorates.
		/// </summary>
		private bool IsInteractable()
		{
			if (_selectable == null)
			{
				_selectable = GetComponent<Selectable>();
			}
			return _selectable == null || _selectable.IsInteractable();
		}
	}
}
