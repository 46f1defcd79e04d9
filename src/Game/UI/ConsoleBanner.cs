/*
 * Shows a high-priority clickable banner announcing an error. On each show it builds uppercase
 * text from the current locale, and a click opens the console and closes the banner.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class ConsoleBanner : Frame
	{
		private Button _button;

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			base.Priority = 900000;
			_button = UnityEngine.Object.Instantiate(R.Game.UI.ConsoleWindow.ConsoleBanner, this.transform).GetComponent<Button>();
			_button.onClick.AddListener(OnClicked);
		}

		protected override void OnShow()
		{
			base.OnShow();
			Locale locale = LocaleManager.FindCurrentLocale();
			// Each part falls back to its built-in text when there is no current locale or the key
			// is missing, and the first part is made bold.
			_button.transform.Find<Text>("Text").text = (StringHelper.Boldify(GetString("base/console_error_occured", "Error occured")) + " - " + GetString("base/console_click_to_open", "Click to open console")).ToUpper();

			string GetString(string key, string fallbackValue)
			{
				DisplayString value = locale?.GetString(key);
				if (value == null)
				{
					return fallbackValue;
				}
				return (string)value;
			}
		}

		private void OnClicked()
		{
			Manager<ConsoleManager>.Current.ShowConsole();
			Close();
		}
	}
}
