/*
 * Code-behind for a XAML content page that only loads its markup-defined layout.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Core
{
	public partial class BackupCompletePage : ContentPage
	{
		public BackupCompletePage()
		{
			// Builds the XAML-declared controls, so they exist only after this call.
			InitializeComponent();
		}
	}
}
