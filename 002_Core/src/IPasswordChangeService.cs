/*
 * Needs the current password with the new one; returns a flag and message.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IPasswordChangeService
    {
        Task<(bool success, string msg)> ChangePasswordAsync(string currentPassword, string newPassword);
    }
}
