/*
 * Xamarin.Forms page whose constructor only loads its XAML-defined layout.
 */
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;

namespace Core
{
    public partial class ScanPage : ContentPage
    {
        public ScanPage()
        {
            // Skipping this leaves the page without its markup content.
            this.InitializeComponent();
        }
    }
}
