using System.Collections;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// Wraps a coroutine so the first yielded value of exactly type T becomes its result and ends
    /// it; exceptions are captured and rethrown on reading Value.
    /// </summary>
    public class Coroutine<T>
    {
        private T _result;
        private System.Exception _exception;
        public Coroutine Process;

        public T Value
        {
            get
            {
                if (_exception != null)
                    throw _exception;

                return _result;
            }
        }

        public IEnumerator InternalRoutine(IEnumerator coroutine)
        {
            while (true)
            {
                try
                {
                    // MoveNext is stepped by hand because yield cannot sit inside a try with a
                    // catch.
                    if (!coroutine.MoveNext())
                        break;
                }
                catch (System.Exception ex)
                {
                    _exception = ex;
                    break;
                }

                var res = coroutine.Current;
                // The type must match exactly; a subclass of T is passed on to Unity as an
                // ordinary yield.
                if (res != null && res.GetType() == typeof(T))
                {
                    _result = (T) res;
                    yield break;
                }

                yield return coroutine.Current;
            }
        }
    }

    public static class MonoBehaviourCoroutineExtension
    {
        public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour monoBehaviour, IEnumerator coroutine)
        {
            var proxy = new Coroutine<T>();
            proxy.Process = monoBehaviour.StartCoroutine(proxy.InternalRoutine(coroutine));
            return proxy;
        }
    }
}
