/*
 * Shows a circular avatar that displays a cached remote image when it loads and falls back to up
 * to two initials otherwise. Size resizes both the image and the initials element, and Url sets
 * the image source. Each binding-context change hides the image, shows the initials, and takes a
 * name and an image key from the context, whose type picks the rule. It then assigns the key as
 * the image source. The image's success and error handlers later decide which of the two stays
 * visible. A non-null context of any other type throws.
 */
using System;
using FFImageLoading;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Core
{
    public partial class Avatar : Grid
    {
        /// <summary>
        /// The image and the initials change size together, and half the size as corner radius
        /// makes the initials round: Size 40 gives radius 20. Non-float values are ignored.
        /// </summary>
        public static readonly BindableProperty SizeProperty = BindableProperty.Create(
            "Size",
            typeof(float),
            typeof(Avatar),
            0f,
            BindingMode.OneWay,
            null,
            new BindableProperty.BindingPropertyChangedDelegate((bindable, oldValue, newValue) =>
            {
                if (bindable is Avatar avatar)
                {
                    if (newValue is float floatValue)
                    {
                        avatar.image.HeightRequest = floatValue;
                        avatar.image.WidthRequest = floatValue;

                        avatar.initials.HeightRequest = floatValue;
                        avatar.initials.WidthRequest = floatValue;
                        avatar.initials.CornerRadius = floatValue / 2;
                    }
                }
            }
            ));

        /// <summary>
        /// A null new value is skipped, so the previous image source stays in place.
        /// </summary>
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(
"Url",
typeof(string),
typeof(Avatar),
null,
BindingMode.TwoWay,
null,
new BindableProperty.BindingPropertyChangedDelegate((bindable, oldValue, newValue) =>
{
    if (bindable is Avatar avatar)
    {
        if (newValue is string rawUrl)
        {
            avatar.image.Source = rawUrl;
        }
    }
}
));

        #region properties

        public float Size
        {
            get { return (float)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        /// <summary>
        /// Holds the image key from the last binding context; it survives context changes so the
        /// account case can invalidate the previous cache entry.
        /// </summary>
        public string _key;
        #endregion

        public Avatar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Visibility changes are posted to the main thread, since they touch UI elements from an
        /// image-loading callback.
        /// </summary>
        private void image_Success(object sender, CachedImageEvents.SuccessEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                image.IsVisible = true;
                initials.IsVisible = false;
            });
        }

        private void image_Error(object sender, CachedImageEvents.ErrorEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                image.IsVisible = false;
                initials.IsVisible = true;
            });
        }

        /// <summary>
        /// Takes the first letter or digit of each space-separated word, up to two: "  ann-marie
        /// o'neil " gives "AO". Words with no such character are skipped, and null or empty input
        /// leaves the label blank.
        /// </summary>
        private void SetInitials(string fullName)
        {
            var lbl = initials.Content as Label;

            lbl.Text = string.Empty;

            if (string.IsNullOrEmpty(fullName))
            {
                return;
            }

            fullName = fullName.Trim().ToUpper();

            var names = fullName.Split(' ');

            foreach (var name in names)
            {
                var firstChar = GetFirstChar(name);

                if (char.IsLetterOrDigit(firstChar))
                {
                    lbl.Text = string.Format("{0}{1}", lbl.Text, firstChar);

                    if (lbl.Text.Length == 2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a space when the word has no letter or digit, which the caller's letter-or-digit
        /// check then rejects.
        /// </summary>
        private char GetFirstChar(string value)
        {
            foreach (var c in value)
            {
                if (char.IsLetterOrDigit(c))
                {
                    return c;
                }
            }

            return ' ';
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Hide the image and show the initials to avoid blinking
            image.Source = null;
            image.IsVisible = false;
            initials.IsVisible = true;

            switch (BindingContext)
            {
                case MenuWrapper menuItem:
                    SetInitials(menuItem.Name);
                    _key = AvatarHelper.GetApiUrl(menuItem.CertificateSerialNumber);
                    break;
                // Clears the previous key from every cache layer before switching to the account's
                // avatar, so a stale cached image is not reused.
                case MyAccountWrapper userModel:
                    if (!string.IsNullOrEmpty(_key))
                        ImageService.Instance.InvalidateCacheEntryAsync(_key, CacheType.All, true);

                    SetInitials(userModel.Name);
                    _key = userModel.Avatar;
                    break;
                default:
                    {
                        // A null context shows blank initials and returns before the key check;
                        // only unrecognised non-null types reach the exception.
                        if (BindingContext == null)
                        {
                            SetInitials(null);
                            return;
                        }
                        throw new Exception($"The BindingContext type {BindingContext.GetType().Name} is not in switch case");
                    }               
            }

            // Checks if a resource (_key) was retrieved from the BindingContext
            if (!string.IsNullOrEmpty(_key))
            {
                image.Source = _key;
            }
        }
    }
}
