using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class ConcludeActivationViewModel : BaseViewModel
    {
        public ICommand ConcludeActivationCommand { get; }

        public ConcludeActivationViewModel(INavigationService navigationService) : base(navigationService)
        {
            ConcludeActivationCommand = new Command(async () => await ExecuteConcludeActivationCommandAsync());
        }

        private Task ExecuteConcludeActivationCommandAsync()
        {
            // The activated account logs in from a fresh stack, so back cannot reach the
            // activation screens.
            return _navigationService.NavigateAndClearBackStackAsync<LoginViewModel>(null);
        }
    }
}
