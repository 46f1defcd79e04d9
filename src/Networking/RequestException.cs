/*
 * Exception for a failed web request that carries the response code, Unity's error text and the
 * response body.
 */
using System;

namespace QuateRel.Networking
{
    public class RequestException : Exception
    {
        /// <summary>
        /// The error text becomes both Message and Error.
        /// </summary>
        public RequestException(long responseCode, string error, string response) : base(error)
        {
            Error = error;
            Response = response;

            ResponseCode = responseCode;
        }

        public long ResponseCode { get; private set; }
        public string Error { get; }
        public string Response { get; }
    }
}
