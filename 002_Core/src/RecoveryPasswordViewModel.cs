/*
 * Collects an email or a cellphone and, on continue, navigates to SelectBackupFileViewModel with
 * arguments saying which of the two to search by.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class RecoveryPasswordViewModel : BaseViewModel
    {
        private readonly IRecoveryPasswordService _recoveryPasswordService;
        private readonly IDialogService _dialogService;

        #region Command
        public ICommand ContinueCommand { get; }
        #endregion

        private string _email;
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        private string _cellphone;
        public string Cellphone
        {
            get => _cellphone;
            set => SetProperty(ref _cellphone, value);
        }


        public RecoveryPasswordViewModel(INavigationService navigationService,
            IRecoveryPasswordService recoveryPasswordService, IDialogService dialogService) : base(navigationService)
        {
            // The command can execute only while IsBusy is false at the time the Command checks
            // it.
            ContinueCommand = new Command(async () => await ExecuteContinueCommandAsync(), () => !IsBusy);

            _recoveryPasswordService = recoveryPasswordService;
            _dialogService = dialogService;
        }
        
        private Task ExecuteContinueCommandAsync()
        {
            return _navigationService.NavigateToAsync<SelectBackupFileViewModel>(new SelectBackupFileViewModel.SelectBackupFileViewModelArgs()
            {
                SearchByEmail = !string.IsNullOrWhiteSpace(Email),
                Argument = !string.IsNullOrWhiteSpace(Email) ? Email : Cellphone
            });
        }
    }
}
