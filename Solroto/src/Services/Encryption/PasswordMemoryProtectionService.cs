using System;
using System.Security;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Collections.Concurrent;
using AbLog.Commons.Interfaces;
using Solroto.Services.Base;
using Solroto.Services.Encryption.Models;
using Solroto.Services.Interfaces.Encryption;
using Extensions.System.Security;
using Extensions.System;

namespace Solroto.Services.Encryption
{
    /// <summary>
    /// PasswordMemoryProtectionService
    /// </summary>
    /// <seealso cref="Solroto.Services.Base.SolrotoBaseService" />
    /// <seealso cref="Solroto.Services.Interfaces.Encryption.IPasswordMemoryProtectionService" />
    public class PasswordMemoryProtectionService : SolrotoBaseService, IPasswordMemoryProtectionService
    {
        /// <summary>
        /// The loaded password dictionary
        /// </summary>
        private readonly ConcurrentDictionary<Guid, PasswordData> _passwordEntropyDictionary;

        /// <summary>
        /// The random number generator
        /// </summary>
        private readonly RandomNumberGenerator _random;

        /// <summary>
        /// The base values
        /// </summary>
        private readonly byte[] _baseValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordMemoryProtectionService"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public PasswordMemoryProtectionService(IAbLog logger) : base(logger)
        {
            // Concurrent, so callers on different threads can add, remove and read entries without
            // external locking.
            _passwordEntropyDictionary = new ConcurrentDictionary<Guid, PasswordData>();

            // Cryptographic RNG used for the 16-byte per-password entropy.
            _random = RandomNumberGenerator.Create();
            // Combined with each entry's entropy to form the optional entropy given to the protect
            // and unprotect calls. Changing it makes every stored Password unreadable.
            _baseValues = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

        /// <summary>
        /// Adds the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="data">The data.</param>
        /// <exception cref="ArgumentException">The Key \"" + id + "\" already exists.</exception>
        /// <exception cref="ArgumentException">The Key \"" + id + "\" already got added between calls.</exception>
        public void Add(Guid id, SecureString data)
        {
            // Early check for a clear error. The TryAdd below still guards against a concurrent
            // add in between.
            if (_passwordEntropyDictionary.ContainsKey(id))
                throw new ArgumentException(String.Format("The Key {0} already exists.", id));

            // The caller's SecureString is frozen from this point on, so it can no longer be
            // modified after being added.
            data.MakeReadOnly();
            _log?.Debug(string.Format("Creates PasswordData for {0}.", id));
            // Encryption happens before insertion, so the dictionary only ever holds protected
            // bytes.
            PasswordData passwordData = GenerateEncryptedPasswordData(id, data);
            _log?.Debug(string.Format("Adds PasswordData for {0} to Dictionary.", id));
            if (!_passwordEntropyDictionary.TryAdd(id, passwordData))
                throw new ArgumentException(String.Format("The Key {0} already got added between calls.", id));

            _log?.Debug("PasswordData created and added.");
        }

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public bool Delete(Guid id)
        {
            // Convenience overload for callers that do not need the removed entry.
            return Delete(id, out _);
        }

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="passwordData">The password data.</param>
        /// <returns></returns>
        public bool Delete(Guid id, out PasswordData passwordData)
        {
            _log?.Debug(string.Format("Deletes PasswordData for {0}.", id));
            // Returns false when the id is absent; it never throws for an unknown id.
            return _passwordEntropyDictionary.TryRemove(id, out passwordData);
        }

        /// <summary>
        /// Gets the decrypted secure string.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        /// <exception cref="KeyNotFoundException">Key {id} doesn't exist.</exception>
        public SecureString GetDecryptedSecureString(Guid id)
        {
            _log?.Debug(string.Format("Gets decrypted SecureString for {0}.", id));
            // An unknown id throws KeyNotFoundException instead of returning null; one lookup
            // checks and fetches, so a Delete from another thread cannot come in between.
            if (!_passwordEntropyDictionary.TryGetValue(id, out PasswordData passwordData))
                throw new KeyNotFoundException(String.Format("Key {0} doesn't exist.", id));

            return GenerateDecryptedSecureString(passwordData);
        }

        /// <summary>
        /// Gets the password data object.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        /// <exception cref="KeyNotFoundException">Key {id} doesn't exist.</exception>
        public PasswordData GetEncryptedPasswordData(Guid id)
        {
            _log?.Debug(string.Format("Gets PasswordData object for {0}.", id));

            if (!_passwordEntropyDictionary.TryGetValue(id, out PasswordData passwordData))
                throw new KeyNotFoundException(string.Format("Key {0} doesn't exist.", id));

            _log?.Debug(string.Format("PasswordData object for {0} retrieved.", id));
            return passwordData;
        }

        /// <summary>
        /// Updates the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="data">The data.</param>
		public void Update(Guid id, SecureString data)
        {
            _log?.Debug(string.Format("Updates PasswordData object for {0}.", id));
            // Throws KeyNotFoundException for an unknown id. The existing entropy is kept, so only
            // the protected password bytes change.
            PasswordData passwordData = GetEncryptedPasswordData(id);
            passwordData.Password = data.Protect(ByteArrayExtensions.Xor(passwordData.Entropy, _baseValues), SecureStringExtensions.DataProtectionScope.CurrentUser);
            // The same object is mutated in place and stored back only while it is still stored,
            // so an entry deleted meanwhile is not added again. Anyone holding this PasswordData,
            // including clones, sees the new Password.
            _passwordEntropyDictionary.TryUpdate(id, passwordData, passwordData);

            _log?.Debug(string.Format("PasswordData object for {0} updated.", id));
        }

        /// <summary>
        /// Exists the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public bool Exists(Guid id)
        {
            _log?.Debug(string.Format("Checking PasswordData existance for {0}...", id));
            return _passwordEntropyDictionary.ContainsKey(id);
        }

        /// <summary>
        /// Gets all entries.
        /// </summary>
        /// <returns></returns>
        public IDictionary<Guid, PasswordData> GetAllEntries()
        {
            _log?.Debug("Retrieving all PasswordData entries...");
            // Returns the live concurrent dictionary, not a snapshot. Writes through this
            // reference change the service state.
            return _passwordEntropyDictionary;
        }

        /// <summary>
        /// Generates the encrypted password data.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="secureString">The secure string.</param>
        /// <returns></returns>
        public PasswordData GenerateEncryptedPasswordData(Guid id, SecureString secureString)
        {
            // Fresh entropy is only generated for a new id. An existing id keeps its entropy so
            // that re-protecting stays compatible with earlier data.
            byte[] entropy = new byte[16];
            if (_passwordEntropyDictionary.ContainsKey(id))
            {
                entropy = _passwordEntropyDictionary[id].Entropy;
            }
            else
            {
                _random.GetBytes(entropy);
            }

            return new PasswordData
            {
                Id = id,
                Entropy = entropy,
                Password = secureString.Protect(ByteArrayExtensions.Xor(entropy, _baseValues), SecureStringExtensions.DataProtectionScope.CurrentUser),
            };
        }

        /// <summary>
        /// Generates the decrypted secure string.
        /// </summary>
        /// <param name="passwordData">The password data.</param>
        /// <returns></returns>
        public SecureString GenerateDecryptedSecureString(PasswordData passwordData)
        {
            SecureString secureString = new SecureString();
            // Must use the same entropy derivation and scope as the protect calls, or unprotecting
            // fails.
            secureString.AppendProtected(passwordData.Password, ByteArrayExtensions.Xor(passwordData.Entropy, _baseValues), SecureStringExtensions.DataProtectionScope.CurrentUser);
            // Read-only so callers cannot alter the returned password.
            secureString.MakeReadOnly();
            _log?.Debug(string.Format("Decrypted SecureString for {0} retrieved.", passwordData.Id));
            return secureString;
        }
    }
}
