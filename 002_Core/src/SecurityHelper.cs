/*
 * String and object helpers around the Security.Library AES routines. Objects are serialized to
 * JSON before encryption and deserialized from JSON after decryption with the same key, so the
 * generic pair round-trips any JSON-serializable value.
 */
using Newtonsoft.Json;
using Security.Library;
using System.Security;

namespace Core
{
    public static class SecurityHelper
    {
        public static string EncryptSymmetric(this string value, byte[] key)
         => Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.AES, value, key);

        public static string DecryptSymmetric(this string value, byte[] key)
            => Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.AES, value, key);

        public static string EncryptSymmetric<T>(T value, byte[] key)
            => EncryptSymmetric(JsonConvert.SerializeObject(value), key);

        public static T DecryptSymmetric<T>(string value, byte[] key)
            => JsonConvert.DeserializeObject<T>(DecryptSymmetric(value, key));

        /// <summary>
        /// Copies each character into a SecureString, then makes it read-only so no more characters
        /// can be appended.
        /// </summary>
        public static SecureString ToSecureString(string value)
        {
            var secureString = new SecureString();

            // A null value throws here.
            foreach (char c in value)
            {
                secureString.AppendChar(c);
            }

            secureString.MakeReadOnly();

            return secureString;
        }
    }
}
