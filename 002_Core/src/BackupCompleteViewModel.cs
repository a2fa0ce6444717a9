/*
 * Presents a file whose path was left in the application properties, then lets the user move on.
 * Initialization reads the path, opens or shares it, and deletes the entry so it is shown once.
 * The continue command works on its own, navigating forward with history cleared.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core
{
    public class BackupCompleteViewModel : BaseViewModel
    {
        public ICommand ContinueCommand { get; }

        public BackupCompleteViewModel(INavigationService navigationService)
            : base(navigationService)
        {           
            ContinueCommand = new Command(async () => await ExecuteContinueCommandAsync());
        }

        protected override async Task InitializeAsync()
        {
            if (Application.Current.Properties.ContainsKey("rkfp"))
            {
                var path = Application.Current.Properties["rkfp"].ToString();

                // iOS opens the file through the launcher and Android offers it through the share
                // sheet. Other platforms show nothing, but the entry is still removed.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Launcher.OpenAsync(new OpenFileRequest
                    {
                        Title = Path.GetFileName(path),
                        File = new ReadOnlyFile(path)
                    });
                }
                else if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await Share.RequestAsync(new ShareFileRequest
                    {
                        Title = Path.GetFileName(path),
                        File = new ShareFile(path)
                    });
                }

                // Removal runs only after the open or share call completes, so an exception there
                // leaves the path for the next initialization.
                Application.Current.Properties.Remove("rkfp");
            }

            await base.InitializeAsync();
        }

        private Task ExecuteContinueCommandAsync()
        {
            return _navigationService.NavigateAndClearBackStackAsync<ConcludeActivationViewModel>(null);            
        }
    }
}
