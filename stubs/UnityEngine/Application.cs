// Stand-in for the Unity engine: Application (paths, platform facts, quitting, log events).
using System;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum StackTraceLogType {
		None = 0,
		ScriptOnly = 1,
		Full = 2
	}

	public static class Application {
		static readonly System.Collections.Generic.Dictionary<LogType, StackTraceLogType> s_StackTraceTypes = new System.Collections.Generic.Dictionary<LogType, StackTraceLogType>();

		public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType) { s_StackTraceTypes[logType] = stackTraceType; }
		internal static StackTraceLogType GetStackTraceLogType(LogType logType) {
			StackTraceLogType t;
			return s_StackTraceTypes.TryGetValue(logType, out t) ? t : StackTraceLogType.ScriptOnly;
		}

		// The user's language, from the current culture's neutral name ("German" for de-AT).
		public static SystemLanguage systemLanguage {
			get {
				var culture = System.Globalization.CultureInfo.CurrentUICulture;
				string iso = culture.TwoLetterISOLanguageName;
				if (iso == "zh")
					return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW", StringComparison.Ordinal) || culture.Name.EndsWith("HK", StringComparison.Ordinal)
						? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				if (iso == "nb" || iso == "nn") return SystemLanguage.Norwegian;
				string neutral = culture.IsNeutralCulture ? culture.EnglishName : culture.Parent.EnglishName;
				SystemLanguage language;
				return Enum.TryParse(neutral, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string s_PersistentDataPath;

		// Raised on the thread that runs frames; messages logged on other threads wait for the next frame.
		public static event LogCallback logMessageReceived;
		public static event Func<bool> wantsToQuit;
		public static event Action quitting;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isFocused { get; internal set; } = true;
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Starts at "1.0" and changes only through the internal setter, unlike Unity, which
		/// returns the version set in the project's player settings.
		/// </summary>
		public static string version { get; internal set; } = "1.0";

		// The folder for saves and settings: the path given to HeadlessHost.SetPersistentDataPath, else the QUATEREL_DATA
		// environment variable, else ~/.quaterel.
		public static string persistentDataPath {
			get {
				if (s_PersistentDataPath == null) {
					string env = Environment.GetEnvironmentVariable("QUATEREL_DATA");
					s_PersistentDataPath = !string.IsNullOrEmpty(env)
						? env
						: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".quaterel");
				}
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
		}

		internal static void SetPersistentDataPath(string path) { s_PersistentDataPath = path; }

		// Temporary files go to a folder under the system's temp folder.
		public static string temporaryCachePath {
			get {
				string path = Path.Combine(Path.GetTempPath(), "QuateRel");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string consoleLogPath { get { return Path.Combine(persistentDataPath, "Player.log"); } }

		static readonly System.Collections.Concurrent.ConcurrentQueue<Action> s_PendingLogs = new System.Collections.Concurrent.ConcurrentQueue<Action>();
		static int s_MainThreadId = -1;

		internal static void RaiseLog(string condition, string stackTrace, LogType type) {
			if (s_MainThreadId >= 0 && System.Threading.Thread.CurrentThread.ManagedThreadId != s_MainThreadId) {
				s_PendingLogs.Enqueue(() => logMessageReceived?.Invoke(condition, stackTrace, type));
				return;
			}
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		// Called by the frame loop on its own thread.
		internal static void DeliverPendingLogs() {
			s_MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			Action deliver;
			while (s_PendingLogs.TryDequeue(out deliver)) deliver();
		}

		public static void Quit() { Quit(0); }
		public static void Quit(int exitCode) {
			if (wantsToQuit != null)
				foreach (Func<bool> ask in wantsToQuit.GetInvocationList())
					if (!ask()) return;
			quitting?.Invoke();
			HeadlessHost.RequestQuit(exitCode);
		}

		/// <summary>
		/// The body is empty, so no browser or handler opens, unlike Unity, which opens the URL
		/// with the system's default application.
		/// </summary>
		public static void OpenURL(string url) { }
	}
}
