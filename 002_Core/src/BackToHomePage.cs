/*
 * Base page whose back button clears the navigation stack and opens the home view model.
 */
using Xamarin.Forms;

namespace Core
{
    public abstract class BackToHomePage : ContentPage
    {
        protected INavigationService _navigationService => IoCContainer.Instance.Resolve<INavigationService>();

        public BackToHomePage()
        {
        }

        protected override bool OnBackButtonPressed()
        {
            _navigationService.NavigateAndClearBackStackAsync<HomeViewModel>(null);
            // Returning true suppresses the default back navigation.
            return true;
        }
    }
}
