/*
 * Exposes the operators and the builder that a backend implementation needs, as read-only
 * properties.
 */
using Solroto.Backend.Commons.Interfaces.Operators;

namespace Solroto.Backend.Commons.Interfaces
{
    public interface IBackendFactory
    {
        ISolrotoContainerOperator ContainerOperator { get; }
        ISolrotoInfoOperator InfoOperator { get; }
        IBackendBuilder BackendBuilder { get;  }
    }
}
