// Stand-in for the outside library Extensions.System: byte array helpers.
using System;

namespace Extensions.System
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Combines two arrays of the same length byte by byte.
        /// </summary>
        public static byte[] Xor(byte[] first, byte[] second)
        {
            if (first.Length != second.Length)
                throw new ArgumentException("The arrays differ in length.", nameof(second));

            var result = new byte[first.Length];
            for (var i = 0; i < result.Length; i++)
                result[i] = (byte)(first[i] ^ second[i]);
            return result;
        }
    }
}
