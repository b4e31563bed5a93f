using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Solroto.Extensions.System.Security
{
    public static class SecureStringExtensions
    {
        /// <summary>
        /// Compares the two texts character by character in unmanaged copies, which are zeroed and
        /// freed afterwards; no managed string is made.
        /// </summary>
        public static bool IsEqualTo(this SecureString first, SecureString second)
        {
            if (first == null || second == null)
                return first == second;

            if (first.Length != second.Length)
                return false;

            var firstPointer = IntPtr.Zero;
            var secondPointer = IntPtr.Zero;
            try
            {
                firstPointer = Marshal.SecureStringToBSTR(first);
                secondPointer = Marshal.SecureStringToBSTR(second);
                var equal = true;
                for (var offset = 0; offset < first.Length * 2; offset += 2)
                    equal &= Marshal.ReadInt16(firstPointer, offset) == Marshal.ReadInt16(secondPointer, offset);
                return equal;
            }
            finally
            {
                if (firstPointer != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(firstPointer);
                if (secondPointer != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(secondPointer);
            }
        }
    }
}
