/*
 * Implements IFileService; SaveFile returns an empty string for any input.
 */
using System.Threading.Tasks;

namespace Core
{
    public class FileService : IFileService
    {
        public FileService()
        {
        }

        public async Task<string> SaveFile(byte[] file)
            => string.Empty;
    }
}
