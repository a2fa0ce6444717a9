/*
 * Runs once a PIN has been saved: it initializes app configuration and sets a preference flag. It
 * then keeps the confirmation page up for four seconds before opening the main screen with a
 * cleared back stack.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Core
{
    public class PinCreatedViewModel : BaseViewModel
    {
        public PinCreatedViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        protected override async Task InitializeAsync()
        {
            await AppConfiguration.Initialize();
            Preferences.Set("lck", true);
            await Task.Delay(TimeSpan.FromSeconds(4));
            await _navigationService.NavigateAndClearBackStackAsync<MainViewModel>(null);
        }

        private async Task RequestPermissionsAsync()
        {
        }
    }
}
