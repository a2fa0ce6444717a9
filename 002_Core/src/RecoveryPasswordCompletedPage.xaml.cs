/*
 * Xamarin.Forms page whose layout is defined in its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    public partial class RecoveryPasswordCompletedPage : ContentPage
    {
        public RecoveryPasswordCompletedPage()
		{
			// Builds the XAML-declared controls; without this call the page stays empty.
			this.InitializeComponent();
		}
    }
}
