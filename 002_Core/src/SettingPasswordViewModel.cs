/*
 * Drives a screen where the user chooses and confirms a password. InitializeAsync keeps the
 * UserAnswersAndPasswordWrapper passed through navigation. ContinueCommand validates both entries
 * and shows at most one error, through ErrorPassword or ErrorPasswordConfirmation. When every
 * check passes, it writes the password into that wrapper and navigates to
 * RequestingNewPasswordViewModel with it.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class SettingPasswordViewModel : BaseViewModel
    {
        private readonly IActivatorService _activatorService;

        private string _password;
        private string _passwordConfirmation;
        private string _errorPassword;
        private string _errorPasswordConfirmation;
        private UserAnswersAndPasswordWrapper _userAnswersAndPassword;

        public ICommand ContinueCommand { get; }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public string PasswordConfirmation
        {
            get => _passwordConfirmation;
            set => SetProperty(ref _passwordConfirmation, value);
        }

        public string ErrorPassword
        {
            get => _errorPassword;
            set => SetProperty(ref _errorPassword, value);
        }

        public string ErrorPasswordConfirmation
        {
            get => _errorPasswordConfirmation;
            set => SetProperty(ref _errorPasswordConfirmation, value);
        }

        public SettingPasswordViewModel(INavigationService navigationService, IActivatorService activatorService) : base(navigationService)
        {
            ContinueCommand = new Command(async () => await ExecuteContinueCommandAsync());
            _activatorService = activatorService;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            // Other navigation data is ignored and leaves any wrapper stored earlier in place;
            // Continue needs a wrapper stored here before it can succeed.
            if(navigationData is UserAnswersAndPasswordWrapper data)
            {
                _userAnswersAndPassword = data;
            }
        }

        public override async Task NavigationBackAsync(object parameter)
        {
            // Only a boxed true navigates back; false, null or any other type does nothing.
            if(parameter is bool navigateBack && navigateBack)
            {
                await _navigationService.NavigateBackAsync(null);
            }
        }

        private async Task ExecuteContinueCommandAsync()
        {
            // Both messages are cleared first so errors from an earlier attempt disappear; the
            // checks below stop at the first failure.
            ErrorPassword = ErrorPasswordConfirmation = null;

            if (string.IsNullOrEmpty(Password))
            {
                ErrorPassword = Resource.PasswordRequired;
                return;
            }

            // isValid tells whether the password passed the strength rules, and msg holds the
            // message to show when it did not.
            var validateResult = _activatorService.ValidatePassword(Password);
            if(!validateResult.isValid)
            {
                ErrorPassword = validateResult.msg;
                return;
            }

            // Confirmation is checked only after the password passes, so an empty Password with a
            // filled confirmation shows only the required error on Password.
            if (string.IsNullOrEmpty(PasswordConfirmation))
            {
                ErrorPasswordConfirmation = Resource.PasswordConfirmationRequired;
                return;
            }

            // The comparison is ordinal and case-sensitive, so "Secret1" and "secret1" do not
            // match.
            if(Password != PasswordConfirmation)
            {
                ErrorPasswordConfirmation = Resource.ConfirmationPasswordDoNotMatch;
                return;
            }

            // Changes the wrapper received in InitializeAsync, and that same instance is passed on
            // to the next view model.
            _userAnswersAndPassword.Password = Password;
            await _navigationService.NavigateToAsync<RequestingNewPasswordViewModel>(_userAnswersAndPassword);
        }
    }
}
