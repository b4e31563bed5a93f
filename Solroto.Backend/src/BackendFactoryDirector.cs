/*
 * Picks a backend factory by the service ID in the backend metadata. Only one fixed ID is
 * recognised; it yields a Vera factory built from the backend source, the container name, the
 * clock provider and the logger.
 */
using System;
using System.Collections.Generic;
using AbLog.Commons.Interfaces;
using Solroto.Backend.Commons.Interfaces;
using Solroto.Backend.Commons.Models;
using Solroto.Backend.Services.Vera.Factories;
using Solroto.Container.Commons.Models;
using Solroto.Core.Commons.Providers.Interfaces;

namespace Solroto.Backend;

public static class BackendFactoryDirector
{
    public static IBackendFactory GetBackendFactory(BackendMeta backendMeta, ContainerMeta containerMeta,
        IDateTimeProvider dateTimeProvider, IAbLog logger)
    {
        // Both sides are uppercase strings, so letter case in the ID does not affect the match.
        if (backendMeta.ServiceId.ToString().ToUpperInvariant() == "BC2E337D-C484-49D6-B98A-3AD65BD79655")
            return new VeraBackendFactory(
                backendMeta.Source,
                containerMeta.Name,
                dateTimeProvider,
                logger);

        // Every other ID ends here, with the uppercased ID in the message.
        throw new KeyNotFoundException("A BackendFactory for the ID " +
                                       backendMeta.ServiceId.ToString().ToUpperInvariant() + " doesn't exist.");
    }
}
