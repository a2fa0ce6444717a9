/*
 * View model for the page shown after a password change. It offers two actions: skip the
 * recovery-key backup, or back it up first. Both actions end in the same logout: the menu service
 * exits, then navigation resets to the login page. The backup uses the certificate serial number
 * of the user stored in the session. A failed backup shows the service's message and leaves the
 * user on this page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class ChangedPasswordViewModel : BaseViewModel
    {
        private readonly IRecoveryKeyService _recoveryKeyService;
        private readonly IUserSessionService _userSessionService;
        private readonly IDialogService _dialogService;
        private readonly IMenuService _menuService;

        public ICommand SkipStepCommand { get; }

        public ICommand BackupRecoveryKeyCommand { get; }


        public ChangedPasswordViewModel(
            INavigationService navigationService,
            IRecoveryKeyService recoveryKeyService,
            IUserSessionService userSessionService,
            IDialogService dialogService,
            IMenuService menuService
            ) 
            : base(navigationService)
        {
            // Each command wraps an async method, so a command's work completes after Execute
            // returns.
            SkipStepCommand = new Command(async () => await ExecuteSkipStepCommandAsync());
            BackupRecoveryKeyCommand = new Command(async () => await ExecuteBackupRecoveryKeyCommandAsync());
            _recoveryKeyService = recoveryKeyService;
            _userSessionService = userSessionService;
            _dialogService = dialogService;
            _menuService = menuService;
        }

        private Task ExecuteSkipStepCommandAsync()
        {
            return LogoutUser();
        }

        private async Task ExecuteBackupRecoveryKeyCommandAsync()
        {
            // IsBusy is true only while the backup call is awaited; it is cleared before any
            // dialog or logout.
            IsBusy = true;

            var (success, message) = await _recoveryKeyService.BackupAsync(_userSessionService.UserModel.CertificateSerialNumber);

            IsBusy = false;

            // On failure the method returns after the dialog, so the user stays here and can retry
            // or skip.
            if (!success)
            {
                await _dialogService.DisplayAsync(message, Resource.Ok);
                return;
            }

            await LogoutUser();
        }

        /// <summary>
        /// Exits through the menu service first, then replaces the navigation stack with the login
        /// page as root.
        /// </summary>
        private async Task LogoutUser()
        {
            await _menuService.ExitAsync();
            await _navigationService.NavigateToRootAsync<LoginViewModel>();
        }
    }
}
