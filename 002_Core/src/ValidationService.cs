/*
 * Checks an email string against a pattern and a length range of 3 to 250 characters.
 */
using System.Text.RegularExpressions;

namespace Core
{
    public class ValidationService : IValidationService
    {
        /// <summary>
        /// The pattern has no anchors, so a match anywhere in the string passes. A null email
        /// throws inside Regex.IsMatch before the length check runs.
        /// </summary>
        public bool EmailValid(string email) 
            => Regex.IsMatch(email, @"[A-Za-z0-9\\.\\_\\%\\-\\+]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,4}")
                && email.Length >= 3 && email.Length <= 250;
    }
}
