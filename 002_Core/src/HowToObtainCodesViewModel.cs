/*
 * Exposes a single cancel command that closes the modal through the navigation service passed to
 * the base constructor.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class HowToObtainCodesViewModel : BaseViewModel
    {
		public ICommand CancelCommand { get; }

		public HowToObtainCodesViewModel(INavigationService navigationService) : base(navigationService)
		{
			CancelCommand = new Command(async () => await ExecuteCancelCommandAsync());
		}
		
		private Task ExecuteCancelCommandAsync()
		{
			// Null is passed as the close argument, and the command's lambda awaits the returned
			// task.
			return _navigationService.CloseModalAsync(null);
		}	
    }
}
