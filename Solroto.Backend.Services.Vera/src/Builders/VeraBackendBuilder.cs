/*
 * Collects a container operator and an info operator through separate calls, then Construct
 * combines them into a VeraBackend that GetBackend hands out. The calls must come in that order:
 * GetBackend returns null until Construct has run, and Construct passes whatever operators are set
 * at that moment, including null ones.
 */
using Solroto.Backend.Commons.Interfaces;
using Solroto.Backend.Commons.Interfaces.Operators;
using System;
using System.Security;

namespace Solroto.Backend.Services.Vera.Builders
{
    /// <inheritdoc />
    public class VeraBackendBuilder : IBackendBuilder
    {
        private ISolrotoContainerOperator _containerOperator;
        private ISolrotoInfoOperator _infoOperator;
        private IBackend _veraBackend;

        private string _containerSourcePath;

        /// <inheritdoc />
        public void AddBackendSource(object source)
        {
            // The cast throws InvalidCastException for a non-string source, while a null source is
            // stored as null.
            _containerSourcePath = (string)source;
        }

        /// <inheritdoc />
        public void AddContainerOperator(ISolrotoContainerOperator containerOperator)
        {
            _containerOperator = containerOperator;
        }

        /// <inheritdoc />
        public void AddInfoOperator(ISolrotoInfoOperator infoOperator)
        {
            _infoOperator = infoOperator;
        }

        /// <inheritdoc />
        public void Construct()
        {
            _veraBackend = new VeraBackend(_containerOperator, _infoOperator);
        }

        /// <inheritdoc />
        public IBackend GetBackend()
        {
            return _veraBackend;
        }

        // VeraCrypt does not saves the (temporary) password to the memory
        // The file path is already stored in the builder
        public void SetPassword(SecureString password)
        {
            throw new NotImplementedException();
        }
    }
}
