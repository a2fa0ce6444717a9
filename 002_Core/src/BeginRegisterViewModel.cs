/*
 * Keeps the licence passed in as navigation data and, when the begin-register command runs,
 * navigates to StepOneViewModel with that same licence as its navigation data.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class BeginRegisterViewModel : BaseViewModel
    {
        public ICommand BeginRegisterCommand;
        
        private LicenceWrapper _licence;
        public LicenceWrapper Licence
        {
            get => _licence;
            set => SetProperty(ref _licence, value);
        }

        public BeginRegisterViewModel(INavigationService navigationService) : base(navigationService)
        {
            BeginRegisterCommand = new Command(async () => await ExecuteBeginRegisterCommand());
        }
        
        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // Any other navigation data, including null, leaves Licence unchanged.
            if (navigationData is LicenceWrapper licence)
                Licence = licence;
        }

        private async Task ExecuteBeginRegisterCommand()
        {
            // Passes the backing field, so null is forwarded if no licence arrived.
            await _navigationService.NavigateAndClearLastAsync<StepOneViewModel>(_licence);
        }
    }
}
