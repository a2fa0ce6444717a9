/*
 * Checks a password and its confirmation, then stores the password on the activation object
 * received at navigation and moves on to the account-creation view model. InitializeAsync supplies
 * that object, so it has to run before the command writes to it. The checks run in a fixed order
 * and stop at the first failure.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class StepThreeViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only by InitializeAsync when the navigation data is an ActivationWrapper; the same
        /// object is passed on to the next view model.
        /// </summary>
        private ActivationWrapper _activation;
        private readonly IActivatorService _activatorService;
        private string _password;
        private string _passwordConfirmation;

        private string _errorPassword;
        private string _errorPasswordConfirmation;

        public string Password { get => _password; set => SetProperty(ref _password, value); }
        public string PasswordConfirmation { get => _passwordConfirmation; set => SetProperty(ref _passwordConfirmation, value); }

        public string ErrorPassword { get => _errorPassword; set => SetProperty(ref _errorPassword, value); }
        public string ErrorPasswordConfirmation { get => _errorPasswordConfirmation; set => SetProperty(ref _errorPasswordConfirmation, value); }

        public ICommand NextStepCommand { get; }

        public StepThreeViewModel(INavigationService navigationService, IActivatorService activatorService) :
            base(navigationService)
        {
            NextStepCommand = new Command(async () => await ExecuteNextStepCommandAsync());
            _activatorService = activatorService;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            if (navigationData is ActivationWrapper activation)
            {
                _activation = activation;
            }
        }

        private async Task ExecuteNextStepCommandAsync()
        {
            // Clearing both errors first means that after each attempt at most one message is
            // shown, because every failed check returns at once.
            ErrorPassword = ErrorPasswordConfirmation = null;
            if (string.IsNullOrEmpty(Password))
            {
                ErrorPassword = Resource.PasswordRequired;
                return;
            }

            // isValid is the pass flag and msg the message shown when it fails.
            var validatePassword = _activatorService.ValidatePassword(Password);
            if (!validatePassword.isValid)
            {
                ErrorPassword = validatePassword.msg;
                return;
            }

            if (string.IsNullOrEmpty(PasswordConfirmation))
            {
                ErrorPasswordConfirmation = Resource.PasswordConfirmationRequired;
                return;
            }

            // Plain string comparison is ordinal and case-sensitive, so "abc" and "ABC" count as a
            // mismatch.
            if (Password != PasswordConfirmation)
            {
                ErrorPasswordConfirmation = Resource.ConfirmationPasswordDoNotMatch;
                return;
            }

            _activation.Password = Password;

            // Clearing the back stack means back navigation cannot return to this page.
            await _navigationService.NavigateAndClearBackStackAsync<CreatingAccountViewModel>(_activation);
        }
    }
}
