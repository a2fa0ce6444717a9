/*
 * Backs a settings screen with two toggles kept in Preferences and a command that navigates to the
 * password change screen. The fingerprint toggle, stored under "fpk", turns on only after the
 * sensor reports available and the user authenticates. The other toggle is stored under "drk" with
 * its meaning inverted.
 */
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core
{
    public class SettingsViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;

        private bool _isFingerprintToggled;
        private bool _isDontRememberToggled;

        public bool IsFingerprintToggled
        {
            get => _isFingerprintToggled;
            set => SetProperty(ref _isFingerprintToggled, value);
        }

        public bool IsDontRememberToggled
        {
            get => _isDontRememberToggled;
            set => SetProperty(ref _isDontRememberToggled, value);
        }

        public ICommand FingerprintToggledCommand { get; }
        public ICommand DontRememberToggledCommand { get; }
        public ICommand ChangePasswordCommand { get; }

        public SettingsViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService)
        {
            _dialogService = dialogService;
            FingerprintToggledCommand = new Command<bool>(async (isToggled) => await ExecuteFingerprintToggledCommandAsync(isToggled));
            DontRememberToggledCommand = new Command<bool>((isToggled) => ExecuteDontRememberToggledCommand(isToggled));
            ChangePasswordCommand = new Command(async () => await ExecuteChangePasswordCommandAsync());
        }

        protected override Task InitializeAsync()
        {
            // The shown value negates the stored flag, so a stored false appears as on.
            IsDontRememberToggled = !Preferences.Get("drk", false);
            IsFingerprintToggled = Preferences.Get("fpk", false);

            return base.InitializeAsync();
        }

        private async Task ExecuteFingerprintToggledCommandAsync(bool isToggled)
        {
            // Returns early when the toggle already matches the stored flag, so no prompt is
            // shown.
            if (isToggled == Preferences.Get("fpk", false))
                return;

            // Turning the setting off needs no authentication.
            if (!isToggled)
            {
                SetSettingPin(false);
                return;
            }


            // When the sensor is unavailable, the user is told and the setting is forced off.
            if (!await CrossFingerprint.Current.IsAvailableAsync(true))
            {
                await _dialogService.DisplayAsync(Resource.SettingPinNotAvaliable, Resource.Ok);
                SetSettingPin(false);
                return;
            }

            var result = await CrossFingerprint.Current.AuthenticateAsync(new AuthenticationRequestConfiguration(Resource.Auth, Resource.TouchSensor));
            // A failed or cancelled authentication stores false and flips the toggle back off.
            SetSettingPin(result.Authenticated);
        }

        private void ExecuteDontRememberToggledCommand(bool isToggled)
        {
            // Stores the inverse, matching the negation applied on load.
            Preferences.Set("drk", !isToggled);
        }

        private async Task ExecuteChangePasswordCommandAsync()
            => await _navigationService.NavigateToAsync<ChangePasswordViewModel>();


        /// <summary>
        /// Writes the preference first, then updates the bound property so the screen shows what
        /// was stored.
        /// </summary>
        private void SetSettingPin(bool isEnable)
        {
            Preferences.Set("fpk", isEnable);
            IsFingerprintToggled = isEnable;
        }
    }
}
