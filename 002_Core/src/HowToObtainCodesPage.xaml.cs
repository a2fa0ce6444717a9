/*
 * Code-behind for a Xamarin.Forms page whose layout is defined and compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HowToObtainCodesPage : ContentPage
    {
		public HowToObtainCodesPage()
		{
			// Builds the page's XAML content; without it the page stays empty.
			InitializeComponent();
		}
    }
}
