/*
 * Code-behind for the XAML page shown after a PIN is saved; it only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinCreatedPage : ContentPage
    {
        public PinCreatedPage()
        {
            InitializeComponent();
        }
    }
}
