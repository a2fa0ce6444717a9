/*
 * Saves the given bytes; the awaited result is a string.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface IFileService
    {
        Task<string> SaveFile(byte[] file);
    }
}
