/*
 * Flags that a backend reports to describe where it stores data and whether it needs
 * authentication.
 */
using System;

namespace Solroto.Backend.Commons.Enums
{
    [Flags]
    public enum BackendServiceCapabilities
    {
        /// <summary>
        /// Each value is a distinct power of two so they can be combined, for example LocalStorage
        /// | NeedsAuthentication gives 5.
        /// </summary>
        LocalStorage = 1,
        RemoteStorage = 2,
        NeedsAuthentication = 4
    }
}
