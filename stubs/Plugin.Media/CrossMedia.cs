// Stand-in for the Xam.Plugin.Media package (not served): no camera here; picking a photo returns
// the file the host names in APP_PICK_PHOTO, none when it names none (the user cancelled).
using System;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        Task<MediaFile> PickPhotoAsync();
    }

    public class MediaFile
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new NoCamera();

        private sealed class NoCamera : IMedia
        {
            // Read at call time.
            public Task<MediaFile> PickPhotoAsync()
            {
                var path = Environment.GetEnvironmentVariable("APP_PICK_PHOTO");
                return Task.FromResult(string.IsNullOrEmpty(path) ? null : new MediaFile(path));
            }
        }
    }
}
