using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Solroto.Mount.Commons.Extensions.System.Security
{
    public static class SecureStringExtensions
    {
        /// <summary>
        /// Hands the plain text of the SecureString to the action only; the unmanaged copy is
        /// zeroed and freed afterwards and the managed copy is overwritten.
        /// </summary>
        public static void UseDecryptedSecureString(this SecureString secureString, Action<string> action)
        {
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            var plainText = Marshal.PtrToStringUni(pointer, secureString.Length);
            var handle = GCHandle.Alloc(plainText, GCHandleType.Pinned);
            try
            {
                action(plainText);
            }
            finally
            {
                MemoryMarshal.AsMemory(plainText.AsMemory()).Span.Clear();
                handle.Free();
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
