/*
 * Holds an id, its password bytes and the entropy that PasswordMemoryProtectionService protects
 * and unprotects them with.
 */
using System;

namespace Solroto.Services.Encryption.Models
{
    public class PasswordData
    {
        public Guid Id { get; set; }
        public byte[] Password { get; set; }
        public byte[] Entropy { get; set; }

        /// <summary>
        /// The copy shares both byte arrays, so changing their bytes changes the original too.
        /// </summary>
        public PasswordData Clone()
        {
            return new PasswordData
            {
                Id = Id,
                Password = Password,
                Entropy = Entropy,
            };
        }
    }
}
