/*
 * Rate-limits actions per key. Try succeeds, and records the time, only when at least Cooldown has
 * passed since the key's last recorded time; otherwise it reports how much time remains. The time
 * comes either from the caller or from TimeProvider, which only the two-argument constructor sets.
 */
using System;
using System.Collections.Generic;

namespace QuateRel
{
    public class CooldownCollection<T>
    {
        private float _cooldown;
        private readonly Dictionary<T, float> _times = new Dictionary<T, float>();

        public CooldownCollection(float cooldown)
        {
            Cooldown = cooldown;
        }
        public CooldownCollection(float cooldown, Func<float> timeProvider)
        {
            Cooldown = cooldown;
            TimeProvider = timeProvider;
        }
        public float Cooldown
        {
            get
            {
                return _cooldown;
            }
            set
            {
                // Zero and negative cooldowns are rejected.
                if (value <= 0f)
                {
                    throw new ArgumentOutOfRangeException();
                }
                _cooldown = value;
            }
        }

        public Func<float> TimeProvider { get; }

        public void Remove(T key)
        {
            _times.Remove(key);
        }
        public void Reset(T key)
        {
            Reset(key, TimeProvider.Invoke());
        }
        public void Reset(T key, float time)
        {
            _times[key] = time;
        }
        public bool Try(T key)
        {
            float timeLeft;
            return Try(key, TimeProvider.Invoke(), out timeLeft);
        }
        public bool Try(T key, float time)
        {
            float timeLeft;
            return Try(key, time, out timeLeft);
        }
        public bool Try(T key, out float timeLeft)
        {
            return Try(key, TimeProvider.Invoke(), out timeLeft);
        }
        public bool Try(T key, float time, out float timeLeft)
        {
            // A key that has never been seen defaults to float.MinValue, so its first Try
            // succeeds. Example: with Cooldown 2 and a last time of 10, time 11 gives timeLeft 1
            // and returns false; time 12.5 gives -0.5, returns true and stores 12.5. A failed Try
            // leaves the stored time unchanged.
            float value = _times.GetValueOrDefault(key, float.MinValue);
            timeLeft = Cooldown - (time - value);
            if (timeLeft <= 0f)
            {
                _times[key] = time;
                return true;
            }
            return false;
        }
    }
}
