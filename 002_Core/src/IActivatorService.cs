/*
 * Activation as tuple results: each call returns a flag with a message, with the licence,
 * countries or user id beside them. The name, code and password checks are synchronous; the e-mail
 * and phone checks are awaited.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Core
{
    public interface IActivatorService
    {
        Task<(bool success, string msg, string userId)> ActivateAsync(ActivationWrapper activation);

        Task<(LicenceWrapper licence, bool success, string errorMsg)> GetLicenceAsync(string code);

        Task<(IEnumerable<CountryWrapper> countries, bool success, string msg)> GetCountriesAsync();

        (bool isValid, string msg) ValidateName(string name);

        Task<(bool isValid, string msg)> ValidateEmailAsync(string email);

        /// <summary>
        /// The country code comes as a number, apart from the phone number text.
        /// </summary>
        Task<(bool isValid, string msg)> ValidatePhoneNumberAsync(int countryCode, string phoneNumber);

        (bool isValid, string msg) ValidateCode(string code);

        (bool isValid, string msg) ValidatePassword(string password);
    }
}
