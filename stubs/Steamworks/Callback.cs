// Stand-in for the Steamworks.NET API: Callback<T>, which receives every callback of type T the Steam client posts.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public sealed class Callback<T> where T : struct
    {
        private static readonly List<Callback<T>> Registered = new List<Callback<T>>();

        private readonly Action<T> _handler;

        private Callback(Action<T> handler)
        {
            _handler = handler;
        }

        /// <summary>
        /// The callback stays registered for the rest of the process.
        /// </summary>
        public static Callback<T> Create(Action<T> handler)
        {
            var callback = new Callback<T>(handler);
            lock (Registered)
            {
                Registered.Add(callback);
            }
            return callback;
        }

        internal static void Dispatch(T value)
        {
            Callback<T>[] registered;
            lock (Registered)
            {
                registered = Registered.ToArray();
            }

            foreach (Callback<T> callback in registered)
            {
                callback._handler(value);
            }
        }
    }
}
