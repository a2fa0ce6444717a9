using System;
using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// Shows the validated code for a moment, then starts the registration with the licence.
    /// </summary>
    public class ActivatorCodeSuccessViewModel : BaseViewModel
    {
        public ActivatorCodeSuccessViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // Only a licence moves on; BeginRegister needs it for the registration steps.
            if (navigationData is LicenceWrapper licence)
            {
                await Task.Delay(TimeSpan.FromSeconds(3));
                await _navigationService.NavigateAndClearLastAsync<BeginRegisterViewModel>(licence);
            }
        }
    }
}
