/*
 * Wraps a value with a default and change notification. Assigning Value invokes subscribers only
 * when the default equality comparer sees a different value. Reset goes through the same setter.
 */
using System;
using System.Collections.Generic;

namespace QuateRel
{
    public class Setting<T>
    {
        private T _value;

        private Action<T> _onValueChanged;

        public Setting(T value)
        {
            DefaultValue = value;
            _value = value;
        }

        public T DefaultValue { get; }

        public T Value
        {
            get => _value;
            set
            {
                // Setting an equal value, or calling Reset while already at the default, notifies
                // nobody.
                if (!EqualityComparer<T>.Default.Equals(_value, value))
                {
                    _value = value;
                    _onValueChanged?.Invoke(value);
                }
            }
        }

        public void Reset()
        {
            Value = DefaultValue;
        }

        /// <summary>
        /// With invokeImmediately the callback runs once with the current value before it is
        /// subscribed.
        /// </summary>
        public void Subscribe(Action<T> callback, bool invokeImmediately = false)
        {
            if (invokeImmediately)
                callback(_value);

            _onValueChanged += callback;
        }

        public void Unsubscribe(Action<T> callback)
        {
            _onValueChanged -= callback;
        }

        /// <summary>
        /// A null value prints as "&lt;null&gt;".
        /// </summary>
        public override string ToString() => _value?.ToString() ?? "<null>";

        public static implicit operator T(Setting<T> setting) => setting.Value;

        /// <summary>
        /// Each conversion creates a new Setting whose default is the given value and which has no
        /// subscribers.
        /// </summary>
        public static implicit operator Setting<T>(T setting) => new Setting<T>(setting);
    }
}
