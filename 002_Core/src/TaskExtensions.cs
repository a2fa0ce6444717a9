using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// Turns an awaited call into an ApiResult and never throws: an ApiException keeps the
    /// server's status and body, any other failure is a failed result with its message. With a
    /// view model, IsBusy is true while the call runs.
    /// </summary>
    public static class TaskExtensions
    {
        public static async Task<ApiResult<T>> Handle<T>(this Task<T> task, BaseViewModel viewModel = null)
        {
            if (viewModel != null)
                viewModel.IsBusy = true;
            try
            {
                return ApiResult.Create(await task, true, HttpStatusCode.OK);
            }
            catch (ApiException ex)
            {
                try
                {
                    return ApiResult.Create(default(T), false, ex.StatusCode, ex.Content);
                }
                catch (JsonException)
                {
                    // A 400 body that is not problem-details JSON can't be parsed; the status is
                    // kept without it.
                    return ApiResult.Create(default(T), false, ex.StatusCode);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return ApiResult.Create(default(T), false, default(HttpStatusCode), ex.Message);
            }
            finally
            {
                if (viewModel != null)
                    viewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// A call without a result gives Data true on success.
        /// </summary>
        public static Task<ApiResult<bool>> Handle(this Task task, BaseViewModel viewModel = null) => CompletedAsync(task).Handle(viewModel);

        private static async Task<bool> CompletedAsync(Task task)
        {
            await task;
            return true;
        }
    }
}
