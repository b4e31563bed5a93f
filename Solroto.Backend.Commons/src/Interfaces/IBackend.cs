/*
 * Defines the contract a storage backend exposes: its identity and metadata, its capability flags,
 * and container create, resize, password change, metrics, delete and existence checks.
 */
using Solroto.Backend.Commons.Enums;
using Solroto.Backend.Commons.Models;
using Solroto.Core.Commons.Models.Progress;
using System;
using System.Security;
using Solroto.Backend.Commons.Interfaces.Operators;

namespace Solroto.Backend.Commons.Interfaces
{
    public interface IBackend
    {
        Guid BackendId { get; }
        BackendMeta GetMetaInformation();
        BackendServiceCapabilities BackendServiceCapabilities { get; }

        void CreateContainer();

        void CreateContainer(SecureString password);

        /// <summary>
        /// Every other CreateContainer overload in AbstractBackend ends up calling this one.
        /// </summary>
        void CreateContainer(ulong sizeInBytes, bool dynamicSize, SecureString password, ProgressUpdate progressUpdate);

        void CreateContainer(ulong sizeInBytes, bool dynamicSize);

        /// <summary>
        /// Returns the int produced by the container operator's ChangePassword.
        /// </summary>
        int ChangePassword(SecureString oldPassword, SecureString newPassword);

        void SetContainerSize(long sizeInBytes);

        /// <summary>
        /// Reports three sizes through out parameters instead of a return value.
        /// </summary>
        void GetContainerMetrics(out long totalSizeInBytes, out long freeSpaceInBytes, out long usedSpaceInBytes);

        void DeleteContainer();

        bool ContainerExists();
    }
}
