/*
 * A Xamarin.Forms page whose content is loaded from XAML when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Core
{
	public partial class ActivatorCodeSuccessPage : ContentPage
	{
		public ActivatorCodeSuccessPage()
		{
			InitializeComponent();
		}
	}
}
