/*
 * Takes a code string; completion carries no result value.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IScanService
    {
        Task AuthorizeAsync(string code);
    }
}
