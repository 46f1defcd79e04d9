// Stand-in for the Steamworks.NET API: CallResult<T>, which receives the result of one asynchronous Steam call.
using System;

namespace Steamworks
{
    public sealed class CallResult<T> : ICallResult, IDisposable where T : struct
    {
        private readonly Action<T, bool> _handler;
        private SteamAPICall_t _call;
        private bool _waiting;

        private CallResult(Action<T, bool> handler)
        {
            _handler = handler;
        }

        public static CallResult<T> Create(Action<T, bool> handler)
        {
            return new CallResult<T>(handler);
        }

        /// <summary>
        /// Waits for the given call instead of any call set before.
        /// </summary>
        public void Set(SteamAPICall_t call)
        {
            StopWaiting();
            _call = call;
            _waiting = true;
            CallbackDispatcher.Wait(call, this);
        }

        public void Dispose()
        {
            StopWaiting();
        }

        /// <summary>
        /// A result of another type than T is reported as an IO failure, as the call was not the
        /// one this waits for.
        /// </summary>
        void ICallResult.Deliver(object result)
        {
            _waiting = false;
            if (result is T value)
            {
                _handler(value, false);
            }
            else
            {
                _handler(default, true);
            }
        }

        private void StopWaiting()
        {
            if (_waiting)
            {
                CallbackDispatcher.StopWaiting(_call, this);
                _waiting = false;
            }
        }
    }
}
