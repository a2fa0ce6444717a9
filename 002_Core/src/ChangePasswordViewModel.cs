/*
 * Backs the change-password screen. ChangePasswordCommand checks the three bound password fields
 * in turn and stops at the first problem with a dialog. It then asks for confirmation and only
 * then calls IPasswordChangeService, navigating away on success. BackupRecoveryKeyCommand passes a
 * value from the user session to IRecoveryKeyService and reports the outcome. Both commands set
 * IsBusy around their service call and show the service's message when it fails.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        private string _currentPassword;
        private string _newPassword;
        private string _newPasswordConfirm;

        private readonly IDialogService _dialogService;
        private readonly IPasswordChangeService _passwordChangeService;
        private readonly IFileService _fileService;
        private readonly IUserSessionService _userSessionService;
        private readonly IRecoveryKeyService _recoveryKeyService;
        private readonly IActivatorService _activatorService;

        public ICommand ChangePasswordCommand { get; }

        public ICommand BackupRecoveryKeyCommand { get; }

        public string CurrentPassword
        {
            get => _currentPassword;
            set => SetProperty(ref _currentPassword, value);
        }

        public string NewPassword
        {
            get => _newPassword;
            set => SetProperty(ref _newPassword, value);
        }

        public string NewPasswordConfirm
        {
            get => _newPasswordConfirm;
            set => SetProperty(ref _newPasswordConfirm, value);
        }

        public ChangePasswordViewModel(INavigationService navigationService, 
            IDialogService dialogService,
            IPasswordChangeService passwordChangeService,
            IFileService fileService,
           IUserSessionService userSessionService,
           IRecoveryKeyService recoveryKeyService,
           IActivatorService activatorService)
            : base(navigationService)
        {
            // The commands are created before the service fields are assigned. This works because
            // the lambdas read the fields only when a command executes.
            ChangePasswordCommand = new Command(async () => await ExecuteChangePasswordCommandAsync());
            BackupRecoveryKeyCommand = new Command(async () => await ExecuteBackupRecoveryKeyCommandAsync());

            _dialogService = dialogService;
            _passwordChangeService = passwordChangeService;
            _fileService = fileService;
            _userSessionService = userSessionService;
            _recoveryKeyService = recoveryKeyService;
            _activatorService = activatorService;
        }

        public override Task InitializeAsync(object navigationData)
        {
            return base.InitializeAsync(navigationData);
        }

        private async Task ExecuteChangePasswordCommandAsync()
        {
            // An empty current password and an empty new password show the same PasswordRequired
            // message.
            if (string.IsNullOrEmpty(CurrentPassword))
            {
                await _dialogService.DisplayAsync(Resource.PasswordRequired, Resource.Ok);

                return;
            }

            // This check must stay before ValidatePassword, which passes the value to
            // Regex.IsMatch and would throw on null.
            if (string.IsNullOrEmpty(NewPassword))
            {
                await _dialogService.DisplayAsync(Resource.PasswordRequired, Resource.Ok);
                return;
            }

            // The strength rule comes from the activator, so a new password must meet the same
            // 6-to-16 character, four-class rule used at activation.
            var result = _activatorService.ValidatePassword(NewPassword);

            if (!result.isValid)
            {
                await _dialogService.DisplayAsync(result.msg, Resource.Ok);

                return;
            }

            if (string.IsNullOrEmpty(NewPasswordConfirm))
            {
                await _dialogService.DisplayAsync(Resource.PasswordConfirmationRequired, Resource.Ok);

                return;
            }

            // This runs after the strength check, so a weak password reports WeakPassword even
            // when the confirmation differs. The comparison is ordinal and case-sensitive.
            if (NewPassword != NewPasswordConfirm)
            {
                await _dialogService.DisplayAsync(Resource.ConfirmationPasswordDoNotMatch, Resource.Ok);
                return;
            }

            // Any answer other than Yes returns without calling the service.
            if (!await _dialogService.DisplayAsync(string.Empty, Resource.ConfirmPasswordChange, Resource.Yes, Resource.No))
                return;

            IsBusy = true;
            var changePasswordResult = await _passwordChangeService.ChangePasswordAsync(CurrentPassword, NewPassword);
            IsBusy = false;

            if (!changePasswordResult.success)
            {
                await _dialogService.DisplayAsync(changePasswordResult.msg, Resource.Ok);

                return;
            }

            // Reached only when the service reports success.
            await _navigationService.NavigateAndClearLastAsync<ChangedPasswordViewModel>();
        }

        private async Task ExecuteBackupRecoveryKeyCommandAsync()
        {
            IsBusy = true;
            // BackupAsync receives the session's CertificateSerialNumber as its userId argument.
            // The BackupSaved message appears only when it reports success.
            var result = await _recoveryKeyService.BackupAsync(_userSessionService.UserModel.CertificateSerialNumber);
            IsBusy = false;

            if (!result.success)
            {
                await _dialogService.DisplayAsync(result.msg, Resource.Ok);
                return;
            }

            await _dialogService.DisplayAsync(Resource.BackupSaved, Resource.Ok);
        }
    }
}
