// Stand-in for the Xamarin.FFImageLoading package (not served): no image is loaded or cached here,
// so invalidating the cache has nothing to do.
using System.Threading.Tasks;
using FFImageLoading.Cache;

namespace FFImageLoading.Cache
{
    public enum CacheType { All }
}

namespace FFImageLoading.Work
{
    // What CachedImage.Transformations holds.
    public interface ITransformation { }
}

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Task InvalidateCacheAsync(CacheType cacheType) => Task.CompletedTask;

        public Task InvalidateCacheEntryAsync(string key, CacheType cacheType, bool removeSimilar = false) => Task.CompletedTask;
    }
}
