/*
 * Activates an account when this screen is opened with an ActivationWrapper. It passes the wrapper
 * to the activator service, then clears the back stack and opens one of two screens. On failure it
 * shows the returned message with an Ok button and goes to login. On success it goes to backup.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Core
{
    public class CreatingAccountViewModel : BaseViewModel
    {
        private ActivationWrapper _activation;
        private IActivatorService _activatorService;
        private readonly IDialogService _dialogService;

        public CreatingAccountViewModel(INavigationService navigationService,
            IActivatorService activatorService
            , IDialogService dialogService
            ) : base(navigationService)
        {
            _activatorService = activatorService;
            _dialogService = dialogService;
        }
        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // Navigation data of any other type, null included, skips activation, and the screen
            // stays where it is.
            if (navigationData is ActivationWrapper activationWrapper)
            {
                _activation = activationWrapper;
                // The result carries success, msg and userId, and only one of msg or userId is
                // used, depending on success.
                var activateResult = await _activatorService.ActivateAsync(_activation);
                if (!activateResult.success)
                {
                    await _dialogService.DisplayAsync(activateResult.msg, Resource.Ok);
                    await _navigationService
                        .NavigateAndClearBackStackAsync<LoginViewModel>(null);
                }
                else
                {
                    // The new user's id is passed on as the backup screen's navigation data.
                    await _navigationService
                        .NavigateAndClearBackStackAsync<BackupViewModel>(activateResult.userId);
                }

            }

        }
    }
}
