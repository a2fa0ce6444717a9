/*
 * Keeps image bytes as files named by key inside Constants.Images. The static constructor creates
 * that folder, and RemoveAll creates it again after deleting it. GetApiUrl builds the remote photo
 * address from a serial number.
 */
using System.IO;
using Xamarin.Essentials;

namespace Core
{
    public static class AvatarHelper
    {
        static AvatarHelper()
        {
            Init();
        }

        public static void StoreImage(string key, Stream value)
        {
            // Only a MemoryStream is stored; any other stream type is ignored and never read.
            if (value is MemoryStream m)
                StoreImage(key, m.ToArray());

        }

        public static void StoreImage(string key, byte[] value)
        {
            // A null array, or one exactly 34 bytes long, is not written, and any existing file
            // for the key stays as it was.
            if (value is null || value.Length == 34)
                return;

            var path = Path.Combine(Constants.Images, key);

            if (File.Exists(path))
                File.Delete(path);

            File.WriteAllBytes(path, value);
        }


        public static string GetLocalPath(string key)
        {
            var path = Path.Combine(Constants.Images, key);

            if (File.Exists(path))
                return path;

            // Null means no local file exists for this key.
            return null;
        }

        public static void RemoveAll()
        {
            Directory.Delete(Constants.Images, true);
            // Recreates the empty folder, because File.WriteAllBytes fails when the target
            // directory is missing.
            Init();
        }

        private static void Init()
        {
            if (!Directory.Exists(Constants.Images))
                Directory.CreateDirectory(Constants.Images);
        }

        public static string GetApiUrl(string certificateSerialNumber) => AppConfiguration.ApiUrl + $"/api/client/photo?r=" + certificateSerialNumber;
    }

}
