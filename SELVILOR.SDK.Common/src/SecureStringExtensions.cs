/*
 * Turns a SecureString into Base64 ciphertext and back. EncryptString reads the plain text through
 * ToInsecureString, and DecryptString rebuilds a read-only SecureString through ToSecureString.
 * Both directions must agree on UTF-16 text, no extra entropy and the current-user scope, or
 * Unprotect fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace SELVILOR.SDK.Common
{
    //! Secrets kept in settings: encrypted with DPAPI for the current Windows user (Mono keeps
    //! its own per-user key), stored as Base64.
    public static class SecureStringExtensions
    {
        public static string EncryptString(this SecureString input)
        {
            // Encoding.Unicode (UTF-16) and the null entropy here must match the decoding and
            // Unprotect call in DecryptString.
            var data = ProtectedData.Protect(Encoding.Unicode.GetBytes(input.ToInsecureString()), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static SecureString DecryptString(this string encryptedData)
        {
            var data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedData), null, DataProtectionScope.CurrentUser);
            return Encoding.Unicode.GetString(data).ToSecureString();
        }

        public static SecureString ToSecureString(this string input)
        {
            var secure = new SecureString();
            foreach (char c in input)
            {
                secure.AppendChar(c);
            }
            // After this, appending to or clearing the returned value throws.
            secure.MakeReadOnly();
            return secure;
        }

        public static string ToInsecureString(this SecureString input)
        {
            IntPtr ptr = Marshal.SecureStringToBSTR(input);
            try
            {
                return Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                // This runs even when the copy throws, zeroing the unmanaged copy before freeing
                // it.
                Marshal.ZeroFreeBSTR(ptr);
            }
        }
    }
}
