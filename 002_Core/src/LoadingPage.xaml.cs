/*
 * Page that only loads its layout from XAML.
 */
using Xamarin.Forms;

namespace Core
{
    public partial class LoadingPage : ContentPage
    {
        public LoadingPage()
        {
            InitializeComponent();
        }
    }
}
