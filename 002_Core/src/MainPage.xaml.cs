/*
 * Code-behind for a master-detail page whose constructor only loads the XAML-defined layout.
 */
using Xamarin.Forms;

namespace Core
{
    public partial class MainPage : MasterDetailPage
	{
		public MainPage ()
		{
			InitializeComponent ();
		}
	}
}
