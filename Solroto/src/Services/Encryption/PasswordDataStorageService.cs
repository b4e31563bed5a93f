using System;
using System.Collections.Generic;
using System.IO;
using AbLog.Commons.Interfaces;
using Solroto.Services.Encryption.Models;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.Encryption;
using System.Text.Json;

namespace Solroto.Services.Encryption
{
    /// <summary>
    /// PasswordDataStorageService
    /// </summary>
    /// <seealso cref="Solroto.Services.Base.SolrotoBaseService" />
    /// <seealso cref="Solroto.Services.Interfaces.Encryption.IPasswordDataStorageService" />
    public class PasswordDataStorageService : SolrotoBaseService, IPasswordDataStorageService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordDataStorageService"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public PasswordDataStorageService(IAbLog logger) : base(logger)
        {
      
        }

        /// <summary>
        /// Reads the data from the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>the password dictionary.</returns>
        /// <exception cref="ArgumentException">Path \"" + filePath + "\" is invalid</exception>
        /// <exception cref="FileNotFoundException">File \"" + filePath + "\" doesn't exist.</exception>
        /// <exception cref="DirectoryNotFoundException">Directory \"" + filePath + "\" doesn't exist.</exception>
        /// <exception cref="InvalidDataException">Could not read the password dictionary.</exception>
        public IDictionary<Guid, PasswordData> Read(string filePath)
        {
            Dictionary<Guid, PasswordData> passwords = new Dictionary<Guid, PasswordData>();

            // Validation runs before any I/O. Argument, missing-file and missing-root problems
            // surface as exceptions rather than as an empty result.
            if (String.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("Path \"" + filePath + "\" is invalid");

            if (!File.Exists(filePath))
                throw new FileNotFoundException("File \"" + filePath + "\" doesn't exist.");

            // Only the root of the path, such as the drive, is checked here, not the full parent
            // directory.
            if (!Directory.Exists(Path.GetPathRoot(filePath)))
                throw new DirectoryNotFoundException("Directory \"" + Path.GetPathRoot(filePath) + "\" doesn't exist.");

            // A read or parse failure is logged and thrown, so a corrupt file is never taken for
            // an empty store that a later Write would overwrite.
            try
            {
                _log?.Info("Loading stored passwords.");
                // Keys are parsed back from their Guid string form, so the file must have been
                // written by Write or in the same shape.
                passwords = JsonSerializer.Deserialize<Dictionary<Guid, PasswordData>>(File.ReadAllText(filePath));
                _log?.Info("Loaded passwords.");
            }
            catch (Exception ex)
            {
                _log?.Error("Error while reading Password dictionary.", ex);
                throw new InvalidDataException("Could not read the password dictionary.", ex);
            }

            return passwords;
        }


        /// <summary>
        /// Writes the data to the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="data">The data.</param>
        /// <exception cref="ArgumentException">Path \"" + filePath + "\" is invalid</exception>
        /// <exception cref="IOException">Could not create the directory.</exception>
        /// <exception cref="InvalidOperationException">Could not save the password dictionary.</exception>
        /// <exception cref="InvalidDataException">The saved data differs from the written data.</exception>
        public void Write(string filePath, IDictionary<Guid, PasswordData> data)
        {
            // Unlike Read, a missing file is not an error here; it is created by WriteAllText.
            if (String.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("Path \"" + filePath + "\" is invalid");

            var directory = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!Directory.Exists(directory))
            {
                try
                {
                    // The file's parent directory is created with any missing directories above it.
                    Directory.CreateDirectory(directory);
                }
                catch (Exception ex)
                {
                    _log?.Error("Could not create the directory \"" + directory + "\"", ex);
                    throw new IOException("Could not create directory \"" + directory + "\"", ex);
                }
            }

            string dataAsString;
            string savedDataAsString;
            try
            {
                // Indented output makes the file readable by hand. The read-back comparison below
                // depends on serialisation being deterministic within this single call.
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.WriteIndented = true;
                dataAsString = JsonSerializer.Serialize<IDictionary<Guid, PasswordData>>(data, options);
                File.WriteAllText(filePath, dataAsString);
                // The file is read straight back so the round trip can be checked for truncated or
                // altered content.
                savedDataAsString = File.ReadAllText(filePath);
            }
            catch (Exception ex)
            {
                _log?.Error("Error while saving Password dictionary.", ex);
                throw new InvalidOperationException("Could not save the password dictionary.", ex);
            }

            // Reached only if the write succeeded. A mismatch means the disk content differs from
            // what was serialised.
            if (!dataAsString.Equals(savedDataAsString))
                throw new InvalidDataException();
        }
    }
}
