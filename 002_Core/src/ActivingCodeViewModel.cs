using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// The steps the checking screen shows while the licence is looked up.
    /// </summary>
    public enum ActivingCodeType
    {
        ValidatingCode,
        CodeValidated
    }

    /// <summary>
    /// Looks the licence up as soon as the screen opens, with the code passed as navigation data.
    /// </summary>
    public class ActivingCodeViewModel : BaseViewModel
    {
        private readonly IActivatorService _activatorService;
        private readonly IDialogService _dialogService;

        private ActivingCodeType _status;

        public ActivingCodeType Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        public ActivingCodeViewModel(INavigationService navigationService,
            IActivatorService activatorService,
            IDialogService dialogService)
            : base(navigationService)
        {
            _activatorService = activatorService;
            _dialogService = dialogService;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // Any other navigation data leaves the screen showing its first step.
            if (!(navigationData is string code))
                return;

            Status = ActivingCodeType.ValidatingCode;
            var (licence, success, errorMsg) = await _activatorService.GetLicenceAsync(code);
            if (!success)
            {
                // The message is awaited before going back so it is shown over this screen.
                await _dialogService.DisplayAsync(errorMsg, Resource.Ok);
                await _navigationService.NavigateBackAsync(null);
                return;
            }

            Status = ActivingCodeType.CodeValidated;
            // Replaces this screen, so back from the success screen returns to the code entry.
            await _navigationService.NavigateAndClearLastAsync<ActivatorCodeSuccessViewModel>(licence);
        }
    }
}
