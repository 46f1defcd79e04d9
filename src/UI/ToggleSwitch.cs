/*
 * Binds a switch graphic to a boolean held elsewhere through a getter and setter. Every frame it
 * reads the value and pushes the on state and color into the graphic. On enable, and on setup
 * while active, it also has the graphic apply the change instantly. A left click flips the value
 * through the setter, but only if a Selectable on the same object exists and is interactable.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
	public class ToggleSwitch : MonoBehaviour, IPointerClickHandler
	{
		private Func<bool, Color> _colorGetter;

		private Func<bool> _getter;

		private ToggleSwitchGraphic _graphic;

		private Action<bool> _setter;

		public static ToggleSwitch For(
			ToggleSwitchGraphic target, Func<bool> getter, Action<bool> setter, Func<bool, Color> colorGetter = null)
		{
			if (target == null)
			{
				throw new ArgumentNullException(nameof(target));
			}

			if (getter == null)
			{
				throw new ArgumentNullException(nameof(getter));
			}

			if (setter == null)
			{
				throw new ArgumentNullException(nameof(setter));
			}

			// An existing component is reused, so calling For again rebinds it.
			ToggleSwitch v = target.gameObject.GetOrAddComponent<ToggleSwitch>();
			v._getter = getter;
			v._setter = setter;
			v._graphic = target;
			v._colorGetter = colorGetter;

			if (v.isActiveAndEnabled)
			{
				v.Invalidate(true);
			}
			return v;
		}

		public void OnEnable()
		{
			if (_graphic == null)
			{
				return;
			}
			Invalidate(true);
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			if (TryGetComponent(out Selectable selectable) &&
				selectable.interactable)
			{
				bool current = _getter();
				_setter(!current);
			}
		}

		public void Update()
		{
			Invalidate(false);
		}

		private Color GetDefaultColor(bool isOn)
		{
			return isOn ? UIColors.Solid.Switch.On : UIColors.Solid.Switch.Off;
		}

		private void Invalidate(bool instant)
		{
			bool value = _getter();
			_graphic.IsOn = value;
			// The caller's color function wins when given; otherwise the theme's on and off switch
			// colors are used.
			_graphic.color = _colorGetter?.Invoke(value) ?? GetDefaultColor(value);

			if (instant)
			{
				_graphic.InvalidateInstant();
			}
		}
	}
}
