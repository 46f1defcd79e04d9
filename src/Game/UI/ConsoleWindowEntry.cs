/*
 * Renders one pooled row of the console list. Initialize runs once when the row is created, and
 * Assign runs every time the row is filled or recycled with another log entry. The row is tinted
 * by entry type, shows its tooltip text only while hovered or pressed, and copies the entry's
 * condition and stack trace to the clipboard when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class ConsoleWindowEntry : MonoBehaviour
	{
		private static readonly Color _errorColor = ColorHelper.FromHexString("ff8080");

		private static readonly Color _warningColor = ColorHelper.FromHexString("ffcc4c");

		private Graphic _buttonGraphic;

		private ConsoleLogEntry _logEntry;

		private Text _text;

		private Text _tooltipText;

		public void Assign(ConsoleLogEntry logEntry)
		{
			_logEntry = logEntry;
			SetText();
			// Activates the row, which a recycled or new prefab row may need.
			base.gameObject.SetActive(value: true);
		}

		public void Initialize()
		{
			_text = GetComponent<Text>();
			_tooltipText = base.transform.Find<Text>("IconTooltip");
			_tooltipText.SetActive(value: false);
			ButtonEx component = GetComponent<ButtonEx>();
			component.onClick.AddListener(OnClick);
			component.StateTransition += OnButtonStateTransition;
			_buttonGraphic = component.targetGraphic;
		}

		private Color GetColor()
		{
			Color result;
			switch (_logEntry.Type)
			{
			// Info and any other type stay white.
			default:
				result = Color.white;
				break;
			case ConsoleWindowEntryType.Warning:
				result = _warningColor;
				break;
			case ConsoleWindowEntryType.Error:
				result = _errorColor;
				break;
			}
			return result;
		}

		private void OnButtonStateTransition(ButtonEx.SelectionStateEx state, bool instant)
		{
			_tooltipText.SetActive(state == ButtonEx.SelectionStateEx.Highlighted || state == ButtonEx.SelectionStateEx.Pressed);
		}

		private void OnClick()
		{
			// Trim drops the trailing newline when the stack trace is empty, so "msg\n" is copied
			// as "msg".
			Helper.SetClipboard((_logEntry.Condition + "\n" + _logEntry.StackTrace).Trim());
		}

		private void SetText()
		{
			_text.text = _logEntry.ToString();
			// The text and the button graphic share one color.
			_text.color = (_buttonGraphic.color = GetColor());
		}
	}
}
