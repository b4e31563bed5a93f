using System;

using AbLog.Commons.Interfaces;

using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Mount.Commons.Models;
using Solroto.Mount.Services.Vera;

namespace Solroto.Mount.Factories
{
    /// <summary>
    /// The mount service factory class.
    /// </summary>
    public static class MountServiceFactory
    {
        /// <summary>
        /// Returns the instance of a mount service.
        /// </summary>
        /// <param name="mountMeta">The mount meta instance.</param>
        /// <param name="dateTimeProvider">The date time provider service instance.</param>
        /// <param name="logger">The logger service instance.</param>
        /// <returns>The mount service instance.</returns>
        public static IMountService GetMountServiceInstance(MountMeta mountMeta, IDateTimeProvider dateTimeProvider, IAbLog logger)
        {
            // The identifier is compared as upper-case text, so a Guid or string ServiceId matches
            // whatever letter case it prints in; mountMeta must not be null.
            if (mountMeta.ServiceId.ToString().ToUpperInvariant() == "95D3E767-480F-47D7-9951-0EF9109AABF2")
            {
                return new VeraMountService(mountMeta, dateTimeProvider, logger);
            }

            // Any other service identifier yields null, so callers must check the result before
            // use.
            return null;
        }
    }
}
