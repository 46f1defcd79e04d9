/*
 * Sits on a UI element, holds what that element's tooltip should show, and creates the Tooltip on
 * demand. Awake installs a PopupFactory that reads the title and text and places the popup at the
 * cursor, or at the element's top edge once locked. The factory then fills the popup through
 * UpdateTooltip. Property setters push their changes into the tooltip currently shown, if there is
 * one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class TooltipTarget : PopupTarget
	{
		private FontIcon? _icon;
		private bool _locked;
		/// <summary>
		/// Starts at 400; setting it to null makes UpdateTooltip apply 2048.
		/// </summary>
		private int? _maxTooltipWidth = 400;
		private int? _overridePriority;
		private string _text;
		private string _title;

		public Func<string> DynamicText { get; set; }
		public Func<string> DynamicTitle { get; set; }

		public FontIcon? Icon
		{
			get => _icon;
			set
			{
				if (_icon != value)
				{
					_icon = value;

					InvalidateTooltip();
				}
			}
		}

		public int? MaxTooltipWidth
		{
			get => _maxTooltipWidth;
			set
			{
				if (Helper.Set(ref _maxTooltipWidth, value)) InvalidateTooltip();
			}
		}

		/// <summary>
		/// The offset is multiplied by UIManager.Current.Scale. At scale 1, a mouse at (500, 300)
		/// gives a show point of (490, 284).
		/// </summary>
		public Vector2 Offset { get; set; } = new Vector2(-10, -16);
		public Vector2 Pivot { get; set; } = new Vector2(0, 1f);

		public int? OverridePriority
		{
			get => _overridePriority;
			set
			{
				if (Helper.Set(ref _overridePriority, value)) InvalidateTooltip();
			}
		}

		public string Text
		{
			get => _text;
			set
			{
				if (_text != value)
				{
					_text = value;

					InvalidateTooltip();
				}
			}
		}

		public string Title
		{
			get => _title;
			set
			{
				if (_title != value)
				{
					_title = value;

					InvalidateTooltip();
				}
			}
		}

		public void InvalidateTooltip()
		{
			// If Popup is null or not a Tooltip, UpdateTooltip returns at once and the new values
			// appear the next time the factory runs.
			var tooltip = Popup as Tooltip;
			UpdateTooltip(tooltip, GetTitle(), GetText());
		}

		public void LockAbove(float offset = 0f)
		{
			Offset = new Vector2(0, offset);
			// A bottom-centre pivot makes the tooltip extend upward from the show point.
			Pivot = new Vector2(0.5f, 0);

			_locked = true;
		}

		public void LockBelow(float offset = 0f)
		{
			Offset = new Vector2(0, offset);
			// A top-centre pivot makes the tooltip extend downward from the show point.
			Pivot = new Vector2(0.5f, 1f);

			_locked = true;
		}

		public void Set(FontIcon? icon, string title, Func<string> dynamicText, float? delay = null)
		{
			DynamicText = dynamicText;
			SetInternal(icon, title, delay);
		}

		/// <summary>
		/// GetText prefers DynamicText, so a delegate set earlier still overrides this text.
		/// </summary>
		public void Set(FontIcon? icon, string title, string text, float? delay = null)
		{
			Text = text;
			SetInternal(icon, title, delay);
		}

		private void Awake()
		{
			PopupFactory = () =>
			{
				var title = GetTitle();
				var text = GetText();
				// With neither a title nor a text, the factory returns null and no tooltip is
				// created.
				if (text == null && title == null) return null;

				var point = GetTooltipShowPosition();
				var tooltip = UIManager.Current.CreateFrame<Tooltip>(point, Pivot);
				if (_locked)
				{
					var layoutGroup = tooltip.GetComponent<HorizontalOrVerticalLayoutGroup>();
					layoutGroup.childAlignment = TextAnchor.MiddleCenter;
				}

				UpdateTooltip(tooltip, title, text);
				return tooltip;
			};
		}

		private string GetText()
		{
			// A delegate that returns null falls back to the stored Text.
			return DynamicText?.Invoke() ?? Text;
		}

		private string GetTitle()
		{
			return DynamicTitle?.Invoke() ?? Title;
		}

		private Vector2 GetTooltipShowPosition()
		{
			Vector3 position;
			if (_locked)
			{
				var rectTransform = (RectTransform) transform;
				position = UIManager.Current.RectTransformCornerToScreenPoint(rectTransform, RectTransformCorner.TopLeft);
				// Moves the point from the top-left corner to the centre of the top edge: a
				// 100-wide element at scale 2 shifts it 100 screen pixels.
				position.x += rectTransform.rect.width / 2 * UIManager.Current.Scale;
			}
			else
			{
				position = Input.mousePosition;
			}

			return (Vector2) position + Offset * UIManager.Current.Scale;
		}

		private void SetInternal(FontIcon? icon, string title, float? delay)
		{
			Icon = icon;
			Title = title;

			// A null delay leaves the current Delay unchanged.
			if (delay != null) Delay = delay.Value;
		}

		private void UpdateTooltip(Tooltip tooltip, string title, string text)
		{
			if (tooltip == null) return;

			tooltip.Icon = Icon;
			tooltip.Title = title;
			tooltip.Text = text;
			// Without overrides, the tooltip gets priority 2000 and width cap 2048.
			tooltip.Priority = OverridePriority ?? 2000;
			tooltip.MaxWidth = MaxTooltipWidth ?? 2048;
		}
	}
}
