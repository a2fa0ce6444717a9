/*
 * A Xamarin.Forms page whose constructor only loads its XAML layout.
 */
using Xamarin.Forms;

namespace Core
{
    public partial class BackupPage : ContentPage
    {
		public BackupPage()
		{
			// Builds the XAML-declared controls; must run before using them.
			InitializeComponent();
		}
    }
}
