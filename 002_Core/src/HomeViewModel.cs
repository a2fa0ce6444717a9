/*
 * A home-screen view model whose two commands open modal pages through the inherited navigation
 * service, with the scan command picking its page from a stored "drk" preference. Initialization
 * asks for camera permission before running the base initialization, and disappearing asks the
 * current process to close its main window.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;

namespace Core
{
    public class HomeViewModel : BaseViewModel
    {
        public ICommand ScanCommand { get; }
        public ICommand TapCommand { get; }

        public HomeViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            ScanCommand = new Command(async () => await ExecuteScanCommandAsync());
            TapCommand = new Command(async () => await ExecuteTapCommandAsync());
        }

        private Task ExecuteTapCommandAsync()
        {
            return _navigationService.OpenModalAsync<HowToUseViewModel>();
        }

        protected override async Task InitializeAsync()
        {
            // The permission result is not checked, so base initialization runs whether access is
            // granted or denied.
            await Permissions.RequestAsync<Permissions.Camera>();
            await base.InitializeAsync();
        }

        private async Task ExecuteScanCommandAsync()
        {
            // A missing "drk" key reads as false, so the instruction modal opens until that
            // preference is stored as true.
            if (!Preferences.Get("drk", false))
            {
                await _navigationService.OpenModalAsync<InstructionViewModel>();
            }
            else
            {
                await _navigationService.OpenModalAsync<ScanViewModel>();
            }
        }

        public void OnDisappearing()
        {
            System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
        }
    }
}
