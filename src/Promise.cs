/*
 * A promise that a coroutine can yield on until it completes in one of three ways: resolved with a
 * result, rejected with an exception, or canceled with a token. Every completing call first checks
 * that the promise is still open, so state is set once, and reading Result, Exception or
 * CancelToken before completion throws. The static Promise class builds All and Any as coroutines
 * that poll their inputs once per frame and then complete a new promise.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using System;

namespace QuateRel
{
    public class Promise<T> : CustomYieldInstruction
    {
        T _result;
        Exception _exception;
        ICancelToken _cancelToken;

        public Promise()
        {
        }

        /// <summary>
        /// Hands the coroutine built from this promise to CoroutineRunner, so that coroutine is the
        /// one expected to complete the promise it receives.
        /// </summary>
        public Promise(Func<Promise<T>, IEnumerator> coroutine)
        {
            CoroutineRunner.Run(coroutine(this));
        }

        public T Result => GetResult();
        public bool IsCompleted { get; private set; }
        /// <summary>
        /// Reads Exception, so IsFailed throws before completion, while IsCanceled reads the field
        /// directly and just returns false.
        /// </summary>
        public bool IsFailed => Exception != null;
        public bool IsCanceled => _cancelToken != null;
        public Exception Exception => GetException();
        public ICancelToken CancelToken => GetCancelToken();
        public override bool keepWaiting => !IsCompleted;

        public static Promise<T> FromResult(T result)
        {
            var promise = new Promise<T>();
            promise.Resolve(result);
            return promise;
        }

        public static Promise<T> FromError(Exception exception)
        {
            var promise = new Promise<T>();
            promise.Reject(exception);
            return promise;
        }

        public static Promise<T> FromCancelToken(ICancelToken cancelToken)
        {
            var promise = new Promise<T>();
            promise.Cancel(cancelToken);
            return promise;
        }

        public void Resolve(T value)
        {
            ThrowIfWrongState();
            _result = value;
            IsCompleted = true;
        }

        /// <summary>
        /// The source must already be completed, or its IsFailed throws; failure is checked before
        /// cancellation, and anything else is copied as a result.
        /// </summary>
        public void Propagate(Promise<T> otherPromise)
        {
            if (otherPromise.IsFailed)
                Reject(otherPromise.Exception);
            else if (otherPromise.IsCanceled)
                Cancel(otherPromise.CancelToken);
            else
                Resolve(otherPromise.Result);
        }

        /// <summary>
        /// Throws if not completed; on failure returns defaultValue, but a canceled promise returns
        /// the never-set result, default(T), not defaultValue.
        /// </summary>
        public T GetResultOrDefault(T defaultValue = default)
        {
            var result = GetResult();

            if (IsFailed)
                return defaultValue;

            return result;
        }

        public void Reject(Exception exception)
        {
            ThrowIfWrongState();
            _exception = exception;
            IsCompleted = true;
        }

        public void Cancel(ICancelToken cancelToken)
        {
            ThrowIfWrongState();
            _cancelToken = cancelToken;
            IsCompleted = true;
        }

        /// <summary>
        /// Protected, so derived types can use the same once-only guard.
        /// </summary>
        protected void ThrowIfWrongState()
        {
            if (IsCompleted)
                throw new InvalidOperationException("Changing state of completed Promise is not permitted.");
        }

        T GetResult()
        {
            if (!IsCompleted)
                throw new InvalidOperationException("Can't get result from Promise that was not completed.");

            return _result;
        }

        Exception GetException()
        {
            if (!IsCompleted)
                throw new InvalidOperationException("Can't get exception from Promise that was not completed.");

            return _exception;
        }

        ICancelToken GetCancelToken()
        {
            if (!IsCompleted)
                throw new InvalidOperationException("Can't get cancel token from Promise that was not completed.");

            return _cancelToken;
        }
    }

    public static class Promise
    {
        public static Promise<T[]> All<T>(params Promise<T>[] promises)
        {
            var result = new Promise<T[]>();
            CoroutineRunner.Run(StartAll(result, promises));
            return result;
        }

        public static Promise<T> Any<T>(params Promise<T>[] promises)
        {
            var result = new Promise<T>();
            CoroutineRunner.Run(StartAny(result, promises));
            return result;
        }

        public static Promise<T> FromResult<T>(T result)
        {
            return Promise<T>.FromResult(result);
        }

        /// <summary>
        /// Waits until every input completes, then rejects with the first failed one in array
        /// order, else cancels with the first canceled one, else resolves with results in input
        /// order; in [a, b, c] with b canceled and c failed, the result is rejected with c's
        /// exception. An empty array resolves to an empty array.
        /// </summary>
        static IEnumerator StartAll<T>(Promise<T[]> result, Promise<T>[] promises)
        {
            while (promises.Any(x => !x.IsCompleted))
            {
                yield return null;
            }

            var failed = promises.FirstOrDefault(x => x.IsFailed);
            if (failed != null)
            {
                result.Reject(failed.Exception);
                yield break;
            }

            var canceled = promises.FirstOrDefault(x => x.IsCanceled);
            if (canceled != null)
            {
                result.Cancel(canceled.CancelToken);
                yield break;
            }

            result.Resolve(promises.Select(x => x.Result).ToArray());
        }

        /// <summary>
        /// Each frame scans in array order and propagates the first completed promise, so when
        /// several finish in the same frame the earliest in the array wins; an empty array never
        /// completes.
        /// </summary>
        static IEnumerator StartAny<T>(Promise<T> winner, Promise<T>[] promises)
        {
            while (true)
            {
                foreach (var promise in promises)
                    if (promise.IsCompleted)
                    {
                        winner.Propagate(promise);
                        yield break;
                    }

                yield return null;
            }
        }
    }
}
