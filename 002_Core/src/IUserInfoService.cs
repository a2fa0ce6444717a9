/*
 * Loads the client user as a ClientResponse, with no arguments.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IUserInfoService
    {
        Task<ClientResponse> LoadClientUserAsync();
    }
}
