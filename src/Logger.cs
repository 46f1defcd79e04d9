/*
 * Wraps Unity's logger and prefixes each message with the local time and, if a tag is set, the tag
 * in brackets, all joined by spaces. For example, tag "Foo" and message "hi" give "[<now>] [Foo]
 * hi". Logger<T> uses the type's name as its tag.
 */
using System;
using System.Collections.Generic;

namespace QuateRel
{
    public class Logger
    {
        private readonly UnityEngine.ILogger _unityLogger;

        public Logger(string tag = null)
        {
            Tag = tag;
            _unityLogger = UnityEngine.Debug.unityLogger;
        }

        public string Tag { get; }

        public void Log(string message)
        {
            Log(UnityEngine.LogType.Log, message);
        }

        public void Log(UnityEngine.LogType logType, string message)
        {
            var parts = new List<string>();
            parts.Add($"[{DateTime.Now}]");

            // A null tag drops the bracket entirely, while an empty tag still prints "[]".
            if (Tag != null)
            {
                parts.Add($"[{Tag}]");
            }

            parts.Add(message);

            _unityLogger.Log(logType, parts.JoinToString(" "));
        }

        public void LogError(string message)
        {
            Log(UnityEngine.LogType.Error, message);
        }

        public void LogException(Exception exception)
        {
            // The exception is logged as its text at the Exception log type, not passed to Unity
            // as an exception object.
            Log(UnityEngine.LogType.Exception, exception.ToString());
        }

        public void LogWarning(string message)
        {
            Log(UnityEngine.LogType.Warning, message);
        }
    }

    public class Logger<T> : Logger
    {
        public Logger() : base(typeof(T).Name)
        {
        }
    }
}
