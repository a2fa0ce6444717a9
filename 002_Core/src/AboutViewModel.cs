/*
 * Exposes two bindable commands, each opening a help screen modally through the navigation service
 * passed to the base constructor.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class AboutViewModel : BaseViewModel
    {
        public ICommand HowToUseCommand { get; }

        public ICommand HowToObtainCodesCommand { get; }

        public AboutViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            // Both commands are created once in the constructor, so bindings see fixed instances.
            HowToUseCommand = new Command(async () => await ExecuteHowToUseCommandAsync());
            HowToObtainCodesCommand = new Command(async () => await ExecuteHowToObtainCodesCommandAsync());
        }

        /// <summary>
        /// The modal is chosen by view model type, not by page.
        /// </summary>
        private Task ExecuteHowToUseCommandAsync() => _navigationService.OpenModalAsync<HowToUseViewModel>();

        private Task ExecuteHowToObtainCodesCommandAsync() => _navigationService.OpenModalAsync<HowToObtainCodesViewModel>();
    }
}
