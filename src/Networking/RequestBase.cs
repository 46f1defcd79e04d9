/*
 * Drives one UnityWebRequest as a coroutine and settles a promise from its result, with subclasses
 * deciding whether progress means download or upload. Send polls once per yield, reports progress
 * and aborts when cancellation is requested. It then turns an error result into a rejection, or
 * into a cancellation if the token asked for one, and any other result into a resolved value.
 */
using System.Collections;
using System;

using UnityEngine.Networking;

using Newtonsoft.Json;

namespace QuateRel.Networking
{
    public abstract class RequestBase
    {
        protected abstract float GetProgress(UnityWebRequest request);

        public IEnumerator Send<T>
        (
            Promise<T> promise, 
            UnityWebRequest request, 
            IProgress<float> progress = null, 
            ICancelToken cancelToken = null
        )
        {
            request.SendWebRequest();

            while (!request.isDone)
            {
                progress?.Report(GetProgress(request));

                // Abort is called on every polling pass while cancellation stays requested and the
                // request has not finished.
                if (cancelToken?.CancelRequested ?? false)
                {
                    request.Abort();
                }

                yield return null;
            }

            // A last report after completion, so the observer's final value comes from the
            // finished request.
            progress?.Report(GetProgress(request));

            switch (request.result)
            {
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.ProtocolError:
                case UnityWebRequest.Result.DataProcessingError:

                    // When the token requested cancellation, the error is reported as a
                    // cancellation instead of a RequestException.
                    if (cancelToken?.CancelRequested ?? false)
                    {
                        promise.Cancel(cancelToken);
                        break;
                    }

                    // The exception carries the status code, Unity's error text and the response
                    // body for the caller.
                    promise.Reject(new RequestException(request.responseCode, request.error, request.downloadHandler.text));
                    break;
                // Reached for every result not listed above.
                default:

                    try
                    {
                        // The type checks pick the conversion, and the cast through object lets a
                        // string or byte[] be returned as T.
                        if (typeof(T) == typeof(string))
                        {
                            promise.Resolve((T)(object)request.downloadHandler.text);
                            break;
                        }

                        if (typeof(T) == typeof(byte[]))
                        {
                            promise.Resolve((T)(object)request.downloadHandler.data);
                            break;
                        }

                        // Any other T is parsed from the response text with Newtonsoft's defaults.
                        promise.Resolve(JsonConvert.DeserializeObject<T>(request.downloadHandler.text));
                    }
                    catch (Exception ex)
                    {
                        // A parse failure rejects the promise instead of escaping the coroutine.
                        promise.Reject(ex);
                    }

                    break;
            }
        }
    }
}
