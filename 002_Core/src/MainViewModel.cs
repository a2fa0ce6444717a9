/*
 * View model for the startup page, titled "Main Page", which sets up app configuration when
 * initialized and then moves on to the home view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System;

namespace Core
{
    public class MainViewModel : BaseViewModel
    {
        #region Constructor

        public MainViewModel(INavigationService navigationService) : base(navigationService, "Main Page")
        {
        }

        #endregion

        #region Methods

        protected async override Task InitializeAsync()
        {
            // Awaited first, so home navigation only starts after configuration setup completes.
            await AppConfiguration.Initialize();
            await _navigationService.NavigateAndClearBackStackAsync<HomeViewModel>();
        }

        #endregion
    }
}
