/*
 * Gives a storage backend its common behaviour. The container methods pass straight through to an
 * ISolrotoContainerOperator, and the info operator is kept for subclasses. The CreateContainer
 * overloads chain into one another and fill in size 0, a fixed size and no password or progress
 * callback. Subclasses supply the id, capabilities and version, and the id is read once in the
 * constructor to build the metadata returned by GetMetaInformation.
 */
using System;
using System.Collections.Concurrent;
using System.Security;
using Solroto.Backend.Commons.Enums;
using Solroto.Backend.Commons.Models;
using Solroto.Core.Commons.Models;
using Solroto.Backend.Commons.Interfaces;
using Solroto.Backend.Commons.Interfaces.Operators;
using Solroto.Core.Commons.Models.Progress;
using Solroto.Helper;

namespace Solroto.Backend.Commons
{
    public abstract class AbstractBackend : IBackend
    {
        public abstract Guid BackendId { get; }

        /// <summary>
        /// Built once in the constructor and never rebuilt, so a later change in the operator's
        /// Source or in BackendId does not show up here.
        /// </summary>
        private readonly BackendMeta _backendMeta;

        public abstract BackendServiceCapabilities BackendServiceCapabilities { get; }

        public abstract int BackendVersion { get; }

        protected ISolrotoInfoOperator InfoOperator { get; }
        protected ISolrotoContainerOperator ContainerOperator { get; }

        protected AbstractBackend(ISolrotoContainerOperator containerOperator, ISolrotoInfoOperator infoOperator)
        {
            // Both operators are checked before use because every container method calls
            // ContainerOperator without its own null check.
            Guard.ThrowIfNull(containerOperator, nameof(containerOperator));
            Guard.ThrowIfNull(infoOperator, nameof(infoOperator));

            ContainerOperator = containerOperator;
            InfoOperator = infoOperator;

            // BackendId and ContainerOperator.Source are copied here, once, when the object is
            // built.
            _backendMeta = new BackendMeta
            {
                ServiceId = BackendId,
                Source = ContainerOperator.Source
            };
        }

        /// <summary>
        /// Returns the shared instance, not a Clone, so a caller that sets ServiceId or Source
        /// changes what every later caller sees.
        /// </summary>
        public BackendMeta GetMetaInformation()
        {
            return _backendMeta;
        }

        //Container
        public void CreateContainer()
        {
            // Chains through the three-argument and four-argument overloads and reaches
            // ContainerOperator.Create(0, false, null, null).
            CreateContainer(0, false);
        }

        public void CreateContainer(SecureString password)
        {
            // Uses the sized Create path with size 0 rather than the operator's password-only
            // Create.
            CreateContainer(0, false, password);
        }

        public void CreateContainer(ulong sizeInBytes, bool dynamicSize)
        {
            CreateContainer(sizeInBytes, dynamicSize, null);
        }

        public void CreateContainer(ulong sizeInBytes, bool dynamicSize, SecureString password)
        {
            CreateContainer(sizeInBytes, dynamicSize, password, null);
        }

        public void SetContainerSize(long sizeInBytes)
        {
            // Takes a signed long, while CreateContainer takes an unsigned size.
            ContainerOperator.SetSize(sizeInBytes);
        }

        public void DeleteContainer()
        {
            ContainerOperator.Delete();
        }

        public bool ContainerExists()
        {
            return ContainerOperator.Exists();
        }

        public void GetContainerMetrics(out long totalSizeInBytes, out long freeSpaceInBytes, out long usedSpaceInBytes)
        {
            throw new NotImplementedException();
        }

        public void CreateContainer(ulong sizeInBytes, bool dynamicSize, SecureString password, ProgressUpdate progressUpdate)
        {
            ContainerOperator.Create(sizeInBytes, dynamicSize, password, progressUpdate);
        }

        public int ChangePassword(SecureString oldPassword, SecureString newPassword)
        {
            return ContainerOperator.ChangePassword(oldPassword, newPassword);
        }

        /// <summary>
        /// Static and public, so one lock object is shared by every AbstractBackend instance and
        /// subclass.
        /// </summary>
        public static object GetItemIdLock = new object();
    }
}
