/*
 * Holds one captured log message with its stack trace and Unity log type, and maps that type to a
 * console category once, in the constructor.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
	public struct ConsoleLogEntry
	{
		public readonly string Condition;

		public readonly LogType LogType;

		public readonly string StackTrace;

		public readonly ConsoleWindowEntryType Type;

		public ConsoleLogEntry(string condition, string stackTrace, LogType logType)
		{
			Condition = condition;
			StackTrace = stackTrace;
			LogType = logType;
			Type = GetType(logType);
		}

		public override string ToString()
		{
			if (LogType != LogType.Exception)
			{
				return Condition;
			}
			// Only exceptions append the stack trace; when the trace is empty or null, Trim
			// removes the trailing newline.
			return (Condition + "\n" + StackTrace).Trim();
		}

		private static ConsoleWindowEntryType GetType(LogType logType)
		{
			// Exceptions, asserts and errors all count as errors, while Log and any other type
			// fall through to info.
			return logType switch
			{
				LogType.Exception => ConsoleWindowEntryType.Error, 
				LogType.Assert => ConsoleWindowEntryType.Error, 
				LogType.Error => ConsoleWindowEntryType.Error, 
				LogType.Warning => ConsoleWindowEntryType.Warning, 
				_ => ConsoleWindowEntryType.Info, 
			};
		}
	}
}
