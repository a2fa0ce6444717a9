/*
 * Wraps a call's outcome as data, a success flag, a status code and a message. For a 400 response
 * it also parses the message as validation problem details, so callers can look up errors by key.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Net;

namespace Core
{
    public class ApiResult
    {
        /// <summary>
        /// Lets T be inferred from the data argument; for example, Create(5, true,
        /// HttpStatusCode.OK) yields an ApiResult&lt;int&gt;.
        /// </summary>
        internal static ApiResult<T> Create<T>(T data, bool success, HttpStatusCode statusCode, string message = "")
        {
            return new ApiResult<T>(data, success, statusCode, message);
        }
    }

    public class ApiResult<T>
    {
        public ApiResult(T data, bool success, HttpStatusCode statusCode, string message = "")
        {
            Data = data;
            Message = message;
            Success = success;
            StatusCode = statusCode;

            // Parsing happens only for BadRequest with a non-empty message, otherwise
            // ProblemDetails stays null; a message that is not valid JSON makes DeserializeObject
            // throw.
            if (statusCode != HttpStatusCode.BadRequest ||
                string.IsNullOrEmpty(message))
                return;

            ProblemDetails = JsonConvert.DeserializeObject<ValidationProblemDetailsWrapper>(message);
        }

        public T Data { get; private set; }

        public bool Success { get; private set; }

        public string Message { get; private set; }

        public HttpStatusCode StatusCode { get; private set; }

        public ValidationProblemDetailsWrapper ProblemDetails { get; set; }

        public bool ContainsError(string error)
        {
            return ProblemDetails?.Errors?.ContainsKey(error) ?? false;
        }

        public string FirstError()
        {
            if (ProblemDetails?.Errors?.Any() == true)
            {
                return ProblemDetails.Errors.First().Value.First();
            }

            return string.Empty;
        }
    }
}
