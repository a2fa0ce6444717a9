/*
 * Backs an instruction screen with a toggleable flag that is saved under the "drk" preference key.
 * The constructor loads the saved flag. Confirming saves it, closes the current modal and then
 * opens the scan modal.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core
{
    public class InstructionViewModel :BaseViewModel
    {
        bool _dontRemember;
        public bool DontRemember
        {
            get => _dontRemember;
            set => SetProperty(ref _dontRemember, value);
        }

        public ICommand DontRememberCommand { get; }
        public ICommand IUnderstandCommand { get; }

        public InstructionViewModel(INavigationService navigationService) : base(navigationService)
        {
            DontRememberCommand = new Command(() => ExecuteDontRememberCommand());
            IUnderstandCommand = new Command(async () => await ExecuteIUnderstandCommandAsync());
            // Falls back to false when no value has been stored yet.
            DontRemember = Preferences.Get("drk", false);
        }

        public void ExecuteDontRememberCommand()
        {
            DontRemember = !DontRemember;
        }

        public async Task ExecuteIUnderstandCommandAsync()
        {
            // The flag is written only here, so toggling without confirming leaves the stored
            // value unchanged.
            Preferences.Set("drk", DontRemember);
            await _navigationService.CloseModalAsync().Handle(this);
            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android only, a 200 ms pause separates the close and the open.
                await Task.Delay(200).Handle(this);
            }
            await _navigationService.OpenModalAsync<ScanViewModel>().Handle(this);
        }
    }
}
