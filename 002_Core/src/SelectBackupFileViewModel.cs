/*
 * Lets the user choose a recovery backup file and then walks through the password-recovery steps
 * with it. A file pick accepts only names ending in ".mbkp", shows the name and keeps the file's
 * raw bytes as the recovery key. Continue looks up recovery information by email or phone, as
 * chosen by the navigation arguments. It then resolves the challenge with those bytes, fetches the
 * questions and navigates to the questions screen. Continue relies on _args, set by
 * InitializeAsync, and on _recoveryKey, set by an earlier successful pick.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core
{
    public class SelectBackupFileViewModel : BaseViewModel
    {
        #region Properties

        private bool _backupValid;
        public bool BackupValid
        {
            get => _backupValid;
            set => SetProperty(ref _backupValid, value);
        }

        /// <summary>
        /// Set to true only when the picked file has the ".mbkp" extension, and reset to false at
        /// the start of every search.
        /// </summary>
        private bool _backupSelectedValid;
        public bool BackupSelectedValid
        {
            get => _backupSelectedValid;
            set => SetProperty(ref _backupSelectedValid, value);
        }

        private string _backupNameFile;
        public string BackupNameFile
        {
            get => _backupNameFile;
            set => SetProperty(ref _backupNameFile, value);
        }

        public ICommand SearchFileCommand { get; }
        public ICommand ContinueCommand { get; }

        #endregion

        #region Helpers

        private readonly IDialogService _dialogService;
        private readonly IRecoveryPasswordService _recoveryPasswordService;
        /// <summary>
        /// Raw bytes of the picked backup file, passed unchanged to ResolveChallengeAsync.
        /// </summary>
        private byte[] _recoveryKey;
        private SelectBackupFileViewModelArgs _args;

        public SelectBackupFileViewModel(INavigationService navigationService,
            IDialogService dialogService, IRecoveryPasswordService recoveryPasswordService)
            : base(navigationService)
        {
            _dialogService = dialogService;
            _recoveryPasswordService = recoveryPasswordService;

            #region Commands

            ContinueCommand = new Command(async () => await ExecuteContinueCommandAsync());
            SearchFileCommand = new Command(async () => await ExecuteSearchFileCommandAsync());

            #endregion
        }

        public override Task InitializeAsync(object navigationData)
        {
            // Navigation data of any other type is ignored, so _args keeps whatever value it
            // already had.
            if (navigationData is SelectBackupFileViewModelArgs args)
            {
                _args = args;
            }

            return base.InitializeAsync(navigationData);
        }

        #endregion

        #region Methods

        private async Task ExecuteSearchFileCommandAsync()
        {
            try
            {
                // Clearing before the picker opens means a cancelled pick leaves no file shown as
                // selected.
                BackupSelectedValid = false;
                BackupNameFile = null;

                var result = await FilePicker.PickAsync();

                if (result == null)
                {
                    return;
                }

                // The comparison is exact and case-sensitive, so "backup.MBKP" yields ".MBKP", is
                // rejected and shows no dialog.
                if (Path.GetExtension(result.FileName) == ".mbkp")
                {
                    BackupSelectedValid = true;
                    BackupNameFile = result.FileName;

                    // The stream is copied into memory so the whole file becomes a single byte
                    // array.
                    using var ms = new MemoryStream();
                    using var stream = await result.OpenReadAsync();
                    stream.CopyTo(ms);

                    _recoveryKey = ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Errors from the picker or from reading the file are reported using the
                // exception's own message.
                await _dialogService
                    .DisplayAsync(Resource.UnsupportedFile, ex.Message, Resource.Ok);
            }
        }

        private async Task ExecuteContinueCommandAsync()
        {
            // The finally block clears IsBusy on every early return and on exceptions too.
            IsBusy = true;

            try
            {
                #region Find recovery information

                // Only the success flag of the lookup is used, and each step stops at the first
                // failure after showing its reason.
                if (_args.SearchByEmail)
                {
                    var result =
                        await _recoveryPasswordService.GetRecoveryInformationByEmailAsync(_args.Argument);

                    if (!result.success)
                    {
                        await _dialogService.DisplayAsync(result.reason, Resource.Ok);
                        return;
                    }
                }
                else
                {
                    var result =
                        await _recoveryPasswordService.GetRecoveryInformationByPhoneAsync(_args.Argument);

                    if (!result.success)
                    {
                        await _dialogService.DisplayAsync(result.reason, Resource.Ok);
                        return;
                    }
                }

                #endregion

                #region Resolve challenge

                var challengeResult =
                    await _recoveryPasswordService.ResolveChallengeAsync(_recoveryKey);

                if (!challengeResult.success)
                {
                    await _dialogService.DisplayAsync(challengeResult.reason, Resource.Ok);
                    return;
                }

                #endregion

                #region Get questions

                var questionResult = await _recoveryPasswordService.GetQuestionsAsync();

                if (!questionResult.success)
                {
                    // Unlike the earlier steps, this failure shows a generic message instead of
                    // the service's reason.
                    await _dialogService.DisplayAsync(Resource.GenericError, Resource.Ok);
                    return;
                }

                // The questions wrapper becomes the navigation data for the next view model.
                await _navigationService
                    .NavigateToAsync<RecoveryPasswordQuestionsViewModel>(questionResult.wrapper);

                #endregion
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        public class SelectBackupFileViewModelArgs
        {
            public bool SearchByEmail { get; set; }
            /// <summary>
            /// Always the opposite of SearchByEmail, so exactly one search mode is active.
            /// </summary>
            public bool SearchByPhone => !SearchByEmail;
            public string Argument { get; set; }
        }
    }
}
