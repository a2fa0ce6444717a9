/*
 * Backs the first step of an activation form, which collects name, email, confirmation email,
 * country and phone number. It validates these in a fixed order through the activator service and,
 * if all pass, hands them with the licence id to StepTwoViewModel. The licence id comes from
 * InitializeAsync navigation data. Country and dialling code are normally filled by the country
 * picker command, which loads the list from the service and shows it through the dialog service.
 * Both commands raise IsBusy while they run and clear it in finally, including on early returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public class StepOneViewModel : BaseViewModel
    {
        private readonly IActivatorService _activatorService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Stays null unless the navigation data was a LicenceWrapper, and is then forwarded as
        /// null to the next step.
        /// </summary>
        private string _licenceId;
        private string _fullName;
        private string _fullNameError;
        private string _email;
        private string _emailError;
        private string _confirmEmail;
        private string _confirmEmailError;
        private string _phoneNumber;
        private string _phoneNumberError;
        private string _country;
        private string _countryError;
        /// <summary>
        /// Zero means no country has been picked yet; the next-step validation relies on that to
        /// report a missing country.
        /// </summary>
        private int _countryCode;

        public ICommand NextStepCommand { get; }
        public ICommand SelectingCountry { get; private set; }
        public ICommand CountryCommand;

        public string FullName
        {
            get => _fullName;
            set => SetProperty(ref _fullName, value);
        }

        public string FullNameError
        {
            get => _fullNameError;
            set => SetProperty(ref _fullNameError, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string EmailError
        {
            get => _emailError;
            set => SetProperty(ref _emailError, value);
        }

        public string ConfirmEmail
        {
            get => _confirmEmail;
            set => SetProperty(ref _confirmEmail, value);
        }

        public string ConfirmEmailError
        {
            get => _confirmEmailError;
            set => SetProperty(ref _confirmEmailError, value);
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        public string PhoneNumberError
        {
            get => _phoneNumberError;
            set => SetProperty(ref _phoneNumberError, value);
        }

        /// <summary>
        /// Joins the dialling code and local number. For example, code 44 with number "7700900"
        /// gives "+447700900", and a null number gives just "+44".
        /// </summary>
        public string FullPhoneNumber => $"+{CountryCode}{PhoneNumber}";

        public string Country
        {
            get => _country;
            set => SetProperty(ref _country, value);
        }

        public string CountryError
        {
            get => _countryError;
            set => SetProperty(ref _countryError, value);
        }

        public int CountryCode
        {
            get => _countryCode;
            set => SetProperty(ref _countryCode, value);
        }

        public StepOneViewModel(
            INavigationService navigationService,
            IActivatorService activatorService,
            IDialogService dialogService)
            : base(navigationService)
        {
            NextStepCommand = new Command(async () => await ExecuteNextStepCommandAsync());
            CountryCommand = new Command(async () => await ExecuteCountryCommandAsync());
            _activatorService = activatorService;
            _dialogService = dialogService;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            // Any other navigation data type is ignored, leaving the previous licence id in place.
            if (navigationData is LicenceWrapper licenceWrapper)
            {
                _licenceId = licenceWrapper.LicenceId;
            }
        }

        private async Task ExecuteCountryCommandAsync()
        {
            IsBusy = true;
            try
            {
                var countriesResult =
                    await _activatorService.GetCountriesAsync();
                // On failure the service message is shown with an Ok button and the current
                // country stays unchanged.
                if (!countriesResult.success)
                {
                    await _dialogService.DisplayAsync(countriesResult.msg, Resource.Ok);
                    return;
                }

                // The names keep the order of the service list, so the index the dialog returns
                // can be mapped back to the same country with ElementAt.
                var countries =
                    countriesResult.countries.Select(c => c.Name).ToArray();

                var selectedCountryIndex = await _dialogService.DisplayAsync(
                    Resource.Country, Resource.Cancel, null, countries);

                // A negative index is treated as no selection, for example when the user cancels,
                // and leaves Country and CountryCode as they were.
                if (selectedCountryIndex < 0)
                    return;

                var selectedCountry =
                    countriesResult.countries.ElementAt(selectedCountryIndex);

                Country = selectedCountry.Name;
                CountryCode = selectedCountry.Code;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ExecuteNextStepCommandAsync()
        {
            // Every error is cleared first so that, after this run, only the first failing field
            // shows a message.
            FullNameError = 
            EmailError =
            ConfirmEmailError =
            CountryError =
            PhoneNumberError = null;

            IsBusy = true;
            try
            {
                // Validation stops at the first failure. Later fields are not checked until
                // earlier ones pass, so one press reports at most one error.
                var nameResult = _activatorService.ValidateName(FullName);
                if (!nameResult.isValid)
                {
                    FullNameError = nameResult.msg;
                    return;
                }

                // Blank emails are rejected locally, which avoids an asynchronous service call.
                if (string.IsNullOrWhiteSpace(Email))
                {
                    EmailError = Resource.EmailRequired;
                    return;
                }

                var emailResult =
                    await _activatorService.ValidateEmailAsync(Email);
                if (!emailResult.isValid)
                {
                    EmailError = emailResult.msg;
                    return;
                }

                if (string.IsNullOrWhiteSpace(ConfirmEmail))
                {
                    ConfirmEmailError = Resource.ConfirmationEmailRequired;
                    return;
                }

                // This is an exact, case-sensitive comparison, so differing letter case counts as
                // a mismatch.
                if (Email != ConfirmEmail)
                {
                    ConfirmEmailError = Resource.ConfirmationEmailDoNotMatch;
                    return;
                }

                // The country check comes before the phone check because phone validation needs
                // the dialling code.
                if (CountryCode == 0)
                {
                    CountryError = Resource.CountryRequired;
                    return;
                }

                var phoneResult =
                    await _activatorService.ValidatePhoneNumberAsync(
                        CountryCode, PhoneNumber);

                if (!phoneResult.isValid)
                {
                    PhoneNumberError = phoneResult.msg;
                    return;
                }

                // The phone number is sent in its combined international form rather than the raw
                // local input.
                var activation = new ActivationWrapper
                {
                    LicenceId = _licenceId,
                    Name = FullName,
                    Email = Email,
                    PhoneNumber = FullPhoneNumber
                };

                // Navigation is awaited inside the try, so IsBusy is cleared only after the
                // navigation finishes or fails.
                await _navigationService.NavigateToAsync<StepTwoViewModel>(
                    activation);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
