/*
 * Walks a user through password recovery as a sequence of stateful steps on one instance. First it
 * looks up recovery data by email or phone, then unlocks the private key with a recovery key and
 * solves the server challenge. Next it fetches the two security questions, and finally submits the
 * answers with a new password. Each step leaves its results in private fields that the next step
 * reads, so the calls must come in that order. Server replies are strings split on "||".
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Security.Library;
using Xamarin.Forms;

namespace Core
{
    public class RecoveryPasswordService : IRecoveryPasswordService
    {
        private readonly IHttpApiRequest _httpApiRequest;
        /// <summary>
        /// _userId, _passwordSalt, _privateKeySalt and _challenge are filled by
        /// GetRecoveryInformationCore; _privateKey and _challengeSolved are filled by
        /// ResolveChallengeAsync.
        /// </summary>
        private string _userId;
        private byte[] _passwordSalt;
        private byte[] _privateKeySalt;
        private byte[] _challenge;
        private byte[] _challengeSolved;
        private byte[] _privateKey;

        public RecoveryPasswordService(IHttpApiRequest httpApiRequest)
        {
            _httpApiRequest = httpApiRequest;
        }

        /// <inheritdoc />
        public async Task<(bool success, string reason)> GetRecoveryInformationByEmailAsync(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                throw new ArgumentException($"'{nameof(email)}' cannot be null or whitespace", nameof(email));
            }

            // The email goes in the query string, so it is URL-encoded with Encoded(). Handle()
            // wraps the reply in a result whose Success flag GetRecoveryInformationCore checks.
            var response = await _httpApiRequest.GetAsync<string>($"/api/auth/recover/email?e={email.Encoded()}").Handle();
            return GetRecoveryInformationCore(response);
        }

        /// <inheritdoc />
        public async Task<(bool success, string reason)> GetRecoveryInformationByPhoneAsync(string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                throw new ArgumentException($"'{nameof(phoneNumber)}' cannot be null or whitespace", nameof(phoneNumber));
            }

            var response = await _httpApiRequest.GetAsync<string>($"/api/auth/recover/phone?p={phoneNumber.Encoded()}").Handle();
            return GetRecoveryInformationCore(response);
        }

        /// <inheritdoc />
        public Task<(bool success, string reason)> ResolveChallengeAsync(byte[] recoveryKey)
        {
            // Only null is rejected up front; a recovery key that does not match surfaces as an
            // exception inside the task below.
            if (recoveryKey == null)
            {
                throw new ArgumentNullException(nameof(recoveryKey));
            }

            return Task.Run(
                () =>
                {
                    try
                    {
                        // The recovery key bytes are decrypted with a key derived from the user id
                        // and the password salt from the lookup step. The result is the private
                        // key, which then decrypts the server challenge.
                        var derivedKey = Cryptographer.GetPasswordDerivedBytes(_userId, _passwordSalt);
                        _privateKey = Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, recoveryKey, derivedKey);
                        _challengeSolved = Cryptographer.DecryptAsymmetricSimple(_privateKey, _challenge);
                        return (true, (string)null);
                    }
                    catch (Exception)
                    {
                        return (false, Resource.UserDoesNotExistOrInvalidRecoveryFile);
                    }
                });
        }

        /// <inheritdoc />
        public async Task<(UserQuestionsWrapper wrapper, bool success, string reason)> GetQuestionsAsync()
        {
            // Sends the solved challenge back as URL-encoded Base64, together with the user id
            // from the lookup step.
            var response = await _httpApiRequest.GetAsync<string>($"/api/auth/recover/user/{_userId}?challenge={_challengeSolved.ToBase64String().Encoded()}").Handle();
            if (!response.Success)
            {
                return (wrapper: null, success: false, Resource.GenericError);
            }

            // Expects "question one||question two", so "A||B" gives QuestionOne "A" and
            // QuestionTwo "B". RemoveEmptyEntries drops empty pieces, and a reply with fewer than
            // two parts throws IndexOutOfRangeException.
            var parts = response.Data.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            var wrapper = new UserQuestionsWrapper(questionOne: parts[0], questionTwo: parts[1]);
            return (wrapper, true, null);
        }

        /// <inheritdoc />
        public Task<(string userId, bool success, string reason)> ChangePasswordAsync(string answerToQuestionOne, string answerToQuestionTwo, string password)
        {
            // These checks run synchronously, so bad arguments throw from the call itself rather
            // than from the returned task.
            if (string.IsNullOrEmpty(answerToQuestionOne))
            {
                throw new ArgumentException($"'{nameof(answerToQuestionOne)}' cannot be null or empty", nameof(answerToQuestionOne));
            }

            if (string.IsNullOrEmpty(answerToQuestionTwo))
            {
                throw new ArgumentException($"'{nameof(answerToQuestionTwo)}' cannot be null or empty", nameof(answerToQuestionTwo));
            }

            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentException($"'{nameof(password)}' cannot be null or empty", nameof(password));
            }

            return Task.Run<(string userId, bool success, string reason)>(
                async () =>
                {
                    // Two derivations come from the new password. The one with the password salt
                    // is sent as the password; the one with the private-key salt re-encrypts the
                    // unlocked private key.
                    var passwordDerivedBytes = Cryptographer.GetPasswordDerivedBytes(password, _passwordSalt);
                    var passwordPkDerivedBytes = Cryptographer.GetPasswordDerivedBytes(password, _privateKeySalt);
                    var encryptedPK = Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, _privateKey, passwordPkDerivedBytes);
                    // Answers go as Unicode bytes alongside the solved challenge.
                    // ByteArrayConverter on each property controls how the byte arrays are written
                    // to JSON.
                    var request = new ChangeUserPasswordRequest
                    {
                        UserId = _userId,
                        SecureA1 = answerToQuestionOne.GetUnicodeBytes(),
                        SecureA2 = answerToQuestionTwo.GetUnicodeBytes(),
                        Password = passwordDerivedBytes,
                        PrivateKey = encryptedPK,
                        Challenge = _challengeSolved
                    };
                    var response = await _httpApiRequest.PostAsync<string>("/api/user/changepassword", request).Handle();
                    if (!response.Success)
                    {
                        return (null, false, Resource.GenericError);
                    }

                    // A successful call with a blank body is reported as a mismatch of the
                    // security answers.
                    if (string.IsNullOrWhiteSpace(response.Data))
                    {
                        return (null, false, Resource.AnswersToSecurityQuestionsDoNotMatch);
                    }

                    // Signs the user in locally with the re-encrypted private key and the new
                    // password; the public key is passed as null.
                    CertificateServices.Instance.AssertLogin(_userId, encryptedPK, _privateKeySalt, null, StringExtensions.ToSecureString(password), false, _passwordSalt);
                    return (_userId, true, reason: null);
                });
        }

        /// <summary>
        /// Needs at least four "||"-separated parts: user id, then Base64 password salt,
        /// private-key salt and challenge. For "u1||&lt;salt&gt;||&lt;salt&gt;||&lt;challenge&gt;",
        /// _userId becomes "u1" and the other three are decoded. Fewer parts throw, and invalid
        /// Base64 throws.
        /// </summary>
        private (bool success, string reason) GetRecoveryInformationCore(ApiResult<string> response)
        {
            if (!response.Success)
            {
                return (false, Resource.GenericError);
            }

            var parts = response.Data.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            _userId = parts[0];
            _passwordSalt = parts[1].FromBase64String();
            _privateKeySalt = parts[2].FromBase64String();
            _challenge = parts[3].FromBase64String();
            return (true, null);
        }

        private class ChangeUserPasswordRequest
        {
            /// <summary>
            /// The user id is written under the JSON name RowKey.
            /// </summary>
            [JsonProperty("RowKey")]
            public string UserId { get; set; }

            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] Challenge { get; set; }

            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] SecureA1 { get; set; }

            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] SecureA2 { get; set; }

            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] Password { get; set; }

            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] PrivateKey { get; set; }
        }
    }
}
