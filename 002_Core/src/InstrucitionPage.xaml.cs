/*
 * Page whose constructor only loads its XAML layout, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstrucitionPage : ContentPage
	{
		public InstrucitionPage ()
		{
			InitializeComponent ();
		}
	}
}
