/*
 * Plain DTOs that Newtonsoft.Json fills from the three server replies of the sign-in exchange: the
 * begin step, the password step and the finish step. Each JsonProperty fixes the wire field name,
 * so renaming a property leaves the JSON binding unchanged. AuthorizationService checks the call's
 * Success flag and AuthStatus == 0 before reading any other field. It takes the session key,
 * challenge and password salt from the begin reply, the key material from the password reply, and
 * the tokens from the finish reply.
 */
using Newtonsoft.Json;

namespace Core
{
    /// <summary>
    /// Reply to the begin step. Challenge and PasswordSalt arrive as Base64 text and are decoded by
    /// the caller with Convert.FromBase64String, so a malformed value throws there.
    /// </summary>
    public class AuthBeginResponse
    {
        [JsonProperty("AuthStatus")]
        public int AuthStatus { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("AuthSessionKey")]
        public string AuthSessionKey { get; set; }

        [JsonProperty("Challenge")]
        public string Challenge { get; set; }

        [JsonProperty("PasswordSalt")]
        public string PasswordSalt { get; set; }

        [JsonProperty("MultiFactorAuthOTPMode")]
        public bool MultiFactorAuthOTPMode { get; set; }
    }

    /// <summary>
    /// Reply to the finish step. Besides AuthStatus, the shown caller reads only Token and
    /// RefreshToken, which it stores encrypted.
    /// </summary>
    public class AuthFinishResponse
    {
        [JsonProperty("AuthStatus")]
        public int AuthStatus { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("AuthSessionKey")]
        public string AuthSessionKey { get; set; }

        [JsonProperty("ACSKey")]
        public string ACSKey { get; set; }

        [JsonProperty("LastLogin")]
        public string LastLogin { get; set; }

        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("MultiFactorAuthOTPMode")]
        public bool MultiFactorAuthOTPMode { get; set; }

        [JsonProperty("Token")]
        public string Token { get; set; }

        [JsonProperty("RefreshToken")]
        public string RefreshToken { get; set; }
    }

    /// <summary>
    /// Reply to the password step. PrivateKey, PrivateSalt and PublicKey are Base64 strings, and
    /// LoggedUserKey becomes the user id passed on to AssertLogin.
    /// </summary>
    public class AuthResponse
    {
        [JsonProperty("AuthStatus")]
        public int AuthStatus { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("AuthSessionKey")]
        public string AuthSessionKey { get; set; }

        [JsonProperty("LoggedUserKey")]
        public string LoggedUserKey { get; set; }

        [JsonProperty("LoggedUserKPartition")]
        public string LoggedUserKPartition { get; set; }

        [JsonProperty("PrivateKey")]
        public string PrivateKey { get; set; }

        [JsonProperty("PrivateSalt")]
        public string PrivateSalt { get; set; }

        [JsonProperty("PublicKey")]
        public string PublicKey { get; set; }

        [JsonProperty("MultiFactorAuthOTPMode")]
        public bool MultiFactorAuthOTPMode { get; set; }
    }
}
