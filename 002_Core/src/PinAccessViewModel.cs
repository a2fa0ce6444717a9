/*
 * Drives a six-digit PIN keypad that serves three flows, chosen by the navigation data: creating a
 * PIN, confirming it, and entering it to unlock. In Create, the typed PIN is passed to a new
 * instance of this view model, which compares the second entry against it. It then offers
 * fingerprint unlock, saves the PIN to secure storage and moves on to PinCreatedViewModel. In
 * Enter, the stored PIN is read and may be replayed digit by digit after a fingerprint match, and
 * five wrong tries block input for one minute. The block's end time is persisted in preferences
 * and counted down by a one-second timer that is started on appearing and stopped on disappearing.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core
{
    public class PinAccessViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IUserSessionService _userSessionService;
        private readonly IAuthorizationService _authorizationService;

        public const int PinLength = 6;
        /// <summary>
        /// Wrong entries allowed in the Enter flow before the one-minute block; the counter lives
        /// only in memory and is reset when the block timer expires.
        /// </summary>
        private const int MaxAttempts = 5;

        private int _attemptsCount;
        /// <summary>
        /// Keeps the block timer repeating; clearing it makes the timer callback return false on
        /// its next tick while the block is still running.
        /// </summary>
        private bool _timer;
        /// <summary>
        /// Stops a second digit from being handled while an earlier one is still awaiting its
        /// delay, comparison or navigation.
        /// </summary>
        private bool _executing;
        private PinAccessType? _pinAccessType;
        /// <summary>
        /// PIN the entry is compared against: the first entry in Confirm mode, the stored PIN in
        /// Enter mode.
        /// </summary>
        private string _pinToConfirm = string.Empty;
        /// <summary>
        /// UTC time at which the block ends; DateTime.MinValue means no block is active.
        /// </summary>
        private DateTime _pinBlocked = DateTime.MinValue;
        private string _pinText = string.Empty;
        private string _pinError = string.Empty;

        private bool _isPinBlocked => _pinBlocked != DateTime.MinValue;

        public string PinText
        {
            get => _pinText;
            set => SetProperty(ref _pinText, value);
        }

        public PinAccessType? PinAccessType
        {
            get => _pinAccessType;
            set => SetProperty(ref _pinAccessType, value);
        }

        public string PinError
        {
            get => _pinError;
            set => SetProperty(ref _pinError, value);
        }

        public ICommand EnterTextCommand { get; }
        public ICommand EraseTextCommand { get; }
        public ICommand ForgetPinCommand { get; }

        public PinAccessViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IUserSessionService userSessionService,
            IAuthorizationService authorizationService)
            : base(navigationService)
        {
            _dialogService = dialogService;
            _userSessionService = userSessionService;
            _authorizationService = authorizationService;
            EnterTextCommand = new Command<string>(async item => await ExecuteEnterTextCommandAsync(item));
            EraseTextCommand = new Command(ExecuteEraseTextCommand);
            ForgetPinCommand = new Command(async () => await ExecuteForgetPinCommandAsync());
        }

        /// <summary>
        /// A string is the PIN from the Create step to confirm. A PinAccessType sets Create or
        /// Enter directly, and only Enter goes on to load the stored PIN and the block state.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            PinError = string.Empty;

            switch (navigationData)
            {
                case string pin: // confirmar pin
                    _pinToConfirm = pin;
                    PinAccessType = Core.PinAccessType.Confirm;
                    break;
                case PinAccessType pinAccessAction:
                    PinAccessType = pinAccessAction; // criar, login
                    if (PinAccessType != Core.PinAccessType.Enter)
                        return;

                    _pinToConfirm = await SecureStorage.GetAsync("pk");
                    // Falls back to MinValue when nothing was saved, meaning no block; a saved end
                    // time makes the countdown resume below.
                    _pinBlocked = Preferences.Get("pbtk", _pinBlocked);

                    if (!_isPinBlocked)
                    {
                        if (Preferences.Get("fpk", false))
                        {
                            if (await CrossFingerprint.Current.IsAvailableAsync(true))
                            {
                                var fingerprint =
                                    await CrossFingerprint.Current.AuthenticateAsync(
                                        new AuthenticationRequestConfiguration(Resource.Auth,
                                            Resource.TouchSensor));
                                // On a match the stored PIN is typed in through the normal entry
                                // path, awaiting each digit with a 20 ms delay, so the dots fill
                                // and the Enter comparison succeeds.
                                if (fingerprint.Authenticated)
                                    foreach (var number in _pinToConfirm)
                                        await ExecuteEnterTextCommandAsync(number.ToString(), 20);
                            }
                        }
                    }
                    else
                    {
                        StartTimerPinBlocked();
                    }

                    break;
            }
        }

        /// <summary>
        /// The entry is cleared each time the page shows, and the countdown resumes if a block is
        /// still set.
        /// </summary>
        public void OnAppearing()
        {
            PinText = string.Empty;
            StartTimerPinBlocked();
        }

        public void OnDisappearing()
        {
            StopTimerPinBlocked();
        }

        /// <summary>
        /// Appends one digit and acts once six are present; the delay lets the page draw the last
        /// dot before any error or navigation.
        /// </summary>
        private async Task ExecuteEnterTextCommandAsync(string text, int delay = 100)
        {
            if (_isPinBlocked || _executing)
                return;

            _executing = true;
            // A full entry left from a failed try is cleared, with its error, on the next digit:
            // with a wrong 123456 on screen, tapping 7 leaves just 7. Create skips this because
            // its entry is cleared on return through NavigationBackAsync.
            if (PinText.Length >= PinLength && PinAccessType != Core.PinAccessType.Create)
            {
                PinError = string.Empty;
                PinText = string.Empty;
            }

            PinText += text;
            await Task.Delay(delay);

            // Every path that returns without navigating resets _executing; after a successful
            // navigation it stays set, but for Create, whose page can be gone back to.
            if (PinText.Length != PinLength)
            {
                _executing = false;
                return;
            }

            switch (PinAccessType)
            {
                case Core.PinAccessType.Create:
                    // The typed PIN is the navigation data, so the next instance starts in Confirm
                    // mode with it as the PIN to match.
                    await _navigationService.NavigateToAsync<PinAccessViewModel>(PinText);
                    _executing = false;
                    break;
                case Core.PinAccessType.Confirm:
                    if (PinText != _pinToConfirm)
                    {
                        PinError = Resource.DiferentPin;
                        _executing = false;
                        return;
                    }

                    // The PIN is saved inside the fingerprint prompt flow, so it is stored before
                    // the back stack is cleared.
                    await RegisterFingerprintAuthAsync();
                    await _navigationService.NavigateAndClearBackStackAsync<PinCreatedViewModel>(null);
                    break;
                case Core.PinAccessType.Enter:
                    if (PinText != _pinToConfirm)
                    {
                        _attemptsCount++;
                        PinError = Resource.InvalidPin;
                        // On the fifth wrong entry the error shows 60 seconds, and the block end
                        // is set one minute ahead, persisted, and its timer started.
                        if (_attemptsCount >= MaxAttempts)
                        {
                            PinError = string.Format(Resource.PinBlocked, 60);
                            SetPinBlockedTime(DateTime.UtcNow.AddMinutes(1));
                        }

                        _executing = false;
                        return;
                    }

                    await _navigationService.NavigateAndClearBackStackAsync<MainViewModel>(null);
                    break;
            }
        }

        private async Task ExecuteForgetPinCommandAsync()
        {
            if (_isPinBlocked)
                return;

            // Local data is removed before returning to login with a cleared back stack; the
            // command is ignored while blocked.
            await _userSessionService.RemoveLocalDataAsync().Handle();
            await _navigationService.NavigateAndClearBackStackAsync<LoginViewModel>(null);
        }

        private void ExecuteEraseTextCommand()
        {
            if (_isPinBlocked)
                return;

            PinError = string.Empty;
            if (PinText.Length == 0)
                return;

            // Drops only the last digit, e.g. 1234 becomes 123.
            PinText = PinText.Remove(PinText.Length - 1);
        }

        public override Task NavigationBackAsync(object parameter)
        {
            // Both error and entry are cleared when navigating back to this page, on the calling
            // (main) thread, since the page redraws its dots on these changes.
            PinError = PinText = string.Empty;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks whether to enable fingerprint unlock when the device supports it. A failed scan
        /// asks again, while No or a missing sensor saves the PIN with fingerprint off.
        /// </summary>
        private async Task RegisterFingerprintAuthAsync()
        {
            if (await CrossFingerprint.Current.IsAvailableAsync(true))
            {
                if (await _dialogService.DisplayAsync(string.Empty, Resource.RegisterFingerprint, Resource.Yes,
                    Resource.No))
                {
                    var fingerprint =
                        await CrossFingerprint.Current.AuthenticateAsync(new AuthenticationRequestConfiguration(
                            Resource.Auth, Resource.TouchSensor));
                    if (fingerprint.Authenticated)
                        await SavePinAsync(true);
                    else
                        await RegisterFingerprintAuthAsync();
                }
                else
                {
                    await SavePinAsync();
                }
            }
            else
            {
                await SavePinAsync();
            }
        }

        private Task SavePinAsync(bool fingerprint = false)
        {
            // The flag read in InitializeAsync decides whether fingerprint login is offered; the
            // PIN is stored under the key read there.
            Preferences.Set("fpk", fingerprint);
            return SecureStorage.SetAsync("pk", PinText);
        }

        /// <summary>
        /// Does nothing unless a block is active. Each second, once the end time passes, the
        /// callback clears the block, entry, error and attempts, then stops. Otherwise it shows the
        /// seconds component of the time left, e.g. 42.7 s left shows 42.
        /// </summary>
        private void StartTimerPinBlocked()
        {
            if (!_isPinBlocked)
                return;

            _timer = true;
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (_pinBlocked <= DateTime.UtcNow)
                {
                    SetPinBlockedTime(DateTime.MinValue);
                    PinError = PinText = string.Empty;
                    _attemptsCount = 0;
                    return false;
                }

                PinError = string.Format(Resource.PinBlocked, (_pinBlocked - DateTime.UtcNow).Seconds);
                return _timer;
            });
        }

        private void StopTimerPinBlocked()
        {
            _timer = false;
        }

        /// <summary>
        /// Persists the end time so a block survives restarts; passing MinValue lifts it, and the
        /// timer start then returns at once.
        /// </summary>
        private void SetPinBlockedTime(DateTime time)
        {
            _pinBlocked = time;
            Preferences.Set("pbtk", _pinBlocked);
            StartTimerPinBlocked();
        }
    }
}
