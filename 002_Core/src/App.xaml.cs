/*
 * Sets up and starts the application. The constructor loads the XAML, registers the services and
 * any Autofac modules passed in, pairs each view model with its page, builds the container and
 * then sets the shared cryptography settings. Once the app starts, it turns on App Center crash
 * reporting and restores the user's certificate. It then opens either PIN entry or login as the
 * first page. The order matters: all registrations and page pairs are made before Build, and Build
 * runs before OnStart first resolves a service from the container.
 */
using Autofac.Core;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Plugin.Fingerprint;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Security.Library;

namespace Core
{
    public partial class App : Application
    {
        /// <summary>
        /// The module array may be empty when the app is constructed with no arguments; it is
        /// handed unchanged to RegisterTypes.
        /// </summary>
        public App(params IModule[] module)
        {
            InitializeComponent();

            RegisterTypes(module);

            ConfigureMap();

            IoCContainer.Instance.Build();

            CryptConfig();
        }

        /// <summary>
        /// Each built-in interface is bound to one implementation as a singleton, so every resolve
        /// of that interface returns the same instance. The caller's modules are registered after
        /// all of these.
        /// </summary>
        private void RegisterTypes(params IModule[] module)
        {
            IoCContainer.Instance.RegisterSingleton<INavigationService, NavigationService>();
            IoCContainer.Instance.RegisterSingleton<ILoginService, LoginService>();

            IoCContainer.Instance.RegisterSingleton<IDialogService, DialogService>();
            IoCContainer.Instance.RegisterSingleton<IHttpApiRequest, HttpApiRequest>();
            IoCContainer.Instance.RegisterSingleton<IValidationService, ValidationService>();

            IoCContainer.Instance.RegisterSingleton<IUserSessionService, UserSessionService>();
            IoCContainer.Instance.RegisterSingleton<IUserInfoService, UserInfoService>();

            IoCContainer.Instance.RegisterSingleton<IAuthorizationService, AuthorizationService>();
            IoCContainer.Instance.RegisterSingleton<ICertificateService, CertificateService>();

            IoCContainer.Instance.RegisterSingleton<IMenuService, MenuService>();

            IoCContainer.Instance.RegisterSingleton<IConvertSizeService, ConvertSizeService>();

            IoCContainer.Instance.RegisterSingleton<IScanService, ScanService>();

            IoCContainer.Instance.RegisterSingleton<IMyAccountService, MyAccountService>();

            IoCContainer.Instance.RegisterSingleton<IActivatorService, ActivatorService>();

            IoCContainer.Instance.RegisterSingleton<IPasswordChangeService, PasswordChangeService>();

            IoCContainer.Instance.RegisterSingleton<IRecoveryPasswordService, RecoveryPasswordService>();
            IoCContainer.Instance.RegisterSingleton<IRecoveryKeyService, RecoveryKeyService>();

            IoCContainer.Instance.RegisterSingleton<IFileService, FileService>();

            IoCContainer.Instance.RegisterSingleton<IJwtService, JwtService>();

            IoCContainer.Instance.RegisterModules(module);
        }

