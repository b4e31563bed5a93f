using Solroto.Services.Encryption.Models;
using System;
using System.Collections.Generic;
using System.Security;

namespace Solroto.Services.Interfaces.Encryption
{
    /// <summary>
    /// Interface for the Memory Protection Service
    /// </summary>
    public interface IPasswordMemoryProtectionService
    {
        /// <summary>
        /// Add a new <see cref="SecureString"/> to memory with the given <see cref="Guid"/> as the id 
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <param name="data">The <see cref="SecureString"/> to protect in memory</param>
        public void Add(Guid id, SecureString data);


        /// <summary>
        /// Check if a <see cref="SecureString"/> with the given <see cref="Guid"/> id exists
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <returns><see langword="true"/> if an entry for the given <see cref="Guid"/> id is found, otherwise <see langword="false"/></returns>
        public bool Exists(Guid id);


        /// <summary>
        /// Get an already decrypted <see cref="SecureString"/>
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <returns>The decrypted <see cref="SecureString"/></returns>
        public SecureString GetDecryptedSecureString(Guid id);


        /// <summary>
        /// Get a decrypted <see cref="SecureString"/> from a given <see cref="PasswordData"/> instance
        /// </summary>
        /// <param name="passwordData">The <see cref="PasswordData"/> instance</param>
        /// <returns>The decrypted <see cref="SecureString"/></returns>
        public SecureString GenerateDecryptedSecureString(PasswordData passwordData);


        /// <summary>
        /// Get an already encrypted <see cref="PasswordData"/>
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <returns><see cref="PasswordData"/> containing all data to decrypt a <see cref="SecureString"/></returns>
        public PasswordData GetEncryptedPasswordData(Guid id);


        /// <summary>
        /// Generate a new encrypted <see cref="PasswordData"/> from a given <see cref="SecureString"/> and id to protect in memory
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <param name="secureString">The <see cref="SecureString"/> to encrypt</param>
        /// <returns><see cref="PasswordData"/> containing all data to decrypt a <see cref="SecureString"/></returns>
        public PasswordData GenerateEncryptedPasswordData(Guid id, SecureString secureString);


        /// <summary>
        /// Get all entries that where encrypted with a password policy
        /// </summary>
        /// <returns>A dictionary with the id and the encrypted <see cref="PasswordData"/></returns>
        public IDictionary<Guid, PasswordData> GetAllEntries();


        /// <summary>
        /// Update an already protected entry in memory
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <param name="data">The new <see cref="SecureString"/> to protect in memory</param>
        public void Update(Guid id, SecureString data);


        /// <summary>
        /// Remove an entry from memory protection
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <returns><see langword="true"/> if deletion was successful, otherwise <see langword="false"/></returns>
        public bool Delete(Guid id);


        /// <summary>
        /// Remove an entry from memory protection
        /// </summary>
        /// <param name="id">The <see cref="Guid"/> as the identifier</param>
        /// <param name="passwordData">The <see cref="PasswordData"/> that was deleted</param>
        /// <returns><see langword="true"/> if deletion was successful, otherwise <see langword="false"/></returns>
        public bool Delete(Guid id, out PasswordData passwordData);
    }
}
