/*
 * Code-behind for a Xamarin.Forms page whose controls are built from its paired XAML file.
 */
using Xamarin.Forms;


namespace Core {
	public partial class ChangePasswordPage : ContentPage {
		public ChangePasswordPage() {
			InitializeComponent();
		}
	}
}
