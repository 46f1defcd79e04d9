/*
 * A coroutine wait on real time whose deadline can be pushed back while the coroutine is waiting.
 */
using UnityEngine;

namespace QuateRel
{
    public class PostponableWaitForSecondsRealtime : CustomYieldInstruction
    {
        float _deadline;
        float _duration;

        /// <summary>
        /// Uses unscaledTime, so the wait ignores Time.timeScale.
        /// </summary>
        public override bool keepWaiting => Time.unscaledTime < _deadline;

        public PostponableWaitForSecondsRealtime(float seconds)
        {
            Postpone(seconds);
        }

        /// <summary>
        /// Restarts with the last duration: made with 2 seconds and called at time 5, the deadline
        /// becomes 7.
        /// </summary>
        public void Postpone()
        {
            Postpone(_duration);
        }

        public void Postpone(float seconds)
        {
            _deadline = Time.unscaledTime + seconds;
            _duration = seconds;
        }
    }
}
