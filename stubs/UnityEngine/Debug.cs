// Stand-in for the Unity engine: Debug logging to standard output and error, raising Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine {
	public enum LogType {
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public interface ILogger {
		void Log(LogType logType, object message);
	}

	public static class Debug {
		static readonly Logger s_Logger = new Logger();
		public static ILogger unityLogger { get { return s_Logger; } }

		// The default logger writes through Debug.
		sealed class Logger : ILogger {
			public void Log(LogType logType, object message) { Write(logType, message, null); }
		}

		/// <summary>
		/// The context object is ignored in this stub, while Unity uses it to link the console
		/// message to that object.
		/// </summary>
		static void Write(LogType type, object message, Object context) {
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Log) Console.Out.WriteLine(text);
			else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : type == LogType.Log ? "" : type + ": ") + text);
			string trace = Application.GetStackTraceLogType(type) == StackTraceLogType.None ? "" : new StackTrace(2, false).ToString();
			Application.RaiseLog(text, trace, type);
		}

		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }

		public static void LogException(Exception exception) { LogException(exception, null); }
		public static void LogException(Exception exception, Object context) {
			Console.Error.WriteLine(exception);
			Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}
	}
}
