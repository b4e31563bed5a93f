/*
 * Mounts and unmounts a VeraCrypt volume at the drive letter held in the mount meta given at
 * construction. Before each wrapper call, that letter is turned into a zero-based drive index. A
 * missing or unusable letter makes both Mount and Unmount return silently. Mount reads the volume
 * source from the backend's meta information and hands the decrypted password to the wrapper from
 * within the SecureString extension's callback.
 */
using System;
using System.Security;
using AbLog.Commons.Interfaces;
using Solroto.Backend.Commons.Interfaces;
using Solroto.Core.Commons.Models.Mount;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Mount.Commons.Enums;
using Solroto.Mount.Commons.Extensions.System.Security;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Mount.Commons.Models;
using Solroto.Mount.Commons.Services;
using VeraCrypt.Interop;

namespace Solroto.Mount.Services.Vera
{
    /// <summary>
    ///     IMountService that implements VeraCrypt-specific logic.
    /// </summary>
    public class VeraMountService : BaseMountService
    {
        private readonly MountMeta _mountMeta;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IAbLog _logger;
        private readonly VeraCryptWrapper _veraCrypt;
        public override Guid ServiceId { get; }
        public override MountServiceCapabilities MountServiceCapabilities { get; }

        public VeraMountService(
            MountMeta mountMeta,
            IDateTimeProvider dateTimeProvider,
            IAbLog logger) : base(mountMeta)
        {
            _mountMeta = mountMeta;
            _dateTimeProvider = dateTimeProvider;
            _logger = logger;

            _veraCrypt = new VeraCryptWrapper(_logger);

            // A fixed literal, so every instance reports the same identifier.
            ServiceId = new Guid("6BAEE25A-5161-4075-A3FE-CDB3B6CDC1C0");
            MountServiceCapabilities = MountServiceCapabilities.AdminRequired;
        }

        public override void Mount(
            IBackend backend,
            string mountName,
            SecureString password,
            MountUpdate mountUpdate,
            bool readOnly)
        {
            // The index comes from the constructor's meta, not from mountName.
            int driveIndex = ConvertLetterToInt(_mountMeta.MountPoint);

            if (driveIndex == -1)
            {
                return;
            }

            password.UseDecryptedSecureString(pw =>
            {
                _veraCrypt.Mount(backend.GetMetaInformation().Source, mountName, driveIndex, pw, mountUpdate,
                    readOnly);
            });
        }

        private int ConvertLetterToInt(string mountPoint)
        {
            if (string.IsNullOrWhiteSpace(mountPoint))
            {
                return -1;
            }
            
            // Up to three characters pass, covering forms like "D", "D:" and "D:\\". Only the
            // first character is checked afterwards, so "D1" also maps to 3.
            if (mountPoint.Length > 3)
            {
                return -1;
            }
            
            mountPoint = mountPoint.ToLower();

            char c = mountPoint[0];
            if (c >= 'a' && c <= 'z')
            {
                // For example "E:" lowercases to "e" and gives 4, while "A" gives 0. Digits and
                // other symbols fall through to -1.
                return c - 'a';
            }

            return -1;
        }

        public override void Unmount(IBackend backend)
        {
            int driveIndex = ConvertLetterToInt(_mountMeta.MountPoint);

            if (driveIndex == -1)
            {
                return;
            }

            // Unmount applies the same letter rule as Mount, so a meta whose letter failed to
            // mount is not unmounted either.
            _veraCrypt.Unmount(driveIndex);
        }
    }
}
