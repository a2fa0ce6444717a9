/*
 * Sets up the screen shown after email confirmation: InitializeAsync turns the navigation data
 * into EmailNotConfirmed, which NextCommand then reads to pick the next screen.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class EmailConfirmViewModel : BaseViewModel
    {
        public readonly ICommand NextCommand;

        bool _emailNotConfirmed;
        public bool EmailNotConfirmed
        {
            get => _emailNotConfirmed;
            set => SetProperty(ref _emailNotConfirmed, value);
        }

        public EmailConfirmViewModel(INavigationService navigationService) : base(navigationService)
        {
            NextCommand = new Command(async () => await ExecuteNextCommand());
        }

        public override Task InitializeAsync(object navigationData)
        {
            // Only an explicit false marks the email unconfirmed; null or non-bool data leaves the
            // flag false.
            EmailNotConfirmed = navigationData is bool isConfirmed && !isConfirmed;

            return base.InitializeAsync(navigationData);
        }

        public async Task ExecuteNextCommand()
        {
            // Unconfirmed leads to account creation with true, otherwise to backup with null; both
            // clear the back stack.
            if (EmailNotConfirmed)
                await _navigationService.NavigateAndClearBackStackAsync<CreatingAccountViewModel>(true);
            else
                await _navigationService.NavigateAndClearBackStackAsync<BackupViewModel>(null);
        }
    }
}
