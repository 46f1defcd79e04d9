// Stand-in for the Steamworks.NET API: the local client's queue of posted callbacks and finished call results,
// emptied by SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    internal static class CallbackDispatcher
    {
        private static readonly object Sync = new object();
        private static readonly List<Action> PostedCallbacks = new List<Action>();
        private static readonly Dictionary<ulong, object> FinishedCalls = new Dictionary<ulong, object>();
        private static readonly Dictionary<ulong, ICallResult> Waiting = new Dictionary<ulong, ICallResult>();
        private static ulong _lastCall;

        /// <summary>
        /// Queues a callback for every Callback&lt;T&gt; registered when RunCallbacks next runs.
        /// </summary>
        public static void Post<T>(T value) where T : struct
        {
            lock (Sync)
            {
                PostedCallbacks.Add(() => Callback<T>.Dispatch(value));
            }
        }

        /// <summary>
        /// Issues a new call handle whose result is already known; the CallResult set on it gets the
        /// result from a later RunCallbacks, never from inside the call that made it.
        /// </summary>
        public static SteamAPICall_t Finish<T>(T result) where T : struct
        {
            lock (Sync)
            {
                _lastCall++;
                FinishedCalls[_lastCall] = result;
                return new SteamAPICall_t(_lastCall);
            }
        }

        public static bool WasIssued(SteamAPICall_t call)
        {
            lock (Sync)
            {
                return (ulong)call != 0 && (ulong)call <= _lastCall;
            }
        }

        public static void Wait(SteamAPICall_t call, ICallResult callResult)
        {
            lock (Sync)
            {
                Waiting[(ulong)call] = callResult;
            }
        }

        public static void StopWaiting(SteamAPICall_t call, ICallResult callResult)
        {
            lock (Sync)
            {
                if (Waiting.TryGetValue((ulong)call, out ICallResult waiting) && waiting == callResult)
                {
                    Waiting.Remove((ulong)call);
                }
            }
        }

        /// <summary>
        /// Delivers what was queued before this call; anything queued by the handlers it runs waits
        /// for the next call.
        /// </summary>
        public static void Run()
        {
            Action[] callbacks;
            var results = new List<(ICallResult, object)>();
            lock (Sync)
            {
                callbacks = PostedCallbacks.ToArray();
                PostedCallbacks.Clear();
                foreach (KeyValuePair<ulong, ICallResult> pair in new List<KeyValuePair<ulong, ICallResult>>(Waiting))
                {
                    if (FinishedCalls.Remove(pair.Key, out object result))
                    {
                        Waiting.Remove(pair.Key);
                        results.Add((pair.Value, result));
                    }
                }
            }

            foreach (Action callback in callbacks)
            {
                callback();
            }

            foreach ((ICallResult callResult, object result) in results)
            {
                callResult.Deliver(result);
            }
        }

        /// <summary>
        /// Drops everything not yet delivered, as the client is going away.
        /// </summary>
        public static void Clear()
        {
            lock (Sync)
            {
                PostedCallbacks.Clear();
                FinishedCalls.Clear();
                Waiting.Clear();
            }
        }
    }
}
