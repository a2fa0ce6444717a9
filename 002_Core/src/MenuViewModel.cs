/*
 * Holds the menu data for binding and turns menu taps into navigation or sign-out. Item is loaded
 * from the menu service at construction. While subscribed, it is reloaded whenever a
 * MyAccountViewModel sends the "us" message. The view is expected to pair Subscribe with
 * UnSubscribe, and both use this instance as the subscriber.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class MenuViewModel : BaseViewModel
    {
        readonly IMenuService _menuService;
        readonly IDialogService _dialogService;
        MenuWrapper _item;
        public MenuWrapper Item
        {
            get
            {
                return _item;
            }
            set
            {
                SetProperty(ref _item, value);
            }
        }
        public ICommand MenuCommand { get; }
        public MenuViewModel(
            INavigationService navigationService,
            IDialogService dialogService,
            IMenuService menuService)
            : base(navigationService)
        {
            // The command parameter is a key string that ExecuteMenuCommandAsync matches against
            // its fixed cases.
            MenuCommand = new Command<string>( async (item) => {await ExecuteMenuCommandAsync(item); });
            _dialogService = dialogService;
            _menuService = menuService;
            // Runs after the service fields are set, because Init reads _menuService; calling it
            // earlier would dereference a null field.
            Init();
        }
        void Init()
        {
            // Assigns through the property so that SetProperty can raise change notification and
            // refresh bound views.
            Item = _menuService.Get();
        }
        public void Subscribe()
        {
            MessagingCenter.Subscribe<MyAccountViewModel>(this, "us", sender =>
            {
                Init();
            });
        }
        public void UnSubscribe()
        {
            // Removes only this instance's "us" subscription for MyAccountViewModel, which stops
            // further reloads.
            MessagingCenter.Unsubscribe<MyAccountViewModel>(this, "us");
        }
        async Task ExecuteMenuCommandAsync(string item)
        {
            // Each navigation key clears the back stack, so the chosen page becomes the only
            // entry; unrecognized keys, including null, fall to default and do nothing.
            switch (item)
            {
                case "home":
                    await _navigationService.NavigateAndClearBackStackAsync<HomeViewModel>();
                    break;
                case "account":
                    await _navigationService.NavigateAndClearBackStackAsync<MyAccountViewModel>();
                    break;
                case "config":
                    await _navigationService.NavigateAndClearBackStackAsync<SettingsViewModel>();
                    break;
                case "about":
                    await _navigationService.NavigateAndClearBackStackAsync<AboutViewModel>();
                    break;
                case "help":
                    await _navigationService.NavigateAndClearBackStackAsync<NeedHelpViewModel>();
                    break;
                case "exit":
                    await LogoutAsync();
                    break;
                default:
                    break;
            }
        }
        async Task LogoutAsync()
        {
            // Asks for confirmation first; answering No leaves the session untouched and stays on
            // the current page.
            bool response = await _dialogService.DisplayAsync(string.Empty, Resource.LogoutQuestion, Resource.Yes, Resource.No);
            if (response)
            {
                var (success, error) = await _menuService.ExitAsync();
                if (!success)
                {
                    await _dialogService.DisplayAsync(error, Resource.Back);
                    return;  
                }
                // Reached only after ExitAsync reports success, and it makes the login page the
                // new root.
                await _navigationService.NavigateToRootAsync<LoginViewModel>();
            }
        }
    }
}
