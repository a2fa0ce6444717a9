using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Media;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Shows the account and saves each change as it is made; the menu is told through the "us"
    /// message so it shows the same values.
    /// </summary>
    public class MyAccountViewModel : BaseItemViewModel<MyAccountWrapper>
    {
        private readonly IMyAccountService _myAccountService;
        private readonly IDialogService _dialogService;

        // The values last loaded, so leaving a field unchanged sends nothing.
        private string _name;
        private string _email;

        public ICommand SaveAccountCommand { get; }
        public ICommand AvatarOptionSelectedCommand { get; }

        public MyAccountViewModel(INavigationService navigationService,
            IMyAccountService myAccountService,
            IDialogService dialogService)
            : base(navigationService)
        {
            // The parameter says which field was left: true for the e-mail, false for the name.
            SaveAccountCommand = new Command<bool>(async isEmail => await ExecuteSaveAccountCommandAsync(isEmail));
            AvatarOptionSelectedCommand = new Command(async () => await ExecuteAvatarOptionSelectedCommandAsync());
            _myAccountService = myAccountService;
            _dialogService = dialogService;
        }

        protected override Task<MyAccountWrapper> LoadDataAsync() => _myAccountService.GetUserAsync(true);

        protected override Task SetDataLoadedAsync(MyAccountWrapper data)
        {
            _name = data.Name;
            _email = data.Email;
            return base.SetDataLoadedAsync(data);
        }

        private async Task ExecuteSaveAccountCommandAsync(bool isEmail)
        {
            if (isEmail ? Item.Email == _email : Item.Name == _name)
                return;

            // Only the field that was left is sent; the other keeps its saved value.
            var (success, message) = isEmail
                ? await _myAccountService.UpdateAccountAsync(_name, Item.Email)
                : await _myAccountService.UpdateAccountAsync(Item.Name, _email);

            if (!success)
            {
                await _dialogService.DisplayAsync(message, Resource.Ok);
                // Shows the saved values again in place of the refused one.
                await SetDataLoadedAsync(await _myAccountService.GetUserAsync(false));
                return;
            }

            await ReloadAsync();
        }

        private async Task ExecuteAvatarOptionSelectedCommandAsync()
        {
            var option = await _dialogService.DisplayAsync(Resource.ChangePhoto, Resource.Cancel, null,
                Resource.PickPhoto, Resource.DeletePhoto);

            // A negative index means the sheet was dismissed.
            if (option < 0)
                return;

            // The photo calls do not catch server errors, so a refusal arrives as an exception.
            try
            {
                (bool Success, string Message) result;
                if (option == 0)
                {
                    var photo = await CrossMedia.Current.PickPhotoAsync();
                    // No file means the user cancelled the picker.
                    if (photo == null)
                        return;

                    result = await _myAccountService.UpdateAccountAsync(photo);
                }
                else
                {
                    result = await _myAccountService.DeleteAvatarAsync();
                }

                if (!result.Success)
                {
                    await _dialogService.DisplayAsync(result.Message, Resource.Ok);
                    return;
                }
            }
            catch (Exception)
            {
                await _dialogService.DisplayAsync(option == 0 ? Resource.ErrorSavingImage : Resource.ErrorDeleteImage, Resource.Ok);
                return;
            }

            await ReloadAsync();
        }

        /// <summary>
        /// Takes the server's copy into the session first, so the menu reads the new values.
        /// </summary>
        private async Task ReloadAsync()
        {
            await SetDataLoadedAsync(await _myAccountService.GetUserAsync(true));
            MessagingCenter.Send(this, "us");
        }
    }
}
