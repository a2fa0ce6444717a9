// Stand-in for the Xamarin.FFImageLoading.Forms package (not served): an Image with the properties
// and events the XAML sets. No renderer loads images here, so Success and Error are never raised.
using System;
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// The stub derives from Image, so it inherits Image's properties. The package's CachedImage
    /// derives from View instead.
    /// </summary>
    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingDelayProperty =
            BindableProperty.Create(nameof(LoadingDelay), typeof(int?), typeof(CachedImage), null);

        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public static readonly BindableProperty TransformationsProperty =
            BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
                defaultValueCreator: bindable => new List<ITransformation>());

        public int? LoadingDelay
        {
            get => (int?)GetValue(LoadingDelayProperty);
            set => SetValue(LoadingDelayProperty, value);
        }

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }

#pragma warning disable CS0067 // never raised: see the top of the file
        public event EventHandler<CachedImageEvents.SuccessEventArgs> Success;

        public event EventHandler<CachedImageEvents.ErrorEventArgs> Error;
#pragma warning restore CS0067
    }

    public static class CachedImageEvents
    {
        public class SuccessEventArgs : EventArgs { }

        public class ErrorEventArgs : EventArgs { }
    }
}
