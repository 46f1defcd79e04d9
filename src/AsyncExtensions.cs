using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace QuateRel
{
    public static class AsyncExtensions
    {
        /// <summary>
        /// Coroutine that runs the action on each item in turn, as many items a frame as fit in
        /// the time budget, then waits for the next frame, so a long list does not freeze the game.
        /// Progress goes to the reporter after each item. A failing item's exception is passed
        /// through wrapException, when given, then reported and the rest carry on; without a
        /// reporter it is thrown and the coroutine stops.
        /// </summary>
        public static IEnumerator SpreadByTime<T>(this IList<T> items, IProgressReporter progressReporter, Action<T> action,
            Func<T, Exception, Exception> wrapException = null, int millisecondsPerFrame = 30)
        {
            var stopwatch = Stopwatch.StartNew();
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                try
                {
                    action(item);
                }
                catch (Exception exception)
                {
                    var reported = wrapException != null ? wrapException(item, exception) : exception;
                    if (progressReporter == null)
                    {
                        if (reported == exception)
                        {
                            throw;
                        }

                        throw reported;
                    }

                    progressReporter.ReportException(reported);
                }

                progressReporter?.ReportProgress((float)(i + 1) / items.Count);
                if (stopwatch.ElapsedMilliseconds >= millisecondsPerFrame)
                {
                    yield return null;
                    stopwatch.Restart();
                }
            }
        }
    }
}
