/*
 * Shows the game's log console as a frame whose bottom edge sits _bottomOffset screen pixels above
 * the screen bottom, so an offset of 0 fills the screen height. InitializeFrame subscribes to
 * ConsoleManager.LogEntryAdded, builds the header buttons and measures the minimum height; it must
 * run before OnShow, which uses those buttons and fields. New log entries go into _buffer, and
 * TryFlush moves them into a pool of up to 100 row objects at most once per FlushCooldown of
 * unscaled time, recycling the oldest row when full. Filter buttons rebuild the rows from
 * ConsoleManager, and LateUpdate applies the clamped size every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class ConsoleWindow : Frame
	{
		/// <summary>
		/// Minimum unscaled seconds between two flushes of _buffer, so a burst of log entries
		/// becomes one batch of rows.
		/// </summary>
		private const float FlushCooldown = 0.2f;

		private const int MaxEntries = 100;

		/// <summary>
		/// Static, so every ConsoleWindow instance shares it and a reopened console keeps its size;
		/// null until InitializeBottomOffset first sets it to half the screen height.
		/// </summary>
		private static float? _bottomOffset;

		/// <summary>
		/// Entries received since the last flush, still unfiltered; the type filter is applied only
		/// when TryFlush moves them into rows.
		/// </summary>
		private readonly List<ConsoleLogEntry> _buffer = new List<ConsoleLogEntry>();

		private readonly List<ConsoleWindowButton> _buttons = new List<ConsoleWindowButton>();

		private readonly FontIcon _checkboxOffIcon = FontIcon.FaSolid("\uF0C8");

		private readonly FontIcon _checkboxOnIcon = FontIcon.FaSolid("\uF14A");

		private readonly FontIcon _compressIcon = FontIcon.FaSolid("\uF066");

		/// <summary>
		/// Pooled rows in creation order; GetPooledEntry stops adding at 100 and recycles rows from
		/// then on.
		/// </summary>
		private readonly List<ConsoleWindowEntry> _entries = new List<ConsoleWindowEntry>();

		private readonly FontIcon _expandIcon = FontIcon.FaSolid("\uF065");

		private ConsoleWindowButton _bannerButton;

		private ConsoleWindowButton _closeButton;

		private ScrollRect _entriesView;

		private ConsoleWindowButton _errorsButton;

		/// <summary>
		/// Null lists every type; otherwise only this type is listed and the other two counter
		/// buttons are drawn bordered.
		/// </summary>
		private ConsoleWindowEntryType? _filterByType;

		private ConsoleWindowButton _fullscreenButton;

		private ConsoleWindowButton _infoButton;

		private InputField _inputField;

		/// <summary>
		/// Reset to 0 by ClearEntries so the first flush after a clear is not held back by the
		/// cooldown.
		/// </summary>
		private float _lastFlushTime;

		private Locale _locale;

		/// <summary>
		/// Smallest window height in UI units; it is multiplied by UIManager.Scale before it bounds
		/// _bottomOffset.
		/// </summary>
		private float _minTopOffset;

		private WindowResizer _resizer;

		private Text _skippedEntry;

		private Text _toggleTooltipText;

		private ConsoleWindowButton _warningsButton;

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			Priority = 900000;
			BreakBatch = BatchBreakBehavior.BreakBefore;
			// OnClose removes this handler again.
			Manager<ConsoleManager>.Current.LogEntryAdded += OnLogEntryAdded;
			// The lookups below use paths relative to this instantiated content, so they depend on
			// the prefab's hierarchy.
			Transform transform = Instantiate(R.Game.UI.ConsoleWindow.ConsoleWindowContent, base.transform).transform;
			InitializeButtonGroups(transform);
			_inputField = transform.Find<InputField>("Footer/InputField");
			_inputField.onSubmit.AddListener(OnInputSubmitted);
			_toggleTooltipText = transform.Find<Text>("Footer/ToogleTooltipText");
			_skippedEntry = transform.Find<Text>("Body/Viewport/Content/SkippedEntry");
			_entriesView = transform.Find<ScrollRect>("Body");
			_resizer = transform.Find<WindowResizer>("Footer/WindowResizer");
			_resizer.Resize += OnWindowResized;
			_resizer.RestoreSize += OnWindowRestoredSize;
			_resizer.ResizeCompleted += OnWindowResizeCompleted;
			// Runs last because it needs the Header and Footer sizes and may clamp an offset left
			// by an earlier window.
			InitializeBottomOffset(transform);
		}

		protected internal override void OnClose()
		{
			Manager<ConsoleManager>.Current.LogEntryAdded -= OnLogEntryAdded;
			base.OnClose();
		}

		protected override void OnShow()
		{
			base.OnShow();
			// Rows are rebuilt from ConsoleManager on every show, and texts are reloaded in case
			// the current locale changed.
			FillEntries();
			InitializeTexts();
			InvalidateCounters();
			InvalidateCounterIcons();
			_inputField.text = null;
			_inputField.ActivateInputField();
		}

		private ConsoleWindowButton AddButton(Transform parent, FontIcon fontIcon, string localeKey = null, string fallbackValue = null)
		{
			ConsoleWindowButton consoleWindowButton = Instantiate(R.Game.UI.ConsoleWindow.ConsoleWindowButton, parent);
			consoleWindowButton.Initialize(fontIcon, localeKey, fallbackValue);
			_buttons.Add(consoleWindowButton);
			return consoleWindowButton;
		}

		private void AddEntry(ConsoleLogEntry logEntry)
		{
			// Rows are not created here; TryFlush adds them once the cooldown allows, and
			// LateUpdate flushes any that are left.
			_buffer.Add(logEntry);
			TryFlush();
		}

		private void AddEntryImmediate(ConsoleLogEntry logEntry)
		{
			GetPooledEntry().Assign(logEntry);
		}

		private void ClampBottomOffset()
		{
			_bottomOffset = GetClampedBottomOffset();
		}

		private IEnumerator ClearAndActivateInputFieldNextFrame()
		{
			yield return null;
			_inputField.text = null;
			_inputField.ActivateInputField();
		}

		private void ClearEntries()
		{
			foreach (ConsoleWindowEntry entry in _entries)
			{
				// Rows are destroyed rather than hidden, so the pool starts empty again.
				entry.DestroyGameObject(true);
			}
			_entries.Clear();
			_buffer.Clear();
			_lastFlushTime = 0f;
		}

		private void ClearLogs()
		{
			// Also clears ConsoleManager's stored entries; otherwise the next FillEntries would
			// bring them back.
			ClearEntries();
			Manager<ConsoleManager>.Current.ClearEntries();
		}

		/// <summary>
		/// Loads the stored entries matching the filter straight into rows, bypassing the buffer
		/// and the cooldown. With more than 100 matches, only the last 100 stay visible because
		/// rows are recycled.
		/// </summary>
		private void FillEntries()
		{
			ClearEntries();
			foreach (ConsoleLogEntry logEntry in Manager<ConsoleManager>.Current.GetLogEntries(_filterByType))
			{
				AddEntryImmediate(logEntry);
			}
			InvalidateCounters();
			InvalidateCounterIcons();
		}

		private FontIcon GetBannerCheckboxIcon()
		{
			if (!Manager<ConsoleManager>.Current.ShowBannerOnError)
			{
				return _checkboxOffIcon;
			}
			return _checkboxOnIcon;
		}

		/// <summary>
		/// _bottomOffset must have a value. Example: screen height 1080, _minTopOffset 120 and
		/// scale 1.5 give an upper bound of 1080 - 180 = 900, so the window stays at least 180
		/// pixels tall.
		/// </summary>
		private float GetClampedBottomOffset()
		{
			return Mathf.Clamp(_bottomOffset.Value, 0f, Screen.height - _minTopOffset * UIManager.Scale);
		}

		private FontIcon GetFullscreenIcon()
		{
			// A zero (or null) offset means full height, so the button offers the compress icon;
			// any positive offset offers expand.
			if (!(_bottomOffset > 0f))
			{
				return _compressIcon;
			}
			return _expandIcon;
		}

		private ConsoleWindowEntry GetPooledEntry()
		{
			ConsoleWindowEntry consoleWindowEntry;
			// The pool grows until it holds 100 rows.
			if (_entries.Count < 100)
			{
				consoleWindowEntry = Instantiate(R.Game.UI.ConsoleWindow.ConsoleWindowEntry, _entriesView.content);
				consoleWindowEntry.Initialize();
				_entries.Add(consoleWindowEntry);
			}
			else
			{
				// When the pool is full, the child at index 1 is reused and moved last, which
				// makes it the newest row while the first child of the content stays in place.
				consoleWindowEntry = _entriesView.content.GetChild(1).GetComponent<ConsoleWindowEntry>();
				consoleWindowEntry.transform.SetAsLastSibling();
			}
			return consoleWindowEntry;
		}

		private string GetString(string key, string fallbackValue)
		{
			// Returns the fallback when no locale was found or the key has no string.
			DisplayString displayString = _locale?.GetString(key);
			if (displayString == null)
			{
				return fallbackValue;
			}
			return (string)displayString;
		}

		private void InitializeBottomOffset(Transform content)
		{
			VerticalLayoutGroup verticalLayoutGroup = content.Find<VerticalLayoutGroup>("Body/Viewport/Content");
			float y = content.Find<RectTransform>("Header").sizeDelta.y;
			float y2 = content.Find<RectTransform>("Footer").sizeDelta.y;
			// Example: header 40, footer 30, padding 4 + 4 and entry minimum 20 give a minimum
			// height of 98.
			float num = verticalLayoutGroup.padding.top + verticalLayoutGroup.padding.bottom + R.Game.UI.ConsoleWindow.ConsoleWindowEntry.GetComponent<LayoutElement>().minHeight;
			_minTopOffset = y + y2 + num;
			// The first window uses half the screen; later ones keep the shared offset, clamped to
			// the current screen height.
			if (!_bottomOffset.HasValue)
			{
				SetDefaultSize();
			}
			else
			{
				ClampBottomOffset();
			}
		}

		private void InitializeButtonGroups(Transform content)
		{
			RectTransform rectTransform = content.Find<RectTransform>("Header/LeftGroup");
			RectTransform rectTransform2 = content.Find<RectTransform>("Header/CenterGroup");
			RectTransform rectTransform3 = content.Find<RectTransform>("Header/RightGroup");
			AddButton(rectTransform, FontIcon.FaSolid("\uF2ED"), "base/console_clear", "Clear").WithAction(ClearLogs);
			// The reveal button exists only where FileUtils supports revealing files.
			if (FileUtils.IsRevealSupported)
			{
				AddButton(rectTransform, FontIcon.FaSolid("\uF002"), "base/console_reveal_log_in_explorer", "Reveal log in explorer").WithAction(RevealLog);
			}
			_bannerButton = AddButton(rectTransform, GetBannerCheckboxIcon(), "base/console_show_banner_on_error", "Show banner on error").WithAction(ToggleShowBannerOnError);
			// The three counter buttons get no label here; InvalidateCounters sets their text to
			// per-type totals.
			_infoButton = AddButton(rectTransform2, FontIcon.FaSolid("\uF05A")).WithAction(delegate
			{
				ToggleFilterEntries(ConsoleWindowEntryType.Info);
			});
			_warningsButton = AddButton(rectTransform2, FontIcon.FaSolid("\uF071")).WithColor(ColorHelper.FromHexString("ffb800")).WithAction(delegate
			{
				ToggleFilterEntries(ConsoleWindowEntryType.Warning);
			});
			_errorsButton = AddButton(rectTransform2, FontIcon.FaSolid("\uF188")).WithColor(ColorHelper.FromHexString("ff0000")).WithAction(delegate
			{
				ToggleFilterEntries(ConsoleWindowEntryType.Error);
			});
			// Chooses the label by whether a back navigation is possible; either way the click
			// calls Helper.GoBack.
			bool flag = Helper.CanGoBack();
			string localeKey = (flag ? "base/main_menu" : "base/exit");
			string fallbackValue = (flag ? "Main menu" : "Exit");
			AddButton(rectTransform3, FontIcon.FaSolid("\uF70C"), localeKey, fallbackValue).WithAction(Helper.GoBack);
			_fullscreenButton = AddButton(rectTransform3, GetFullscreenIcon()).WithAction(ToggleFullscreen);
			_closeButton = AddButton(rectTransform3, FontIcon.FaSolid("\uF106")).WithAction(Close);
		}

		private void InitializeTexts()
		{
			_locale = LocaleManager.FindCurrentLocale();
			// The configured toggle key's name is passed through StringHelper.Boldify and inserted
			// at {0}.
			string text = string.Format(GetString("base/console_press_to_toggle", "{0} to toggle console"), StringHelper.Boldify(Manager<Settings>.Current.ToggleConsoleKey.ToString()));
			_toggleTooltipText.text = text;
			// The tooltip's priority is set one above the console frame's Priority.
			Tooltip.For(_closeButton, text).OverridePriority = Priority + 1;
			// Without a locale, the buttons keep the fallback labels given to AddButton.
			if (_locale == null)
			{
				return;
			}
			foreach (ConsoleWindowButton button in _buttons)
			{
				button.SetLocale(_locale);
			}
		}

		private void InvalidateCounterIcons()
		{
			// Example: with filter Warning, the info and error buttons are bordered and warnings
			// stays plain; with no filter, none is bordered.
			_infoButton.SetBordered(_filterByType.HasValue && _filterByType != ConsoleWindowEntryType.Info);
			_warningsButton.SetBordered(_filterByType.HasValue && _filterByType != ConsoleWindowEntryType.Warning);
			_errorsButton.SetBordered(_filterByType.HasValue && _filterByType != ConsoleWindowEntryType.Error);
		}

		private void InvalidateCounters()
		{
			// Example: 130 entries matching the filter gives 30, so "--- 30 entries skipped ---"
			// is shown above the rows.
			int num = Manager<ConsoleManager>.Current.GetTotalCount(_filterByType) - 100;
			if (num > 0)
			{
				_skippedEntry.text = "--- " + StringHelper.Format(GetString("base/console_skipped", "{0} entries skipped"), num) + " ---";
				_skippedEntry.SetActive(true);
			}
			else
			{
				_skippedEntry.SetActive(false);
			}
			// The counters always show per-type totals, whatever filter is set.
			_infoButton.SetText(Manager<ConsoleManager>.Current.GetTotalCount(ConsoleWindowEntryType.Info).ToString());
			_warningsButton.SetText(Manager<ConsoleManager>.Current.GetTotalCount(ConsoleWindowEntryType.Warning).ToString());
			_errorsButton.SetText(Manager<ConsoleManager>.Current.GetTotalCount(ConsoleWindowEntryType.Error).ToString());
		}

		private void InvalidateSize()
		{
			_fullscreenButton.SetIcon(GetFullscreenIcon());
			// offsetMin is in UI units, hence the division by scale; clamping here keeps an
			// unclamped offset within bounds during a drag.
			base.RectTransform.offsetMin = new Vector2(0f, GetClampedBottomOffset() / UIManager.Scale);
		}

		private void LateUpdate()
		{
			TryFlush();
			InvalidateSize();
		}

		private void OnInputSubmitted(string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				Manager<ConsoleManager>.Current.AddEntry(value);
				// A zero normalized position scrolls the list to its bottom, where the newest rows
				// are.
				_entriesView.normalizedPosition = Vector2.zero;
			}
			// The input field is cleared and refocused one frame later, whether or not anything
			// was submitted.
			StartCoroutine(ClearAndActivateInputFieldNextFrame());
		}

		private void OnLogEntryAdded(ConsoleLogEntry logEntry)
		{
			AddEntry(logEntry);
			// Counters update at once, even though the row itself waits for the next flush.
			InvalidateCounters();
		}

		private void OnWindowResizeCompleted()
		{
			ClampBottomOffset();
		}

		private void OnWindowResized(float delta)
		{
			// Resize deltas pile up unclamped; OnWindowResizeCompleted clamps the stored value
			// once the drag ends.
			_bottomOffset = _bottomOffset + delta;
		}

		private void OnWindowRestoredSize()
		{
			SetDefaultSize();
		}

		private void RevealLog()
		{
			FileUtils.Reveal(Application.consoleLogPath);
		}

		private void SetDefaultSize()
		{
			// Integer division, so a height of 1081 gives 540.
			_bottomOffset = Screen.height / 2;
		}

		private void ToggleFilterEntries(ConsoleWindowEntryType type)
		{
			// Clicking the button of the type already filtered clears the filter.
			_filterByType = ((_filterByType == type) ? (null) : new ConsoleWindowEntryType?(type));
			FillEntries();
		}

		private void ToggleFullscreen()
		{
			// Switches between full height (0) and the default half-screen size.
			if (_bottomOffset > 0f)
			{
				_bottomOffset = 0f;
			}
			else
			{
				SetDefaultSize();
			}
		}

		private void ToggleShowBannerOnError()
		{
			Manager<ConsoleManager>.Current.ShowBannerOnError = !Manager<ConsoleManager>.Current.ShowBannerOnError;
			_bannerButton.SetIcon(GetBannerCheckboxIcon());
		}

		private void TryFlush()
		{
			// Example: last flush at 10.0, so a call at 10.15 does nothing and one at 10.2
			// flushes.
			if (!(Time.unscaledTime - _lastFlushTime < FlushCooldown) && _buffer.Count != 0)
			{
				foreach (ConsoleLogEntry item in _buffer)
				{
					// Entries that don't match the filter are dropped from the buffer but stay in
					// ConsoleManager, so FillEntries shows them once the filter changes.
					if (!_filterByType.HasValue || item.Type == _filterByType)
					{
						AddEntryImmediate(item);
					}
				}
				_buffer.Clear();
				_lastFlushTime = Time.unscaledTime;
			}
		}
	}
}
