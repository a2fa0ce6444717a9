/*
 * Supports account activation from a licence code. The validators check each field the user
 * enters: some checks run locally, and others ask the server whether a licence, e-mail or phone
 * number is already registered. ActivateAsync then builds the activation request and posts it.
 * Every server call goes through the injected IHttpApiRequest and is wrapped with Handle, whose
 * Success and Data decide the outcome. Public methods report back as tuples holding a success or
 * validity flag and a Resource message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Security.Library;

namespace Core
{
    /// <summary>
    /// User input for one activation. ActivateInternalAsync copies it into an ActivationRequest and
    /// encodes the four security question and answer strings as UTF-16 bytes. It never puts
    /// Password itself in the request, only bytes derived from it.
    /// </summary>
    public class ActivationWrapper
    {
        public string LicenceId { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string Password { get; set; }

        public string SecurityQuestion1 { get; set; }

        public string SecurityQuestion2 { get; set; }

        public string SecurityAnswer1 { get; set; }

        public string SecurityAnswer2 { get; set; }
    }

    public class ActivatorService : IActivatorService
    {
        /// <summary>
        /// These bounds are spliced into the quantifier of the ValidatePassword pattern, which
        /// becomes .{6,16}. The length counts characters, so 16 is the longest password accepted.
        /// </summary>
        private const int passwordMinLength = 6;
        private const int passwordMaxLength = 16;

        private readonly IHttpApiRequest _httpApiRequest;

        public ActivatorService(IHttpApiRequest httpApiRequest)
        {
            _httpApiRequest = httpApiRequest;
        }

        /// <summary>
        /// Runs ActivateInternalAsync on the thread pool. Because the lambda returns a Task,
        /// Task.Run unwraps it, so the returned task completes only when the activation itself
        /// finishes.
        /// </summary>
        public Task<(bool success, string msg, string userId)> ActivateAsync(ActivationWrapper activation)
        {
            return Task.Run(() =>
            {
                return ActivateInternalAsync(activation);
            });
        }

        /// <summary>
        /// Gets a <see cref="LicenceWrapper"/> by <paramref name="code"/>.
        /// </summary>
        /// <param name="code">The licence code.</param>
        /// <returns>A <see cref="LicenceWrapper"/>.</returns>
        public async Task<(LicenceWrapper licence, bool success, string errorMsg)> GetLicenceAsync(string code)
        {
            // Anything that isn't a GUID is rejected before any request; for example, "abc" fails
            // here without a network call.
            if (!Guid.TryParse(code, out _))
            {
                return (null, false, Resource.InvalidLicenceCode);
            }

            var isRegistered = await IsLicenceRegistered(code).Handle();

            // A failed request and an already registered licence both give LicenceNotFound, so the
            // caller can't tell them apart. Only an unregistered licence goes on to be loaded.
            if (!isRegistered.Success || isRegistered.Data)
            {
                return (null, false, Resource.LicenceNotFound);
            }

            var licence = await LoadLicence(code).Handle();

            if (!licence.Success)
            {
                return (null, false, Resource.LicenceNotFound);
            }

            return (licence.Data, true, null);
        }

        /// <summary>
        /// Gets a list of countries based on the User's CurrentUICulture.
        /// </summary>
        /// <returns>An <see cref="IEnumerable{CountryWrapper}"/>.</returns>
        public async Task<(IEnumerable<CountryWrapper> countries, bool success, string msg)> GetCountriesAsync()
        {
            // The two-letter ISO code of the UI culture picks the language of the country names;
            // for example, fr-CA gives "fr", which is URL-encoded into the path.
            var language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            var countries = await _httpApiRequest.GetAsync<IEnumerable<CountryWrapper>>($"/api/contact/countries/{language.Encoded()}").Handle();

            if (!countries.Success)
            {
                return (null, false, Resource.LoadCountriesError);
            }

            return (countries.Data, true, null);
        }

        public (bool isValid, string msg) ValidateName(string name)
        {
            // Whitespace-only names count as missing. Otherwise the length test counts the raw
            // string, so " ab" with a leading space passes at length 3.
            if (string.IsNullOrWhiteSpace(name))
            {
                return (false, Resource.NameRequired);
            }

            if (name.Length < 3)
            {
                return (false, Resource.InvalidName);
            }

            return (true, null);
        }

        public async Task<(bool isValid, string msg)> ValidateEmailAsync(string email)
        {
            var regex = @"^[A-Za-z0-9][A-Za-z0-9._%+-]{0,119}@([A-Za-z]([A-Za-z0-9\-]{0,61}[A-Za-z0-9])?\.){1,7}[A-Za-z]([A-Za-z0-9\-]{0,61}[A-Za-z0-9])?$";

            // The null and whitespace test runs first because Regex.IsMatch throws on a null
            // input.
            if (string.IsNullOrWhiteSpace(email) || !System.Text.RegularExpressions.Regex.IsMatch(email, regex, System.Text.RegularExpressions.RegexOptions.Compiled))
            {
                return (false, Resource.InvalidEmail);
            }

            var isRegistered = await IsEmailRegistered(email).Handle();

            // As with licences, a failed request is reported the same way as an address that is
            // already registered.
            if (!isRegistered.Success || isRegistered.Data)
            {
                return (false, Resource.EmailAlreadyRegistered);
            }

            return (true, null);
        }

        public async Task<(bool isValid, string msg)> ValidatePhoneNumberAsync(int countryCode, string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return (false, Resource.PhoneNumberRequired);
            }

            // GetRegionCodeForCountryCode maps the calling code to a region, for example 44 to
            // "GB". Parse uses that region for numbers written without a leading + and country
            // code.
            var phoneNumberUtils = PhoneNumbers.PhoneNumberUtil.GetInstance();
            var region = phoneNumberUtils.GetRegionCodeForCountryCode(countryCode);

            try
            {
                var phoneInstance = phoneNumberUtils.Parse(phoneNumber, region);

                if (!phoneNumberUtils.IsValidNumber(phoneInstance))
                {
                    return (false, Resource.InvalidPhoneNumber);
                }
            }
            catch
            {
                // Parse throws for text it can't read as a number. That case gets the same message
                // as a number that parses but isn't valid.
                return (false, Resource.InvalidPhoneNumber);
            }

            // The registration check sends phoneNumber as typed, not the parsed form, so the same
            // number written with different spacing is sent as a different string.
            var isRegistered = await IsPhoneRegistered(phoneNumber).Handle();

            if (!isRegistered.Success || isRegistered.Data)
            {
                return (false, Resource.PhonenumberAlreadyRegistered);
            }

            return (true, null);
        }

        /// <summary>
        /// Applies the same GUID rule as GetLicenceAsync, without any network call.
        /// </summary>
        public (bool isValid, string msg) ValidateCode(string code)
        {
            if (!Guid.TryParse(code, out _))
            {
                return (false, Resource.InvalidLicenceCode);
            }

            return (true, null);
        }

        public (bool isValid, string msg) ValidatePassword(string password)
        {
            // Four lookaheads require a digit, a lowercase and an uppercase ASCII letter, and one
            // character outside a-z, A-Z and 0-9, within 6 to 16 characters in all. For example,
            // "Abc12!" passes, "abc12!" fails for lack of an uppercase letter, and "Abc12" fails
            // on length.
            var regex = "^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])(?=.*[^a-zA-Z0-9]).{"+ passwordMinLength +"," + passwordMaxLength +"}$";

            // A null password throws here rather than returning WeakPassword.
            // ChangePasswordViewModel rules out null and empty before calling.
            if (!System.Text.RegularExpressions.Regex.IsMatch(password, regex, System.Text.RegularExpressions.RegexOptions.Compiled))
            {
                return (false, Resource.WeakPassword);
            }

            return (true, null);
        }

        /// <summary>
        /// Returns true when the licence code is already registered, and GetLicenceAsync treats
        /// true as unavailable.
        /// </summary>
        private Task<bool> IsLicenceRegistered(string code)
        {
            return _httpApiRequest.GetAsync<bool>
                ($"/api/user/isregistered/{code.Encoded()}");
        }

        /// <summary>
        /// The number is URL-encoded into the query, so a leading + reaches the server as %2B
        /// instead of being read as a space.
        /// </summary>
        private Task<bool> IsPhoneRegistered(string phoneNumber)
        {
            return _httpApiRequest.GetAsync<bool>
                ($"/api/user/isphoneregistered?p={phoneNumber.Encoded()}");
        }

        private Task<bool> IsEmailRegistered(string email)
        {
            return _httpApiRequest.GetAsync<bool>
                ($"/api/client/isemailregistered?e={email.Encoded()}");
        }

        /// <summary>
        /// Fetches the licence record, passing the code under the key "caller" in the dictionary
        /// argument rather than in the URL. LicenceWrapper maps the JSON's PartitionKey and RowKey
        /// to OrganizationId and LicenceId.
        /// </summary>
        private Task<LicenceWrapper> LoadLicence(string code)
        {
            return _httpApiRequest.GetAsync<LicenceWrapper>
                ($"/api/client/inactive",
                new Dictionary<string, string>
                {
                    { "caller", code }
                });
        }

        /// <summary>
        /// Posts the request body and passes its RowKey, the licence id, under "caller", as
        /// LoadLicence does with the code.
        /// </summary>
        private Task<ActivationResponse> SendActivation(ActivationRequest activationRequest)
        {
            return _httpApiRequest.PostAsync<ActivationResponse>
                ($"/api/user/activate",
                activationRequest,
                new Dictionary<string, string>
                {
                    { "caller", activationRequest.RowKey }
                });
        }

        private async Task<(bool success, string msg, string userId)> ActivateInternalAsync(ActivationWrapper activation)
        {
            // The password is copied into a read-only SecureString once. That copy is reused for
            // both key derivations and for AssertLogin.
            var pass = activation.Password.ToSecureString();

            // keys[0] is used as the private key string and is encoded as UTF-16 before
            // encryption. The certificate read here is sent unchanged in the request.
            var keys = CertificateServices.Instance.CreatePrivateKey(null, null);
            var certificate = CertificateServices.Instance.GetLastLoggedPublicKey();
            var privateKey = keys[0];

            // Separate salts are created, so the bytes sent as Password and the key that encrypts
            // the private key come from separate derivations of the same password.
            var passwordSalt = Cryptographer.CreateSalt();
            var privateKeySalt = Cryptographer.CreateSalt();

            var passwordDerivedBytes = Cryptographer.GetPasswordDerivedBytes(pass, passwordSalt);
            var privateKeyDerivedBytes = Cryptographer.GetPasswordDerivedBytes(pass, privateKeySalt);

            // AES-encrypts the UTF-16 private key with the second derived key. The resulting bytes
            // and privateKeySalt are both sent.
            var encryptedPrivateKeyBytes = Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.AES, Encoding.Unicode.GetBytes(privateKey), privateKeyDerivedBytes);

            // RowKey carries the licence id. PreferredLanguage is the full culture name, for
            // example "fr-CA", unlike the two-letter code GetCountriesAsync uses.
            var activationRequest = new ActivationRequest
            {
                RowKey = activation.LicenceId,
                Name = activation.Name,
                Email = activation.Email,
                PhoneNumber = activation.PhoneNumber,
                SecureQ1 = Encoding.Unicode.GetBytes(activation.SecurityQuestion1),
                SecureA1 = Encoding.Unicode.GetBytes(activation.SecurityAnswer1),
                SecureQ2 = Encoding.Unicode.GetBytes(activation.SecurityQuestion2),
                SecureA2 = Encoding.Unicode.GetBytes(activation.SecurityAnswer2),
                Password = passwordDerivedBytes,
                PasswordSalt = passwordSalt,
                PrivateKey = encryptedPrivateKeyBytes,
                PrivateKeySalt = privateKeySalt,
                WhiteLabel = AppConfiguration.Whitelabel,
                PreferredLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(),
                Certificate = certificate
            };

            var response = await SendActivation(activationRequest).Handle();

            if (!response.Success)
            {
                // On failure AssertLogin is skipped, and the userId element is null.
                return (false, Resource.ActivationsError, default);
            }

            // The login is asserted only after the server accepts the activation. It uses the
            // returned user id and the same encrypted key, salts and certificate that were sent.
            CertificateServices.Instance.AssertLogin(
                response.Data.UserId, 
                activationRequest.PrivateKey, 
                activationRequest.PrivateKeySalt, 
                activationRequest.Certificate, 
                pass,
                false,
                activationRequest.PasswordSalt);

            return (true, null, response.Data.UserId);
        }

        /// <summary>
        /// This is the body posted to /api/user/activate. Its byte-array properties go through
        /// ByteArrayConverter during JSON serialization.
        /// </summary>
        private class ActivationRequest
        {
            /// <summary>
            /// Gets or sets the partition key.
            /// </summary>
            /// <value>The partition key.</value>
            public string PartitionKey { get; internal set; }

            /// <summary>
            /// Gets or sets the row key.
            /// </summary>
            /// <value>The row key.</value>
            public string RowKey { get; internal set; }

            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>The name.</value>
            public string Name { get; internal set; }

            /// <summary>
            /// Gets or sets the email.
            /// </summary>
            /// <value>The email.</value>
            public string Email { get; internal set; }

            /// <summary>
            /// Gets or sets the phone number.
            /// </summary>
            /// <value>The phone number.</value>
            public string PhoneNumber { get; internal set; }

            /// <summary>
            /// Gets or sets the password.
            /// </summary>
            /// <value>The password.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] Password { get; internal set; }

            /// <summary>
            /// Gets or sets the secure answer 1.
            /// </summary>
            /// <value>The secure answer 1.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] SecureA1 { get; internal set; }

            /// <summary>
            /// Gets or sets the secure question 1.
            /// </summary>
            /// <value>The secure question 1.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] SecureQ1 { get; internal set; }

            /// <summary>
            /// Gets or sets the secure question 2.
            /// </summary>
            /// <value>The secure question 2.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] SecureQ2 { get; internal set; }

            /// <summary>
            /// Gets or sets the secure answer 2.
            /// </summary>
            /// <value>The secure answer 2.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] SecureA2 { get; internal set; }

            /// <summary>
            /// Gets or sets the password salt.
            /// </summary>
            /// <value>The password salt.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] PasswordSalt { get; internal set; }

            /// <summary>
            /// Gets or sets the private key.
            /// </summary>
            /// <value>The private key.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] PrivateKey { get; internal set; }

            /// <summary>
            /// Gets or sets the private key salt.
            /// </summary>
            /// <value>The private key salt.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] PrivateKeySalt { get; internal set; }

            /// <summary>
            /// Gets or sets the white label.
            /// </summary>
            /// <value>The white label.</value>
            public string WhiteLabel { get; internal set; }

            /// <summary>
            /// Gets or sets the preferred language.
            /// </summary>
            /// <value>The preferred language.</value>
            public string PreferredLanguage { get; internal set; }

            /// <summary>
            /// Gets or sets the certificate.
            /// </summary>
            /// <value>The certificate.</value>
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] Certificate { get; internal set; }
        }

        /// <summary>
        /// The body returned by the activation POST. UserId is passed to AssertLogin and returned
        /// to the caller.
        /// </summary>
        public class ActivationResponse
        {
            public string UserId { get; set; }
        }
    }
}
