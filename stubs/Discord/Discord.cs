// Stand-in for the Discord game SDK: Discord, the connection to the Discord client. The Discord client is not on
// these machines: the connection can only be made with CreateFlags.NoRequireDiscord, and then works locally.
using System;
using System.Collections.Generic;

namespace Discord
{
    public class Discord : IDisposable
    {
        private readonly List<Action> _pendingCallbacks = new List<Action>();
        private readonly ActivityManager _activityManager;
        private bool _disposed;

        /// <summary>
        /// Throws ResultException(Result.NotRunning) unless NoRequireDiscord is among the flags, as
        /// no Discord client runs.
        /// </summary>
        public Discord(long clientId, ulong flags)
        {
            if ((flags & (ulong)CreateFlags.NoRequireDiscord) == 0)
            {
                throw new ResultException(Result.NotRunning);
            }

            _activityManager = new ActivityManager(this);
        }

        public ActivityManager GetActivityManager()
        {
            return _activityManager;
        }

        /// <summary>
        /// Runs the callbacks queued since the last call; those they queue wait for the next call.
        /// </summary>
        public void RunCallbacks()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(Discord));
            }

            Action[] callbacks = _pendingCallbacks.ToArray();
            _pendingCallbacks.Clear();
            foreach (Action callback in callbacks)
            {
                callback();
            }
        }

        /// <summary>
        /// Callbacks not yet run are dropped.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
            _pendingCallbacks.Clear();
        }

        internal void Queue(Action callback)
        {
            if (!_disposed)
            {
                _pendingCallbacks.Add(callback);
            }
        }
    }
}
