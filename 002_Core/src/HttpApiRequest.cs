/*
 * Sends JSON requests to one configured API base address and maps each response to a typed result,
 * a file, a stream or an exception. Each public verb method hands its body to a private
 * RestAuxAsync overload that turns it into HttpContent. That content then reaches the Type-based
 * overload that builds, sends and reads every request. That overload adds the Accept and Culture
 * headers, logs the call, and uses the status code to deserialize, return null or throw
 * ApiException. One HttpClient, created in the constructor, is shared by every call on an
 * instance.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Core
{
    public sealed class HttpApiRequest : IHttpApiRequest
    {
        #region Constructors

        public HttpApiRequest(ILogger<HttpApiRequest> logger)
        {
            HttpClient = new HttpClient();
            _logger = logger;
        }

        #endregion

        #region Props

        /// <summary>
        /// Created once in the constructor and reused by every request this instance sends,
        /// including concurrent ones.
        /// </summary>
        private readonly HttpClient HttpClient;
        private readonly ILogger<HttpApiRequest> _logger;

        #endregion

        #region Methods

        public Task<TResponse> PostAsync<TResponse>(string requestUri, object body, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync<TResponse>(HttpMethod.Post, requestUri, body, headers);
        }

        public Task PostAsync(string requestUri, object body, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync(HttpMethod.Post, requestUri, body, headers);
        }

        public Task PatchAsync(string requestUri, object body, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync(new HttpMethod("PATCH"), requestUri, body, headers);
        }

        public Task<TResponse> DeleteAsync<TResponse>(string requestUri, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync<TResponse>(HttpMethod.Delete, requestUri, null, headers);
        }

        public Task DeleteAsync(string requestUri, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync(HttpMethod.Delete, requestUri, null, headers);
        }

        public Task<TResponse> PutAsync<TResponse>(string requestUri, object body, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync<TResponse>(HttpMethod.Put, requestUri, body, headers);
        }

        public Task PutAsync(string requestUri, object body, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync(HttpMethod.Put, requestUri, body, headers);
        }

        public Task<TResponse> GetAsync<TResponse>(string requestUri, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync<TResponse>(HttpMethod.Get, requestUri, null, headers);
        }

        /// <summary>
        /// Sends a GET with no body and writes a successful response to pathToDownload; File.Create
        /// truncates any existing file, and a failed status still throws ApiException.
        /// </summary>
        public Task DownloadAsync(string requestUri, string pathToDownload, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync(null, HttpMethod.Get, requestUri, null, pathToDownload, headers);
        }

        /// <summary>
        /// A Stream body is sent raw as StreamContent, and a byte array is serialized with
        /// ByteArrayConverter. Anything else, including the null body from GetAsync and
        /// DeleteAsync, goes through CustomJsonSerializerSettings.
        /// </summary>
        private async Task<TResponse> RestAuxAsync<TResponse>(HttpMethod httpMethod, string requestUri, object body, Dictionary<string, string> headers = null)
        {
            if (body is Stream stream)
            {
                // Disposing the StreamContent also disposes the caller's stream, so that stream
                // cannot be read again after the call.
                using (var bodyContent = new StreamContent(stream))
                {
                    return await RestAuxAsync<TResponse>(httpMethod, requestUri, bodyContent, headers);
                }
            }

            var json = string.Empty;
            if (body is byte[])
            {
                json = JsonConvert.SerializeObject(body, new ByteArrayConverter());
            }
            else
            {
                json = JsonConvert.SerializeObject(body, new CustomJsonSerializerSettings());
            }

            using (var bodyContent = new StringContent(json, Encoding.UTF8, "application/json"))
            {
                return await RestAuxAsync<TResponse>(httpMethod, requestUri, bodyContent, headers).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Same conversion for calls with no typed result, but without the byte-array case, so a
        /// byte[] here goes through CustomJsonSerializerSettings.
        /// </summary>
        private async Task RestAuxAsync(HttpMethod httpMethod, string requestUri, object body, Dictionary<string, string> headers = null)
        {
            if (body is Stream stream)
            {
                using (var bodyContent = new StreamContent(stream))
                {
                    await RestAuxAsync(httpMethod, requestUri, bodyContent, headers);
                }
            }
            else
            {
                var json = JsonConvert.SerializeObject(body, new CustomJsonSerializerSettings());

                using (var bodyContent = new StringContent(json, Encoding.UTF8, "application/json"))
                {
                    await RestAuxAsync(httpMethod, requestUri, bodyContent, headers);
                }
            }
        }

        /// <summary>
        /// On a 204 the core returns null, and the cast passes that null on as the TResponse
        /// result.
        /// </summary>
        private async Task<TResponse> RestAuxAsync<TResponse>(HttpMethod httpMethod, string requestUri, HttpContent requestContent = null, Dictionary<string, string> headers = null)
        {
            return (TResponse)await RestAuxAsync(typeof(TResponse), httpMethod, requestUri, requestContent, null, headers).ConfigureAwait(false);
        }

        private Task RestAuxAsync(HttpMethod httpMethod, string requestUri, HttpContent requestContent = null, Dictionary<string, string> headers = null)
        {
            return RestAuxAsync(null, httpMethod, requestUri, requestContent, null, headers);
        }

        /// <summary>
        /// pathToDownload switches to file mode, and returnType chooses between a raw stream, a
        /// deserialized object or null.
        /// </summary>
        private async Task<object> RestAuxAsync(Type returnType, HttpMethod httpMethod, string requestUri, HttpContent requestContent = null, string pathToDownload = null, Dictionary<string, string> headers = null)
        {
            _logger.LogInformation($"{httpMethod} {requestUri}");

            // The address is plain string concatenation: an ApiUrl ending in /api plus a
            // requestUri of /orders/5 gives .../api/orders/5, with no slash added or removed.
            using (var request = new HttpRequestMessage(httpMethod, AppConfiguration.ApiUrl + requestUri))
            {
                // set the default headers on a copy, so the caller's dictionary can be reused and
                // may already hold Accept or Culture
                headers = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);

                // Assigned after the copy so they override caller values: passing Accept
                // text/plain and X-Id 7 sends Accept application/json, X-Id 7 and a Culture such
                // as fr-FR.
                headers["Accept"] = "application/json";
                headers["Culture"] = Thread.CurrentThread.CurrentUICulture.Name;

                // add headers to request
                foreach (var header in headers)
                {
                    // The Authorization value is masked in the debug log by a case-insensitive key
                    // match, but the real value is still sent.
                    var loggedValue = string.Equals(header.Key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : header.Value;
                    _logger.LogDebug("Header " + header.Key + ": " + loggedValue);
                    // Every entry goes into the request headers, so content headers such as
                    // Content-Type cannot be passed this way, because the library rejects them
                    // there.
                    request.Headers.Add(header.Key, header.Value);
                }

                // add content to request body
                request.Content = requestContent;


                using (var response = await HttpClient.SendAsync(request).ConfigureAwait(false))
                {
                    using (var content = response.Content)
                    {
                        // In download mode only a success status writes the file. Otherwise
                        // control falls through to the string read below and ends in ApiException.
                        if (pathToDownload != null)
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                using (var stream = await content.ReadAsStreamAsync())
                                using (var fs = File.Create(pathToDownload))
                                {
                                    await stream.CopyToAsync(fs);
                                    return null;
                                }
                            }
                        }

                        // The match is by type name, so a TResponse of Stream takes this branch
                        // while MemoryStream goes to JSON deserialization; an error status skips
                        // it and throws below.
                        if (returnType?.Name == typeof(Stream).Name && response.IsSuccessStatusCode)
                        {
                            using (var stream = await content.ReadAsStreamAsync())
                            {
                                // The body is copied because the network stream is disposed with
                                // the response. Rewinding to 0 lets the caller read from the
                                // start, and the caller owns the copy.
                                var ms = new MemoryStream();
                                stream.CopyTo(ms);
                                ms.Position = 0;
                                return ms;
                            }
                        }

                        var result = await content.ReadAsStringAsync();
                        _logger.LogDebug($"Response status {response.StatusCode} Body {Environment.NewLine} {result}");

                        // Only 200 and 204 return normally; any other code, including 201, throws
                        // ApiException carrying the status and raw body.
                        switch (response.StatusCode)
                        {
                            case HttpStatusCode.OK:
                                // With no returnType, as for the untyped Post, Put, Patch and
                                // Delete calls, a 200 body is logged but discarded.
                                if (returnType != null)
                                {
                                    return JsonConvert.DeserializeObject(result, returnType);
                                }
                                return null;
                            case HttpStatusCode.NoContent:
                                return null;
                            default:
                                _logger.LogWarning("Request for path {path} fail with status {status} with response body {body}", requestUri, response.StatusCode, result);
                                throw new ApiException(result)
                                {
                                    StatusCode = response.StatusCode,
                                    Content = result
                                };
                        }
                    }
                }
            }
        }

        #endregion
    }
}
