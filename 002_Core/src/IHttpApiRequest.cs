/*
 * Generic calls give the response as TResponse; the others give only a Task. TaskExtensions.Handle
 * turns a thrown ApiException into a failed ApiResult that keeps the status and body.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// Calls the API relative to AppConfiguration.ApiUrl; a failed status throws ApiException.
    /// </summary>
    public interface IHttpApiRequest
    {
        /// <summary>
        /// headers defaults to null; GetAuthorizationHeaderAsync returns a dictionary of this same
        /// shape.
        /// </summary>
        Task<TResponse> PostAsync<TResponse>(string requestUri, object body, Dictionary<string, string> headers = null);

        Task PostAsync(string requestUri, object body, Dictionary<string, string> headers = null);

        Task PatchAsync(string requestUri, object body, Dictionary<string, string> headers = null);

        Task DeleteAsync(string requestUri, Dictionary<string, string> headers = null);

        Task<TResponse> GetAsync<TResponse>(string requestUri, Dictionary<string, string> headers = null);
    }
}
