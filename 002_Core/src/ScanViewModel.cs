/*
 * Drives a barcode scanning screen through bindable flags for analysis, scanning and busy state,
 * plus the scanned Result. AuthorizeCommand reads Result, so Result must be set before it runs. It
 * sends the text for authorization only if the text parses as a GUID. On success the modal closes
 * and navigation resets to the success view model. A rejected authorization or a non-GUID code
 * shows a dialog and closes the modal. The help overlay flag is toggled on its own, apart from
 * this flow.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZXing;

namespace Core
{
    public class ScanViewModel : BaseViewModel
    {
        #region Fields.

        private readonly IScanService _scanService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Analysis and scanning both start enabled, so scanning is active from construction until
        /// authorization pauses it.
        /// </summary>
        private bool _isAnalyzing = true;
        private bool _isScanning = true;
        private bool _isRunning;
        private Result _result;
        private bool _showHelp;

        #endregion

        #region Properties.

        public bool IsAnalyzing
        {
            get => _isAnalyzing;
            set => SetProperty(ref _isAnalyzing, value);
        }

        public bool IsScanning
        {
            get => _isScanning;
            set => SetProperty(ref _isScanning, value);
        }

        public bool IsRunning
        {
            get => _isRunning;
            set => SetProperty(ref _isRunning, value);
        }

        public Result Result
        {
            get => _result;
            set => SetProperty(ref _result, value);
        }

        public bool ShowHelp
        {
            get => _showHelp;
            set => SetProperty(ref _showHelp, value);
        }

        #endregion

        #region Commands.

        public ICommand AuthorizeCommand { get; }

        public ICommand CloseScanCommand { get; }

        public ICommand CloseHelpCommand { get; }

        #endregion

        #region ScanViewModel

        public ScanViewModel(
            INavigationService navigationService,
            IScanService scanService,
            IDialogService dialogService) : base(navigationService)
        {
            _scanService = scanService;
            _dialogService = dialogService;

            AuthorizeCommand = new Command(async () => await ExecuteAuthorizeCommandAsync());
            CloseScanCommand = new Command(async () => await ExecuteCloseScanCommandAsync());
            CloseHelpCommand = new Command(() => ExecuteCloseHelpCommand());
        }

        private async Task ExecuteCloseScanCommandAsync()
        {
            await _navigationService.CloseModalAsync();
        }

        private void ExecuteCloseHelpCommand()
        {
            // This toggles rather than clears, so the same command can also show the help again.
            ShowHelp = !ShowHelp;
        }

        private async Task ExecuteAuthorizeCommandAsync()
        {
            // Analysis and scanning are paused and the busy flag is raised before any await, so
            // bound views reflect the pause while the code is checked.
            IsAnalyzing = false;
            IsScanning = false;
            IsRunning = true;

            // This throws if Result is null. A URL or a plain number fails the GUID parse and
            // falls through to the error path at the end.
            if (IsGuid(Result.Text))
            {
                var response = await _scanService.AuthorizeAsync(Result.Text).Handle(this);

                // The branch depends on the Success value that comes back from wrapping the call
                // with Handle(this).
                if (response.Success)
                {
                    // Navigation is posted to the main thread, and the method returns at once
                    // without waiting for it. The busy and paused flags are left as they are.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _navigationService.CloseModalAsync();
                        await _navigationService.NavigateAndClearBackStackAsync<ScanSuccessViewModel>();
                    });
                    return;
                }
                else
                {
                    // On a rejected authorization the flags are not restored, because the modal is
                    // closed instead.
                    await _dialogService.DisplayAsync(Resource.ExternalLoginError, Resource.Ok);
                    await _navigationService.CloseModalAsync();
                    return;
                }
            }

            // Only a non-GUID code reaches this point, and the flags are restored before the error
            // dialog is shown.
            IsAnalyzing = true;
            IsScanning = true;
            IsRunning = false;

            Device.BeginInvokeOnMainThread(async () =>
            {
                await _dialogService.DisplayAsync(Resource.NotQRCodeQuamefen, Resource.Ok);
                await _navigationService.CloseModalAsync();
            });
        }

        public bool IsGuid(string value)
        {
            // This returns true for any text that Guid.TryParse accepts, such as 32 hex digits
            // with or without hyphens or braces, and false for null.
            return Guid.TryParse(value, out _);
        }

        #endregion
    }
}
