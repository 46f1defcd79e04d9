/*
 * Collects coroutines, either started here through CoroutineRunner or already running, so they can
 * be stopped together; Stop empties the list so the group can be reused, and finished coroutines
 * stay listed until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
    public class CoroutineGroup
    {
        private List<Coroutine> _coroutines = new List<Coroutine>();

        public void AddRunning(Coroutine coroutine)
        {
            _coroutines.Add(coroutine);
        }

        public Coroutine Run(IEnumerator routine)
        {
            var coroutine = CoroutineRunner.Run(routine);
            _coroutines.Add(coroutine);
            return coroutine;
        }

        public void Stop()
        {
            foreach (var coroutine in _coroutines)
            {
                CoroutineRunner.Stop(coroutine);
            }

            _coroutines.Clear();
        }
    }
}
