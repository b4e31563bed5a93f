/*
 * Contract for a mount service that a Guid identifies, with a WPF view, capability flags, and
 * operations to mount a backend and unmount it.
 */
using Solroto.Backend.Commons.Interfaces;
using Solroto.Core.Commons.Models.Mount;
using Solroto.Mount.Commons.Enums;
using System;
using System.Security;
using System.Windows.Controls;

namespace Solroto.Mount.Commons.Interfaces
{
    public interface IMountService
    {
        Guid ServiceId { get; }

        UserControl View { get; }

        MountServiceCapabilities MountServiceCapabilities { get; }

        void Mount(IBackend backend, string mountName, SecureString password, MountUpdate mountUpdate, bool readOnly);

        /// <summary>
        /// Unmount gets only the backend, so an implementation must find the rest of the mount's
        /// state from it or keep that state itself.
        /// </summary>
        void Unmount(IBackend backend);
    }
}
