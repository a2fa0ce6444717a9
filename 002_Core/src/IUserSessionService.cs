/*
 * Holds a UserModel; StoreUser is synchronous, while RemoveLocalDataAsync is awaited.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IUserSessionService
    {
        UserModel UserModel { get; }

        Task RemoveLocalDataAsync();

        void StoreUser(UserModel user);
    }
}
