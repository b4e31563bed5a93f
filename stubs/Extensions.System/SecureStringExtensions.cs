// Stand-in for the outside library Extensions.System: a SecureString kept protected by Windows'
// data protection (the ProtectedData package, which runs on Windows only).
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Extensions.System.Security
{
    public static class SecureStringExtensions
    {
        public enum DataProtectionScope
        {
            CurrentUser,
            LocalMachine
        }

        /// <summary>
        /// The protected form of the text; the plain bytes are cleared afterwards.
        /// </summary>
        public static byte[] Protect(this SecureString secureString, byte[] entropy, DataProtectionScope scope)
        {
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            var plain = new byte[secureString.Length * 2];
            try
            {
                Marshal.Copy(pointer, plain, 0, plain.Length);
                return ProtectedData.Protect(plain, entropy, ToScope(scope));
            }
            finally
            {
                Array.Clear(plain);
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>
        /// Appends the text that <see cref="Protect" /> protected; the plain copies are cleared afterwards.
        /// </summary>
        public static void AppendProtected(this SecureString secureString, byte[] data, byte[] entropy, DataProtectionScope scope)
        {
            var plain = ProtectedData.Unprotect(data, entropy, ToScope(scope));
            var characters = Encoding.Unicode.GetChars(plain);
            try
            {
                foreach (var character in characters)
                    secureString.AppendChar(character);
            }
            finally
            {
                Array.Clear(plain);
                Array.Clear(characters);
            }
        }

        private static global::System.Security.Cryptography.DataProtectionScope ToScope(DataProtectionScope scope) =>
            scope == DataProtectionScope.LocalMachine
                ? global::System.Security.Cryptography.DataProtectionScope.LocalMachine
                : global::System.Security.Cryptography.DataProtectionScope.CurrentUser;
    }
}
