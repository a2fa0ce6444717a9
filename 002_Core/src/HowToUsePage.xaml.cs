/*
 * Xamarin.Forms page whose contents come from its XAML markup.
 */
namespace Core
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class HowToUsePage : ContentPage
    {
        public HowToUsePage ()
        {
            // Builds the XAML-declared content into this page.
            InitializeComponent ();
        }
    }
}
