/*
 * Recolours the navigation bar while this help page is shown, then puts the earlier colour back.
 * On appearing it saves the current bar colour of the NavigationPage in a field, then applies the
 * colorBackgroundPage resource. That NavigationPage is either the main page itself or the Detail
 * of a MasterDetailPage. On disappearing it writes the saved colour back.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NeedHelpPage : BackToHomePage
    {
        /// <summary>
        /// Holds the bar colour read on the last OnAppearing; it stays default until then.
        /// </summary>
        private Color _backGroundDefault;
        public NeedHelpPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Any other kind of main page, or a Detail that is not a NavigationPage, makes the
            // cast throw InvalidCastException.
            if (Application.Current.MainPage is MasterDetailPage)
            {
                // Reading the colour before overwriting it is what lets OnDisappearing restore the
                // earlier colour.
                _backGroundDefault = ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).BarBackgroundColor;

                ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).BarBackgroundColor = (Color)Application.Current.Resources["colorBackgroundPage"];
            }
            else
            {
                _backGroundDefault = ((NavigationPage)Application.Current.MainPage).BarBackgroundColor;
                ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = (Color)Application.Current.Resources["colorBackgroundPage"];
            }

        }

        protected override void OnDisappearing()
        {
            // The colour is restored in the layout it was saved in.
            if (Application.Current.MainPage is MasterDetailPage)
            {
                ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).BarBackgroundColor = _backGroundDefault;
            }
            else
            {
                ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = _backGroundDefault;
            }

            base.OnDisappearing();
        }
    }
}
