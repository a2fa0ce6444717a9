using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Logs in, registers this device for the account, then asks for a new PIN.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        private readonly ILoginService _loginService;
        private readonly IDialogService _dialogService;

        private string _user;
        private string _password;
        private string _error;

        public ICommand LoginCommand { get; }
        public ICommand RecoveryAccountCommand { get; }
        public ICommand ActivateAccountCommand { get; }

        public string User
        {
            get => _user;
            set => SetProperty(ref _user, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        /// <summary>
        /// Null when there is no error; the page marks both entries red for any other value.
        /// </summary>
        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        public string Version => $"v. {VersionTracking.CurrentVersion}";

        public LoginViewModel(INavigationService navigationService,
            ILoginService loginService,
            IDialogService dialogService)
            : base(navigationService)
        {
            LoginCommand = new Command(async () => await ExecuteLoginCommandAsync());
            RecoveryAccountCommand = new Command(async () => await _navigationService.NavigateToAsync<RecoveryPasswordViewModel>());
            ActivateAccountCommand = new Command(async () => await _navigationService.NavigateToAsync<ActivatorCodeViewModel>());
            _loginService = loginService;
            _dialogService = dialogService;
        }

        private async Task ExecuteLoginCommandAsync()
        {
            Error = null;

            // IsBusy is reset in finally so that early returns never leave the page busy.
            IsBusy = true;
            try
            {
                var (success, error) = await _loginService.LoginAsync(User, Password);
                if (!success)
                {
                    Error = error;
                    return;
                }

                var register = await _loginService.RegisterDeviceAsync();

                // Another device holds the account: it is replaced only when the user agrees.
                if (!register.success && register.error == Resource.UserAlreadyHasRegisteredDevice)
                {
                    if (!await _dialogService.DisplayAsync(register.error, Resource.RemoveAnotherUserDevices, Resource.Yes, Resource.No))
                    {
                        Error = register.error;
                        return;
                    }

                    register = await _loginService.RegisterDeviceAsync(true);
                }

                if (!register.success)
                {
                    // The server may give no readable reason; the entries then still need a text.
                    Error = string.IsNullOrEmpty(register.error) ? Resource.ErrorDeviceRegister : register.error;
                    return;
                }

                // A new session always makes a new PIN; Create is reached only from here.
                await _navigationService.NavigateAndClearBackStackAsync<PinAccessViewModel>(PinAccessType.Create);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
