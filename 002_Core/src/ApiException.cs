/*
 * Exception that also carries an HTTP status code and a content string, with a helper that throws
 * it as a 400.
 */
using System;
using System.Net;

namespace Core
{
    public class ApiException : Exception
    {
        public ApiException(string message)
          : base(message)
        {

        }

        public ApiException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Always throws and never returns; the thrown exception has StatusCode set to BadRequest.
        /// </summary>
        public static ApiException ThrowBadRequest(string message)
        {
            throw new ApiException(message)
            {
                StatusCode = HttpStatusCode.BadRequest
            };
        }
    }
}
