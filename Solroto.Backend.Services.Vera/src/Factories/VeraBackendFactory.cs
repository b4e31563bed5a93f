/*
 * Creates the three VeraCrypt pieces a backend needs as soon as the factory itself is constructed:
 * a container operator bound to the source path and logger, an info operator and an empty builder.
 * Callers read them from the properties and hand the operators to the builder themselves, because
 * the factory does not wire them together.
 */
using Solroto.Backend.Commons;
using Solroto.Backend.Commons.Enums;
using Solroto.Backend.Commons.Interfaces;
using Solroto.Backend.Commons.Interfaces.Operators;
using Solroto.Backend.Services.Vera.Builders;
using Solroto.Backend.Services.Vera.Operators;
using Solroto.Core.Commons.Providers.Interfaces;
using VeraCrypt.Interop;
using AbLog.Commons.Interfaces;

namespace Solroto.Backend.Services.Vera.Factories
{
    /// <summary>
    /// Constructs a new Backend for VeraCrypt containers
    /// </summary>
    public class VeraBackendFactory : IBackendFactory
    {
        private readonly string _source;
        private readonly string _name;
        private readonly IDateTimeProvider _dateTimeProvider;

        public VeraBackendFactory(string source, string name, IDateTimeProvider dateTimeProvider, IAbLog logger)
        {
            _source = source;
            _name = name;
            _dateTimeProvider = dateTimeProvider;

            // The source path given here is the one file that every container operation of this
            // operator targets.
            ContainerOperator = new VeraContainerOperator(source, logger);
            InfoOperator = new VeraInfoOperator();
            BackendBuilder = new VeraBackendBuilder();
        }

        /// <inheritdoc />
        public ISolrotoContainerOperator ContainerOperator { get; }

        /// <inheritdoc />
        public ISolrotoInfoOperator InfoOperator { get; }

        /// <inheritdoc />
        public IBackendBuilder BackendBuilder { get; }
    }
}
