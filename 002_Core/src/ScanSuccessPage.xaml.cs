/*
 * Code-behind that only loads the page's compiled XAML layout and holds no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanSuccessPage : ContentPage
    {
        public ScanSuccessPage()
        {
            InitializeComponent();
        }
    }
}