        /// <summary>
        /// Navigation is requested by view model type, and these static pairs let NavigationService
        /// find the page to show. Any view model that is navigated to needs an entry here, such as
        /// PinAccessViewModel and LoginViewModel, which InitializeAsync opens.
        /// </summary>
        private void ConfigureMap()
        {
            NavigationService.ConfigureMap<MainViewModel, MainPage>();
            NavigationService.ConfigureMap<HomeViewModel, HomePage>();
            NavigationService.ConfigureMap<LoginViewModel, LoginPage>();
            NavigationService.ConfigureMap<PinAccessViewModel, PinAccessPage>();
            NavigationService.ConfigureMap<PinCreatedViewModel, PinCreatedPage>();
            NavigationService.ConfigureMap<MyAccountViewModel, MyAccountPage>();
            NavigationService.ConfigureMap<ScanViewModel, ScanPage>();
            NavigationService.ConfigureMap<ScanSuccessViewModel, ScanSuccessPage>();
            NavigationService.ConfigureMap<SettingsViewModel, SettingsPage>();
            NavigationService.ConfigureMap<MenuViewModel, MenuPage>();
            NavigationService.ConfigureMap<NeedHelpViewModel, NeedHelpPage>();
            NavigationService.ConfigureMap<InstructionViewModel, InstrucitionPage>();
            NavigationService.ConfigureMap<AboutViewModel, AboutPage>();
            NavigationService.ConfigureMap<HowToUseViewModel, HowToUsePage>();
            NavigationService.ConfigureMap<HowToObtainCodesViewModel, HowToObtainCodesPage>();
            NavigationService.ConfigureMap<ChangePasswordViewModel, ChangePasswordPage>();
            NavigationService.ConfigureMap<ChangedPasswordViewModel, ChangedPasswordPage>();
            NavigationService.ConfigureMap<RecoveryPasswordViewModel, RecoveryPasswordPage>();
            NavigationService.ConfigureMap<SelectBackupFileViewModel, SelectBackupFilePage>();
            NavigationService.ConfigureMap<RecoveryPasswordQuestionsViewModel, RecoveryPasswordQuestionsPage>();
            NavigationService.ConfigureMap<RequestingNewPasswordViewModel, RequestingNewPasswordPage>();
            NavigationService.ConfigureMap<RecoveryPasswordCompletedViewModel, RecoveryPasswordCompletedPage>();
            NavigationService.ConfigureMap<SettingPasswordViewModel, SettingPasswordPage>();
            NavigationService.ConfigureMap<ActivatorCodeViewModel, ActivatorCodePage>();
            NavigationService.ConfigureMap<ActivingCodeViewModel, ActivingCodePage>();
            NavigationService.ConfigureMap<ActivatorCodeSuccessViewModel, ActivatorCodeSuccessPage>();
            NavigationService.ConfigureMap<BeginRegisterViewModel, BeginRegisterPage>();
            NavigationService.ConfigureMap<StepOneViewModel, StepOnePage>();
            NavigationService.ConfigureMap<StepTwoViewModel, StepTwoPage>();
            NavigationService.ConfigureMap<StepThreeViewModel, StepThreePage>();
            NavigationService.ConfigureMap<CreatingAccountViewModel, CreatingAccountPage>();
            NavigationService.ConfigureMap<EmailConfirmViewModel, EmailConfirmPage>();
            NavigationService.ConfigureMap<BackupViewModel, BackupPage>();
            NavigationService.ConfigureMap<BackupCompleteViewModel, BackupCompletePage>();
            NavigationService.ConfigureMap<ConcludeActivationViewModel, ConcludeActivationPage>();
        }

        /// <summary>
        /// The Forms override returns void, so OnStart cannot return a task; the awaited startup
        /// work continues after OnStart has returned.
        /// </summary>
        protected override async void OnStart()
        {
            await InitializeAsync();
        }

        /// <summary>
        /// Nothing is saved when the app sleeps or restored when it resumes.
        /// </summary>
        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        private async Task InitializeAsync()
        {
            // Crash reporting is started first, before any service is resolved or any navigation
            // happens, so the steps that follow run with it already on.
            AppCenter.Start(AppConfiguration.AppCenterKey,
                   typeof(Crashes));

            // The stored certificate is restored before the first page is chosen. Because of
            // ConfigureAwait(false), the rest of this method may continue on a thread other than
            // the UI thread.
            await IoCContainer.Instance.Resolve<IAuthorizationService>().RestoreUserCertificateAsync().ConfigureAwait(false);

            var navigationService = IoCContainer.Instance.Resolve<INavigationService>();

            // When the "lck" preference has never been stored, this read returns false, so the app
            // opens the login page. When it is true, the app opens PIN entry in Enter mode. Both
            // calls clear the back stack, so the user cannot go back past the first page.
            if (Preferences.Get("lck", false))
                await navigationService.NavigateAndClearBackStackAsync<PinAccessViewModel>(PinAccessType.Enter);
            else
                await navigationService.NavigateAndClearBackStackAsync<LoginViewModel>();

        }

        /// <summary>
        /// The settings are stored in the static Util.CryptoParameters property, with a key size of
        /// 2048.
        /// </summary>
        private void CryptConfig()
        {
            Util.CryptoParameters = new CryptoParameters()
            {
                Provider = CSPProvider.VaultVirtualServer,
                Issuer = CSPIssuer.Microsoft,
                KeySize = 2048,
                Container = string.Empty,
                ProviderType = CSPProviderType.DsaSignatureUnknown
            };
            // The UI culture of the constructing thread is read only once, here; a later change to
            // the culture does not reach Util unless this value is assigned again.
            Util.Culture = Thread.CurrentThread.CurrentUICulture;
        }
    }
}
