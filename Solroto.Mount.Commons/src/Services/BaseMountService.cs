/*
 * Abstract base for mount services: a subclass supplies the identifier, the capabilities and the
 * mount and unmount logic, and may set View through its protected setter. The constructor only
 * passes the MountMeta to a guard check.
 */
using Solroto.Backend.Commons.Interfaces;
using Solroto.Core.Commons.Models.Mount;
using Solroto.Helper;
using Solroto.Mount.Commons.Enums;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Mount.Commons.Models;
using System;
using System.Security;
using System.Windows.Controls;

namespace Solroto.Mount.Commons.Services
{
    public abstract class BaseMountService : IMountService
    {
        public abstract Guid ServiceId { get; }
        public abstract MountServiceCapabilities MountServiceCapabilities { get; }

        public abstract void Mount(IBackend backend, string mountName, SecureString password, MountUpdate mountUpdate, bool readOnly);
        public abstract void Unmount(IBackend backend);

        /// <summary>
        /// View stays null until a subclass assigns it.
        /// </summary>
        public UserControl View { get; protected set; }

        protected BaseMountService(MountMeta mountMeta)
        {
            // The metadata goes only to this check and is not stored, so a subclass that needs it
            // must keep its own reference.
            Guard.ThrowIfNull(mountMeta, nameof(mountMeta));
        }
    }
}
