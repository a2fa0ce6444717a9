/*
 * A page compiled from XAML that derives from BackToHomePage and builds its markup when
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : BackToHomePage
    {
        public AboutPage()
        {
            // Creates the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
