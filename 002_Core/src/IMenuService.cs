/*
 * Get is synchronous; ExitAsync returns an unnamed flag and text pair.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IMenuService
    {
        MenuWrapper Get();

        Task<(bool, string)> ExitAsync();
    }
}
