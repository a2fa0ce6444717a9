// Stand-in for the Xamarin.FFImageLoading.Transformations package (not served): a marker the XAML
// adds to CachedImage.Transformations; nothing is drawn here.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation { }
}
