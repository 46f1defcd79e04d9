/*
 * Drives one console header button: an icon, an optional lowercase label and a bordered state,
 * with WithAction and WithColor returning the button so calls can be chained. Initialize must run
 * first, since every other method uses the parts it looks up; SetLocale later replaces the
 * fallback label when the locale has a string for the key.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class ConsoleWindowButton : MonoBehaviour
	{
		private Panel _borderPanel;

		private Button _button;

		/// <summary>
		/// The prefab's normal alpha, put back when the border is removed.
		/// </summary>
		private float _buttonAlpha;

		private Text _iconText;

		private string _localeKey;

		private Text _nameText;

		public void Initialize(FontIcon fontIcon, string localeKey, string fallbackText)
		{
			_localeKey = localeKey;
			_button = GetComponent<Button>();
			_buttonAlpha = _button.colors.normalColor.a;
			_nameText = base.transform.Find<Text>("Text");
			SetText(fallbackText);
			_iconText = base.transform.Find<Text>("Icon");
			_iconText.SetFontIcon(fontIcon);
			_borderPanel = base.transform.Find<Panel>("Border");
			SetBordered(false);
		}

		/// <summary>
		/// A bordered button shows its border panel and makes its normal background fully
		/// transparent.
		/// </summary>
		public void SetBordered(bool value)
		{
			_borderPanel.SetActive(value);
			ColorBlock colors = _button.colors;
			colors.normalColor = _button.colors.normalColor.WithAlpha(value ? 0f : _buttonAlpha);
			_button.colors = colors;
		}

		public void SetIcon(FontIcon fontIcon)
		{
			_iconText.SetFontIcon(fontIcon);
		}

		public void SetLocale(Locale locale)
		{
			if (locale == null)
			{
				throw new ArgumentNullException("locale");
			}
			// A null key means the label is not localized, as with the counter buttons, whose text
			// is set directly.
			if (_localeKey == null)
			{
				return;
			}
			DisplayString @string = locale.GetString(_localeKey);
			// A missing string leaves the current label unchanged.
			if (@string != null)
			{
				SetText(@string.ToString());
			}
		}

		public void SetText(string value)
		{
			// A null value hides the label.
			_nameText.text = value?.ToLower();
			_nameText.SetActive(value != null);
		}

		public ConsoleWindowButton WithAction(UnityAction action)
		{
			GetComponent<Button>().onClick.AddListener(action);
			return this;
		}

		public ConsoleWindowButton WithColor(Color color)
		{
			_iconText.color = color;
			return this;
		}
	}
}
