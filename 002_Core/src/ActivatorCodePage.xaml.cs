/*
 * Keeps the activation button enabled and solid green only while the code entry holds text. The
 * text-change handler is attached when the page appears and detached when it disappears, so
 * repeated visits do not stack subscriptions.
 */
using Autofac;

using Xamarin.Forms;
using Xamarin.Essentials;

namespace Core
{
    public partial class ActivatorCodePage : ContentPage
    {
        private ActivatorCodeViewModel ViewModel => BindingContext as ActivatorCodeViewModel;
        public bool _continueAnimation;
        public ActivatorCodePage()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            entryCode.TextChanged += CustomEntry_TextChanged;

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            entryCode.TextChanged -= CustomEntry_TextChanged;

            base.OnDisappearing();
        }

        private void CustomEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any single character enables the button, and clearing the entry disables it again.
            if (e.NewTextValue.Length > 0)
            {
                activeBtn.IsEnabled = true;
                activeBtn.BackgroundColor = Color.FromHex("#00b22e");
            }
            else
            {
                activeBtn.IsEnabled = false;
                // The same green with a 0x66 alpha prefix, so the disabled button is drawn
                // semi-transparent.
                activeBtn.BackgroundColor = Color.FromHex("#6600b22e");
            }
        }
    }
}
