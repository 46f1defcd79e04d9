using System;
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace QuateRel
{
    /// <summary>
    /// Helper class to run coroutines without a MonoBehaviour.
    /// </summary>
    public class CoroutineRunner : LazyManager<CoroutineRunner>
    {
        /// <summary>
        /// All coroutines run on the shared lazily created manager's behaviour, so they stop if
        /// that behaviour is destroyed.
        /// </summary>
        private static MonoBehaviour Runner => Current.Behaviour;

        // ReSharper disable once IdentifierTypo
        public static Coroutine Run(IEnumerator routine)
        {
            return Runner.StartCoroutine(routine);
        }

        public static void Stop(IEnumerator routine)
        {
            Runner.StopCoroutine(routine);
        }

        public static void Stop(Coroutine coroutine)
        {
            Runner.StopCoroutine(coroutine);
        }

        /// <summary>
        /// The action runs at once and then every period in real time, until the runner stops it.
        /// </summary>
        public static void RepeatForever(float period, Action action)
        {
            Runner.StartCoroutine(StartRepeatEvery(period, action));
        }

        /// <summary>
        /// Repeats an action every frame for a specific period of time.
        /// </summary>
        /// <param name="duration">Duration of repeating in seconds.</param>
        /// <param name="action">[0.0f ; 1.0f] where 0.0f is a start time moment and 1.0f is an end time moment.</param>
        /// <param name="onComplete">Callback on completed.</param>
        /// <returns></returns>
        public static Coroutine Repeat(float duration, Action<float> action, Action onComplete = null)
        {
            return Runner.StartCoroutine(StartRepeat(duration, action, onComplete));
        }

        public static IEnumerator StartRepeat(float duration, Action<float> action, Action onComplete = null)
        {
            // A zero or negative duration still reports the end value 1 and completes at once,
            // avoiding a divide by zero in InverseLerp.
            if (duration <= 0)
            {
                action(1.0f);
                onComplete?.Invoke();
                yield break;
            }

            // Unscaled time keeps the progress running while the game is paused or time scale
            // changes.
            var startTime = Time.unscaledTime;

            float t;
            // The action always gets t = 1 on the last step, because InverseLerp clamps and the
            // loop ends only after 1 is passed.
            do
            {
                t = Mathf.InverseLerp(startTime, startTime + duration, Time.unscaledTime);
                action(t);

                yield return null;
            } while (t < 1.0f);

            onComplete?.Invoke();
        }

        public static IEnumerator StartRepeatEvery(float period, Action action)
        {
            var wait = new PostponableWaitForSecondsRealtime(period);

            while (true)
            {
                action();

                yield return wait;
                // Reuses one wait object and pushes its deadline forward by a period rather than
                // allocating a new one.
                wait.Postpone(period);
            }
        }
    }
}
