/*
 * Gives the user two ways to leave the screen shown after a password recovery: go straight to
 * login, or back up a recovery key first and then go to login. The user id arrives through
 * InitializeAsync and is kept in a field, so initialization must run before SaveBackupCommand or
 * the backup gets a null id. A failed backup shows the service's message and leaves the user on
 * this screen to retry or skip. Both exits clear the back stack, so Back cannot lead to the
 * recovery screens again.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class RecoveryPasswordCompletedViewModel : BaseViewModel
    {
        #region Private Fields
        private readonly IRecoveryKeyService _recoveryKeyService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Set only from string navigation data; otherwise it keeps its earlier value, which starts
        /// as null.
        /// </summary>
        private string _userid;
        #endregion

        #region Commands
        public ICommand SkipAndFinishCommand { get; }
        public ICommand SaveBackupCommand { get; }
        #endregion

        #region Constructors
        public RecoveryPasswordCompletedViewModel
        (
            INavigationService navigationService, IRecoveryKeyService recoveryKeyService, IDialogService dialogService) : base(navigationService)
        {
            SkipAndFinishCommand = new Command(async () => await ExecuteSkipAndFinishCommandAsync());
            SaveBackupCommand = new Command(async () => await ExecuteSaveBackupCommandAsync());

            _recoveryKeyService = recoveryKeyService;
            _dialogService = dialogService;
        }
        #endregion

        #region Initialize
        public override Task InitializeAsync(object navigationData)
        {
            // Any other payload type, including null, is ignored here and still passed on to the
            // base.
            if (navigationData is string userId)
            {
                _userid = userId;
            }

            return base.InitializeAsync(navigationData);
        }
        #endregion

        #region Command
        private async Task ExecuteSkipAndFinishCommandAsync()
        {
            await _navigationService.NavigateAndClearBackStackAsync<LoginViewModel>();
        }

        private async Task ExecuteSaveBackupCommandAsync()
        {
            var (success, message) = await _recoveryKeyService.BackupAsync(_userid);

            // On failure the early return keeps this screen open, so the user can retry the backup
            // or choose skip.
            if (!success)
            {
                await _dialogService.DisplayAsync(message, Resource.Ok);
                return;
            }

            await _navigationService.NavigateAndClearBackStackAsync<LoginViewModel>();
        }
        #endregion
    }
}
