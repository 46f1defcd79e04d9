/*
 * Static entry points for GET, POST and PUT. Each Promise-returning overload passes a coroutine to
 * a new Promise. That coroutine builds a UnityWebRequest and yields to the matching RequestBase
 * subclass, which settles the promise. The type T picks the result form: string text, byte[] data,
 * or a value parsed from JSON.
 */
using System.Collections;
using System;

using UnityEngine;
using UnityEngine.Networking;

using Newtonsoft.Json;

namespace QuateRel.Networking
{
    public static class Request
    {
        /// <summary>
        /// For example, Get&lt;int[]&gt; on an endpoint that returns [1,2] resolves to an array
        /// holding 1 and 2.
        /// </summary>
        public static Promise<T> Get<T>(string uri, IProgress<float> progress = null, ICancelToken cancelToken = null) 
            => new Promise<T>(x => Get<T>(x, uri, progress, cancelToken));

        public static IEnumerator Get<T>(Promise<T> promise, string uri, IProgress<float> progress = null, ICancelToken cancelToken = null)
        {
            // The request is disposed when this iterator finishes, after the nested Send has
            // completed.
            using var request = UnityWebRequest.Get(uri);

            yield return new GetRequest().Send(promise, request, progress, cancelToken);
        }

        /// <summary>
        /// The non-generic Post returns the raw response text by fixing T as string.
        /// </summary>
        public static Promise<string> Post(string uri, WWWForm wwwForm, IProgress<float> progress = null, ICancelToken cancelToken = null) 
            => new Promise<string>(x => Post<string>(x, uri, wwwForm, progress, cancelToken));

        public static Promise<T> Post<T>(string uri, WWWForm wwwForm, IProgress<float> progress = null, ICancelToken cancelToken = null)
            => new Promise<T>(x => Post(x, uri, wwwForm, progress, cancelToken));

        /// <summary>
        /// WWWForm sends form-encoded fields, and the response is converted according to T.
        /// </summary>
        public static IEnumerator Post<T>(Promise<T> promise, string uri, WWWForm wwwForm, IProgress<float> progress = null, ICancelToken cancelToken = null)
        {
            using var request = UnityWebRequest.Post(uri, wwwForm);

            yield return new PostRequest().Send(promise, request, progress, cancelToken);
        }

        /// <summary>
        /// The non-generic Put returns the raw response text by fixing T as string.
        /// </summary>
        public static Promise<string> Put(string uri, object data, IProgress<float> progress = null, ICancelToken cancelToken = null) 
            => new Promise<string>(x => Put<string>(x, uri, data, progress, cancelToken));

        public static Promise<T> Put<T>(string uri, object data, IProgress<float> progress = null, ICancelToken cancelToken = null)
            => new Promise<T>(x => Put(x, uri, data, progress, cancelToken));

        public static IEnumerator Put<T>(Promise<T> promise, string uri, object data, IProgress<float> progress = null, ICancelToken cancelToken = null)
        {
            // data is serialized with Newtonsoft's default settings; for example, an object with
            // Name = "a" becomes {"Name":"a"}.
            using var request = UnityWebRequest.Put(uri, JsonConvert.SerializeObject(data));

            // Marks the body as JSON for the server.
            request.SetRequestHeader("Content-Type", "application/json");

            yield return new PutRequest().Send(promise, request, progress, cancelToken);
        }
    }
}
