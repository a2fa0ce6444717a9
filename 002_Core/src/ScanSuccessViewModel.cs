/*
 * Exposes one command that returns the user to the home view model.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class ScanSuccessViewModel : BaseViewModel
    {
        public ICommand HomeCommand { get; }

        public ScanSuccessViewModel(INavigationService navigationService) : base(navigationService)
        {
            HomeCommand = new Command(async () => await ExecuteHomeCommandAsync());
        }

        public async Task ExecuteHomeCommandAsync()
        {
            // Clearing the back stack means back navigation cannot return to this screen or to the
            // ones before it.
            await _navigationService.NavigateAndClearBackStackAsync<HomeViewModel>();
        }
    }
}
