using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// HomeViewModel.OnDisappearing is not called from here: it closes the app window, and
        /// this page disappears whenever the scan modal covers it.
        /// </summary>
        public HomePage()
        {
            InitializeComponent();
        }
    }
}
