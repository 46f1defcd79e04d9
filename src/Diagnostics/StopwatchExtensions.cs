/*
 * Timing helpers: Wrap starts a stopwatch and returns a disposable that stops it and logs the tag
 * with the elapsed milliseconds, for use in a using block.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QuateRel.Diagnostics;

public static class StopwatchExtensions
{
    /// <summary>
    /// The tag defaults to the calling member's name; an explicit null stops the stopwatch but
    /// skips the log.
    /// </summary>
    public static StopwatchWrapper Wrap(this Stopwatch stopwatch, [CallerMemberName] string tag = null)
    {
        return new StopwatchWrapper(stopwatch, tag);
    }

    /// <summary>
    /// Elapsed time for debug readouts, in whole milliseconds: "12 ms".
    /// </summary>
    public static string GetElapsedMillisecondsString(this Stopwatch stopwatch)
    {
        return $"{stopwatch.ElapsedMilliseconds} ms";
    }

    public struct StopwatchWrapper : System.IDisposable
    {
        private readonly Stopwatch _stopwatch;
        private readonly string _tag;
        
        public StopwatchWrapper(Stopwatch stopwatch, string tag)
        {
            _stopwatch = stopwatch;
            _tag = tag;

            // Start does not reset, so elapsed time accumulates across wraps of the same
            // stopwatch.
            _stopwatch.Start();
        }

        public void Dispose()
        {
            _stopwatch.Stop();

            if (_tag != null)
            {
                UnityEngine.Debug.Log($"{_tag} {_stopwatch.ElapsedMilliseconds}");
            }
        }
    }
}
