using System.IO;
using Xamarin.Essentials;

namespace Core
{
    public static class Constants
    {
        /// <summary>
        /// Folder of the cached avatar images.
        /// </summary>
        public static string Images => Path.Combine(FileSystem.AppDataDirectory, "images");
    }
}
