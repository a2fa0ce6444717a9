/*
 * Sends the user's two answers and new password to the recovery service as soon as the page is
 * initialized, and keeps the view model busy while the request runs. On success it passes the
 * returned user id to the completed screen, which uses it for the key backup. On failure it shows
 * the service's message and goes back. Navigation data of any other type skips the request, and
 * only base initialization runs.
 */
using System.Threading.Tasks;

namespace Core
{
    public class RequestingNewPasswordViewModel : BaseViewModel
    {
        #region Private Fields
        private readonly IRecoveryPasswordService _recoveryPasswordService;
        private readonly IDialogService _dialogService;
        #endregion

        #region Constructors
        public RequestingNewPasswordViewModel(INavigationService navigationService, IRecoveryPasswordService recoveryPasswordService, IDialogService dialogService) : base(navigationService)
        {
            _recoveryPasswordService = recoveryPasswordService;
            _dialogService = dialogService;
        }
        #endregion

        #region Initialize
        public override async Task InitializeAsync(object navigationData)
        {
            // The failure path returns before base.InitializeAsync runs; the success path runs it
            // after navigating away.
            if (navigationData is UserAnswersAndPasswordWrapper userAnswersAndPassword)
            {
                IsBusy = true;

                // userId is used only when success is true; message is used only when it is false.
                var (userId, success, message) = await _recoveryPasswordService.ChangePasswordAsync(userAnswersAndPassword.AnswerOne, userAnswersAndPassword.AnswerTwo, userAnswersAndPassword.Password);

                if (!success)
                {
                    // Clearing the busy flag ends the animation loop here too. The message is
                    // awaited before navigating back so it is shown over this page.
                    IsBusy = false;
                    await _dialogService.DisplayAsync(message, Resource.Ok);
                    await _navigationService.NavigateBackAsync(true);
                    return;
                }

                IsBusy = false;
                // The id becomes the navigation data for the completed screen, which keeps it only
                // if it is a string.
                await _navigationService.NavigateToAsync<RecoveryPasswordCompletedViewModel>(userId);
            }

            await base.InitializeAsync(navigationData);
        }
        #endregion
    }
}
