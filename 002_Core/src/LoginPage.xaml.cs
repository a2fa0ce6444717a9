/*
 * Code-behind for a XAML-defined Xamarin.Forms page, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            // Loads the page's XAML and creates the controls it declares.
            InitializeComponent();
        }
    }
}
