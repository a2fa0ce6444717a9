using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Takes the activation code; only a well-formed code goes on to the checking screen.
    /// </summary>
    public class ActivatorCodeViewModel : BaseViewModel
    {
        private readonly IActivatorService _activatorService;

        private string _licenseCode;
        private string _error;

        public ICommand NextCommand { get; }

        public string LicenseCode
        {
            get => _licenseCode;
            set => SetProperty(ref _licenseCode, value);
        }

        /// <summary>
        /// Null when there is no error; the page marks the entry red for any other value.
        /// </summary>
        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        public ActivatorCodeViewModel(INavigationService navigationService, IActivatorService activatorService)
            : base(navigationService)
        {
            NextCommand = new Command(async () => await ExecuteNextCommandAsync());
            _activatorService = activatorService;
        }

        private async Task ExecuteNextCommandAsync()
        {
            Error = null;

            var (isValid, msg) = _activatorService.ValidateCode(LicenseCode);
            if (!isValid)
            {
                Error = msg;
                return;
            }

            // The licence itself is looked up on the checking screen, which comes back here on
            // failure.
            await _navigationService.NavigateToAsync<ActivingCodeViewModel>(LicenseCode);
        }
    }
}
