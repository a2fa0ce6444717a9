/*
 * View model for a backup screen that keeps the user id it receives on navigation and exposes two
 * commands. Saving asks the recovery key service to back up for that id: on failure it shows the
 * returned error in a dialog, and on success it goes to the backup-complete screen. Completing the
 * account goes to the conclude-activation screen. InitializeAsync must run with a string before
 * saving, or the backup is requested with a null id.
 */
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Core
{
    public class BackupViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only when navigation data is a string; any other data leaves the earlier value, null
        /// at first.
        /// </summary>
        private string _userId;
        private readonly IDialogService _dialogService;
        private readonly IRecoveryKeyService _recoveryKeyService;

        public ICommand CompleteAccountCommand { get; }
        public ICommand SaveBackupCommand { get; }

        public BackupViewModel(INavigationService navigationService, IDialogService dialogService, IRecoveryKeyService recoveryKeyService) : base(navigationService)
        {
            CompleteAccountCommand = new Command(async () => await ExecuteCompleteAccountCommandAsync());
            SaveBackupCommand = new Command(async () => await ExecuteSaveBackupCommandAsync());
            _dialogService = dialogService;
            _recoveryKeyService = recoveryKeyService;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            if (navigationData is string userId)
            {
                _userId = userId;
            }
        }

        #region private helpers

        private async Task ExecuteCompleteAccountCommandAsync()
        {
            await _navigationService.NavigateAndClearBackStackAsync<ConcludeActivationViewModel>(null);
        }

        private async Task ExecuteSaveBackupCommandAsync()
        {
            var (success, errorMessage) = await _recoveryKeyService.BackupAsync(_userId);
            // On failure the screen stays put, so the user can run the save command again.
            if (!success)
            {
                await _dialogService.DisplayAsync(errorMessage, Resource.Ok);
                return;
            }
            await _navigationService.NavigateAndClearBackStackAsync<BackupCompleteViewModel>(null);
        }
#endregion
    }
}
