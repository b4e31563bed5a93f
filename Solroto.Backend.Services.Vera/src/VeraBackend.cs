/*
 * Defines the VeraCrypt backend as an AbstractBackend that passes its two operators to the base
 * class and fixes its identity to a constant Guid.
 */
using Solroto.Backend.Commons;
using Solroto.Backend.Commons.Enums;
using Solroto.Backend.Commons.Interfaces.Operators;
using System;

namespace Solroto.Backend.Services.Vera
{
    public class VeraBackend : AbstractBackend
    {
        /// <inheritdoc />
        public override Guid BackendId { get; }

        /// <inheritdoc />
        public override BackendServiceCapabilities BackendServiceCapabilities { get; }

        /// <inheritdoc />
        public override int BackendVersion { get; }

        public VeraBackend(ISolrotoContainerOperator containerOperator, ISolrotoInfoOperator infoOperator) 
        : base(containerOperator, infoOperator)
        {
            // The Guid is hard-coded, so every VeraBackend instance reports the same BackendId,
            // while the capabilities and version keep their default values.
            BackendId = new Guid("BC2E337D-C484-49D6-B98A-3AD65BD79655");
        }
    }
}
