/*
 * Supplies random values, password-based keys and RSA key-exchange encryption. SecureString
 * overloads turn the password into a string for the call and then delegate to the string versions.
 * The password key used for login comes from scrypt over the password's UTF-16 bytes.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Security.Library.Library;

namespace Security.Library
{
    /// <summary>
    /// This class encapsulates different cryptography algorithms.
    /// </summary>
    public static partial class Cryptographer
    {
        public static byte[] CreateRandonKey()
        {
            using (var rng = new RNGCryptoServiceProvider())
            {
                var data = new byte[8];
                rng.GetBytes(data);
                return data;
            }
        }
        public static int CreateIntergerRandonKey()
        {
            var data = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(data);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }
            // The bytes are reversed on little-endian machines, so a given byte sequence gives the
            // same seed on any platform. Next's upper bound is exclusive, so results range from
            // 1000000 to 9999998 and always have seven digits.
            return new Random(BitConverter.ToInt32(data, 0)).Next(1000000, 9999999);
        }
        public static byte[] CreateSalt()
        {
            using (var rng = new RNGCryptoServiceProvider())
            {
                var data = new byte[32];
                rng.GetBytes(data);
                return data;
            }
        }

        public static byte[] GetPasswordDerivedBytesFast(SecureString password, byte[] salt)
        {
            using (var secure = new SecureStringToStringMarshaler(password))
            {
                return GetPasswordDerivedBytesFast(secure.String, salt);
            }
        }
        public static byte[] GetPasswordDerivedBytesFast(string password, byte[] salt)
        {
            // PBKDF2 with 100 iterations and the default HMAC-SHA1, giving a 32-byte output.
            var k = new Rfc2898DeriveBytes(password, salt, 100);
            return k.GetBytes(32);
        }
        public static byte[] GetPasswordDerivedBytes(SecureString password, byte[] salt)
        {
            using (var secure = new SecureStringToStringMarshaler(password))
            {
                return GetPasswordDerivedBytes(secure.String, salt);
            }
        }
        public static byte[] GetPasswordDerivedBytes(string password, byte[] salt)
        {
            var bytes = new byte[32];
            // scrypt with N=32768, r=8 and p=1 into 32 bytes. Each derivation works over about 128
            // × 8 × 32768 = 33,554,432 bytes, which is 32 MiB of memory.
            SCrypt.ComputeKey(CryptographyUtility.GetBytes(password), salt, 32768, 8, 1, null, bytes);
            return bytes;
        }

        public static byte[] EncryptAsymmetricSimple(AsymmetricAlgorithm key, byte[] input)
        {
            // Uses PKCS#1 v1.5 padding, so the input must fit in the RSA modulus minus 11 bytes of
            // padding.
            var encryptor = new RSAPKCS1KeyExchangeFormatter(key);
            return encryptor.CreateKeyExchange(input);
        }
        public static byte[] EncryptAsymmetricSimple(AsymmetricAlgorithm key, string input)
        {
            return EncryptAsymmetricSimple(key, CryptographyUtility.GetBytes(input));
        }

        public static byte[] DecryptAsymmetricSimple(byte[] pk, byte[] input)
        {
            using (var encryptor = new RSACryptoServiceProvider { PersistKeyInCsp = false })
            {
                // pk is read as the UTF-16 bytes of an RSA XML key string, the encoding used by
                // CryptographyUtility.GetBytes.
                encryptor.FromXmlStringExtension(CryptographyUtility.GetString(pk));
                var decryptor = new RSAPKCS1KeyExchangeDeformatter(encryptor);
                return decryptor.DecryptKeyExchange(input);
            }
        }
    }
}
