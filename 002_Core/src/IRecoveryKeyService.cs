/*
 * Takes a user id and reports success with a message.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IRecoveryKeyService
    {
        Task<(bool success, string msg)> BackupAsync(string userId);
    }
}
