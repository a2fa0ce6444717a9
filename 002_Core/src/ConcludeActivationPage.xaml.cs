/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConcludeActivationPage : ContentPage
    {
        public ConcludeActivationPage()
        {
            // Builds the XAML-declared controls, which exist only after this call runs.
            InitializeComponent();
        }
    }
}
