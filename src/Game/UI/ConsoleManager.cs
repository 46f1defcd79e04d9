/*
 * Collects Unity log messages and manually added messages into bounded histories, one per category
 * plus one combined, and opens or closes the console window. OnInitialize subscribes to
 * Application.logMessageReceived and OnDeinitialize unsubscribes. Every entry is pushed into the
 * combined collection and into its category's collection, then announced through LogEntryAdded. An
 * exception while no window is open brings up a banner leading to the console. The collections are
 * static, so they are shared by every manager instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class ConsoleManager : Manager<ConsoleManager>
	{
		/// <summary>
		/// Keeps only the newest MaxEntries entries, while TotalCount counts every push; Clear
		/// empties the queue but leaves TotalCount unchanged.
		/// </summary>
		private class EntryCollection
		{
			private readonly Queue<ConsoleLogEntry> _queue = new Queue<ConsoleLogEntry>(MaxEntries);

			public int TotalCount { get; private set; }

			public IEnumerable<ConsoleLogEntry> AsEnumerable()
			{
				return _queue;
			}

			public void Clear()
			{
				_queue.Clear();
			}

			public void Push(ConsoleLogEntry entry)
			{
				TotalCount++;
				// With 100 entries queued, pushing a 101st dequeues the oldest first, so the queue
				// stays at 100.
				while (_queue.Count >= MaxEntries)
				{
					_queue.Dequeue();
				}
				_queue.Enqueue(entry);
			}
		}

		public const int MaxEntries = 100;

		private static readonly EntryCollection _allEntries = new EntryCollection();

		private static readonly LazyDictionary<ConsoleWindowEntryType, EntryCollection> _entries = new LazyDictionary<ConsoleWindowEntryType, EntryCollection>();

		private ConsoleBanner _banner;

		private ConsoleWindow _window;

		public bool ShowBannerOnError { get; set; } = true;

		public event Action<ConsoleLogEntry> LogEntryAdded;

		public void AddEntry(string message)
		{
			LogType logTypeFromMessage = GetLogTypeFromMessage(message);
			AddEntry(new ConsoleLogEntry(message, null, logTypeFromMessage));
		}

		public void AddEntry(ConsoleLogEntry entry)
		{
			_allEntries.Push(entry);
			_entries[entry.Type].Push(entry);
			this.LogEntryAdded?.Invoke(entry);
			// The banner appears only for LogType.Exception, not for Error or Assert, and never
			// while the console window is open.
			if (ShowBannerOnError && entry.LogType == LogType.Exception && _window == null)
			{
				ShowBanner();
			}
		}

		public void ClearEntries()
		{
			foreach (ConsoleWindowEntryType key in _entries.Keys)
			{
				_entries[key].Clear();
			}
			_allEntries.Clear();
		}

		public IEnumerable<ConsoleLogEntry> GetLogEntries(ConsoleWindowEntryType? type)
		{
			return GetEntryCollection(type).AsEnumerable();
		}

		public int GetTotalCount(ConsoleWindowEntryType? type)
		{
			return GetEntryCollection(type).TotalCount;
		}

		public void ShowConsole()
		{
			if (_window == null && UIManager.Current != null)
			{
				_window = Frame<ConsoleWindow>.Create();
				// Resetting _window on close lets ShowConsole and the toggle key open a new window
				// later.
				_window.Closed += delegate
				{
					_window = null;
				};
				_window.Show();
			}
		}

		protected override void OnDeinitialize()
		{
			base.OnDeinitialize();
			Application.logMessageReceived -= OnLogMessageReceived;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			Manager<AutoConfiguration>.Initialize();
			Application.logMessageReceived += OnLogMessageReceived;
		}

		protected override void OnUpdate()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				_window?.Close();
			}
			// The input-field focus check is turned off only around the console hotkey read and
			// turned back on right after, so other key reads keep it.
			LazyManager<InputManager>.Current.IgnoreInputFieldFocusedCheck = true;
			bool keyDown = LazyManager<InputManager>.Current.GetKeyDown((Hotkey)Manager<Settings>.Current.ToggleConsoleKey);
			LazyManager<InputManager>.Current.IgnoreInputFieldFocusedCheck = false;
			if (keyDown)
			{
				if (_window == null)
				{
					ShowConsole();
				}
				else
				{
					_window.Close();
				}
			}
		}

		private static LogType GetLogTypeFromMessage(string message)
		{
			// Manual messages get their type by keyword, ignoring case, and "error" is checked
			// first: "Warning: error in save" becomes Error.
			if (message.Contains("error", StringComparison.OrdinalIgnoreCase))
			{
				return LogType.Error;
			}
			if (message.Contains("warning", StringComparison.OrdinalIgnoreCase))
			{
				return LogType.Warning;
			}
			return LogType.Log;
		}

		private EntryCollection GetEntryCollection(ConsoleWindowEntryType? type)
		{
			// A null type selects the combined history.
			if (!type.HasValue)
			{
				return _allEntries;
			}
			return _entries[type.Value];
		}

		private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
		{
			AddEntry(new ConsoleLogEntry(condition, stackTrace, type));
		}

		private void ShowBanner()
		{
			if (_banner == null && UIManager.Current != null)
			{
				_banner = Frame<ConsoleBanner>.Create();
				_banner.Closed += delegate
				{
					_banner = null;
				};
				_banner.Show();
			}
		}
	}
}
