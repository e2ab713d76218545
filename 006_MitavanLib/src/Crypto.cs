using System;
using System.Security.Cryptography;
using System.Text;

namespace Mitavan.Lib
{
    /// <summary>
    /// Keeps a password or token in the settings protected for the current user (DPAPI), as Base64.
    /// </summary>
    public static class Crypto
    {
        public static string EncryptString(string plainText)
        {
            if (string.IsNullOrEmpty(plainText)) return plainText;
            byte[] data = ProtectedData.Protect(Encoding.Unicode.GetBytes(plainText), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string DecryptString(string encryptedText)
        {
            if (string.IsNullOrEmpty(encryptedText)) return encryptedText;
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedText), null, DataProtectionScope.CurrentUser);
                return Encoding.Unicode.GetString(data);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
