using Solroto.Services.Encryption.Models;
using System;
using System.Collections.Generic;

namespace Solroto.Services.Interfaces.Encryption
{
    /// <summary>
    /// Persists a map from Guid to PasswordData at a file path; Read is Write's counterpart.
    /// </summary>
    public interface IPasswordDataStorageService
    {
        IDictionary<Guid, PasswordData> Read(string filePath);

        void Write(string filePath, IDictionary<Guid, PasswordData> data);
    }
}
