// Stand-in for the Cryptor library, which no registry here serves: AES with a key derived from the
// pass phrase and salt, Base64 text out.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cryptor
{
    public static class Cryptor
    {
        const string DefaultPassPhrase = "Cryptor.DefaultPassPhrase";
        const string DefaultSalt = "Cryptor.DefaultSalt";

        /// <summary>
        /// Null passPhrase, salt or initVector take the defaults; a null text gives null.
        /// </summary>
        public static string Encrypt(string text, string passPhrase, string salt, string initVector)
        {
            if (text == null)
                return null;
            using (var aes = CreateAes(passPhrase, salt, initVector))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string value, string passPhrase, string salt, string initVector)
        {
            if (value == null)
                return null;
            using (var aes = CreateAes(passPhrase, salt, initVector))
            using (var decryptor = aes.CreateDecryptor())
            {
                var cipher = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        static Aes CreateAes(string passPhrase, string salt, string initVector)
        {
            var aes = Aes.Create();
            using (var derive = new Rfc2898DeriveBytes(passPhrase ?? DefaultPassPhrase, Encoding.UTF8.GetBytes(salt ?? DefaultSalt), 10000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = initVector == null ? derive.GetBytes(16) : Encoding.UTF8.GetBytes(initVector);
            }
            return aes;
        }
    }
}
