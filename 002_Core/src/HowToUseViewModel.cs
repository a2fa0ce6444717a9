/*
 * Gives a view model whose cancel command closes its modal through the navigation service kept by
 * the base class.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class HowToUseViewModel : BaseViewModel
    {
        public ICommand CancelCommand { get; }
        public HowToUseViewModel(INavigationService navigationService)
            : base(navigationService)
        {
			// Wraps the async close in a command so bound controls can trigger it.
			CancelCommand = new Command(async () => await ExecuteCancelCommandAsync());
        }
		private async Task ExecuteCancelCommandAsync()
		{
			await _navigationService.CloseModalAsync(this);
		}
	}
}
