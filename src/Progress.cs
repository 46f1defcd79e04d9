/*
 * An IProgress that forwards each reported value to Changed subscribers, if any.
 */
using System;

namespace QuateRel
{
    public class Progress<T> : IProgress<T>
    {
        public event Action<T> Changed;

        public float Value { get; }

        public void Report(T value)
        {
            Changed?.Invoke(value);
        }
    }
}
