/*
 * Code-behind for a page whose layout is built by InitializeComponent.
 */
using Xamarin.Forms;

namespace Core
{
    public partial class ChangedPasswordPage : ContentPage
    {
        public ChangedPasswordPage()
        {
            InitializeComponent();
        }
    }
}
