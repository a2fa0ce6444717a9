/*
 * Account reads and edits; after each successful change, MyAccountViewModel calls
 * GetUserAsync(true) to reload.
 */
using Plugin.Media.Abstractions;
using System.Threading.Tasks;

namespace Core
{
    public interface IMyAccountService
    {
        Task<MyAccountWrapper> GetUserAsync(bool forceSync);

        /// <summary>
        /// Takes both fields; MyAccountViewModel passes the unchanged one as last loaded.
        /// </summary>
        Task<(bool Success, string Message)> UpdateAccountAsync(string name, string email);

        Task<(bool Success, string Message)> UpdateAccountAsync(MediaFile avatar);

        Task<(bool Success, string Message)> DeleteAvatarAsync();
    }
}
