/*
 * Drives game speed and the date display. Keyboard shortcuts, public handlers and critical
 * notifications all go through SetTimeScale, which writes the multiplier to the time manager and
 * refreshes the speed button. On every frame, Update reads the time manager again and redraws the
 * month progress fill, the date text and the pause overlay, changing each one only when its cached
 * value differs. Awake sets the static Current, so it holds the most recently awakened instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Localization;
using QuateRel.Notifications;
using QuateRel.UI;

namespace QuateRel.Game.UI.ModernUI
{
	public class TimeControls : MonoBehaviour
	{
		public Transform ContainerTransform;
		
		public Panel Fill;
		
		public Panel Fill2;
		
		public Button PauseButton;
		
		public Text PauseButtonText;
		
		public Transform PausedTextContainerTransform;
		
		public Transform PausedTransform;
		
		public Button SpeedButton;
		
		public Text Text;

		public TimeScaleButton TimeScaleButton;

		private int? _day;
		
		private bool? _paused;
		
		private long? _ticks;

		private TimeScale _timeScale;

		public static TimeControls Current { get; private set; }


		public void DecreaseTimeScale()
		{
			// At the slowest speed, decreasing pauses the game instead of going lower.
			switch (_timeScale)
			{
				case TimeScale.Cheetah:
					SetTimeScale(TimeScale.Llama, false);
					break;
				case TimeScale.Llama:
					SetTimeScale(TimeScale.Turtle, false);
					break;
				case TimeScale.Turtle:
					SetTimeScale(TimeScale.Turtle, true);
					break;
			}
		}
		
		public void IncreaseTimeScale()
		{
			// While paused, any increase resumes at the slowest speed, whatever scale is stored.
			// At the fastest speed it does nothing.
			if (LazyManager<TimeManager>.Current.Paused)
			{
				SetTimeScale(TimeScale.Turtle, false);
				return;
			}

			switch (_timeScale)
			{
				case TimeScale.Turtle:
					SetTimeScale(TimeScale.Llama, false);
					break;
				case TimeScale.Llama:
					SetTimeScale(TimeScale.Cheetah, false);
					break;
			}
		}
		
		public void SetTimeScale(TimeScale timeScale, bool paused = false)
		{
			// A change to the pause state alone leaves the speed button untouched, so its scale
			// animation plays only on real speed changes.
			var timeScaleChanged = _timeScale != timeScale;
			
			_timeScale = timeScale;

			LazyManager<TimeManager>.Current.TimeScale = ToFloat(_timeScale, paused);

			if (timeScaleChanged)
			{
				TimeScaleButton.Invalidate(_timeScale);
			}
		}

		public void TogglePause()
		{
			SetTimeScale(_timeScale, !LazyManager<TimeManager>.Current.Paused);
		}

		/// <summary>
		/// Cycles slow, medium, fast and back to slow, and always unpauses.
		/// </summary>
		public void ToggleTimeScale()
		{
			switch (_timeScale)
			{
				case TimeScale.Turtle:
					SetTimeScale(TimeScale.Llama, false);
					break;
				case TimeScale.Llama:
					SetTimeScale(TimeScale.Cheetah, false);
					break;
				case TimeScale.Cheetah:
					SetTimeScale(TimeScale.Turtle, false);
					break;
			}
		}

		protected void Awake()
		{
			Current = this;
			transform
				.Find<Text>("Container/Paused/TextContainer/Text")
				.text = S.Paused.ToUpper();
			
			AddTooltip(PausedTransform, S.TimeControlsUnpause, Manager<Settings>.Current.PauseKey);
			AddTooltip(PauseButton, S.TimeControlsPause, Manager<Settings>.Current.PauseKey);
			AddTooltip(SpeedButton, S.TimeControlsToggleSpeed, default(Hotkey));
			
			Invalidate();
			Manager<NotificationManager>.Current.NotificationPushed += OnNotificationPushed;
		}

		protected void Update()
		{
			// Shortcuts are ignored during a forced pause, but the display still refreshes.
			if (!LazyManager<TimeManager>.Current.ForcedPause)
			{
				ProcessInput();
			}
			Invalidate();
		}

		private static void AddTooltip(Component target, DisplayString text, Hotkey hotkey)
		{
			QuateRel.UI.Tooltip
				.For(target, () => ((string) text).FormatWithHotkeyString(hotkey))
				.LockAbove();
		}

		private bool GetKeyDown(Hotkey hotkey)
		{
			if (LazyManager<InputManager>.Current.GetKeyDown(hotkey))
			{
				Manager<SoundManager>.Current.PlayOnce(R.Audio.SilentClick);
				return true;
			}

			return false;
		}

		private void Invalidate()
		{
			var dateTime = LazyManager<TimeManager>.Current.DateTime;
			var ticks = dateTime.Ticks;
			
			// The nullable caches start as null, so the first call always draws everything.
			if (_ticks != ticks)
			{
				_ticks = ticks;
				// End is midnight at the start of the month's last day, so the fill reaches 1
				// then. In a 30-day month, midnight of day 16 gives 15/29, about 0.52, and Fill2
				// shows the remaining 0.48.
				var start = new DateTime(dateTime.Year, dateTime.Month, 1);
				var end = new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month));
				var fillAmount = Mathf.InverseLerp(start.Ticks, end.Ticks, dateTime.Ticks);
				Fill.FillAmount = fillAmount;
				Fill2.FillAmount = 1 - fillAmount;
			}
			
			var day = dateTime.Day;
			if (_day != day)
			{
				_day = day;
				Text.text = LazyManager<LocaleManager>.Current.Locale.FormatDate(dateTime).ToUpper();
			}

			var paused = LazyManager<TimeManager>.Current.Paused;
			if (_paused != paused)
			{
				_paused = paused;
				if (paused)
				{
					// Pausing dims the screen edges through a vignetting override, and setting it
					// back to null removes that override.
					CameraController.Current.VignettingIntensityOverride = 0.1f;
					PausedTransform.SetActive(true);
				}
				else
				{
					CameraController.Current.VignettingIntensityOverride = null;
					PausedTransform.SetActive(false);
				}
			}
		}

		private void OnNotificationPushed(Notification notification)
		{
			// Slows to the slowest speed only when all four conditions hold, so a paused game
			// stays paused and a game already at that speed is left alone.
			if (notification.Priority == NotificationPriority.Critical &&
			    Manager<Settings>.Current.SlowDownOnCriticalNotification &&
			    !LazyManager<TimeManager>.Current.Paused &&
			    _timeScale != TimeScale.Turtle)
			{
				SetTimeScale(TimeScale.Turtle);
			}
		}

		private void ProcessInput()
		{
			// Keys are checked in this order, and the first hit ends processing, so one frame
			// triggers at most one action.
			if (GetKeyDown(Manager<Settings>.Current.PauseKey))
			{
				TogglePause();
				return;
			}

			if (GetKeyDown(Manager<Settings>.Current.GameSpeedKey1))
			{
				SetTimeScale(TimeScale.Turtle);
				return;
			}

			if (GetKeyDown(Manager<Settings>.Current.GameSpeedKey2))
			{
				SetTimeScale(TimeScale.Llama);
				return;
			}

			if (GetKeyDown(Manager<Settings>.Current.GameSpeedKey3))
			{
				SetTimeScale(TimeScale.Cheetah);
				return;
			}

			if (GetKeyDown(Manager<Settings>.Current.IncreaseGameSpeedKey))
			{
				IncreaseTimeScale();
				return;
			}

			if (GetKeyDown(Manager<Settings>.Current.DecreaseGameSpeedKey))
			{
				DecreaseTimeScale();
				return;
			}
		}

		private float ToFloat(TimeScale timeScale, bool paused)
		{
			// Pause overrides the scale with zero. Otherwise the speeds map to 1, 4 and 8 times,
			// and any other value throws.
			if (paused)
			{
				return 0.0f;
			}
			switch (timeScale)
			{
				case TimeScale.Turtle:
					return 1;
				case TimeScale.Llama:
					return 4;
				case TimeScale.Cheetah:
					return 8;
				default:
					throw new ArgumentOutOfRangeException(nameof(timeScale));
			}
		}


		public enum TimeScale
		{
			Turtle,
			
			Llama,
			
			Cheetah
		}
	}
}
