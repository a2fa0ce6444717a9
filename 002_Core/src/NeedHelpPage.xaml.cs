using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NeedHelpPage : BackToHomePage
    {
        /// <summary>
        /// Holds the bar colour read on the last OnAppearing under a MasterDetailPage; it stays
        /// default until then.
        /// </summary>
        private Color _backGroundDefault;
        public NeedHelpPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Detail, or MainPage itself, is cast to NavigationPage; any other page type throws
            // InvalidCastException.
            if (Application.Current.MainPage is MasterDetailPage)
            {
                // The colour must be read before it is overwritten so OnDisappearing can put it
                // back.
                _backGroundDefault = ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).BarBackgroundColor;

                ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).BarBackgroundColor = (Color)Application.Current.Resources["colorBackgroundPage"];
            }
            else
            {
                ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = (Color)Application.Current.Resources["colorBackgroundPage"];
            }

        }

        protected override void OnDisappearing()
        {
            // The colour is restored only in the MasterDetailPage layout, matching where it was
            // saved.
            if (Application.Current.MainPage is MasterDetailPage)
            {
                ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).BarBackgroundColor = _backGroundDefault;
            }

            base.OnDisappearing();
        }
    }
}
